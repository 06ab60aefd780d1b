using UnityEngine;

public class PuzzleViewBtnBack : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnClick()
    {
        gameObject.transform.parent.parent.GetComponent<PuzzleView>().GoBack();
    }
}
