using UnityEngine;

public class ReviveBtnNo : MonoBehaviour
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
        transform.parent.BroadcastMessage("DeclineRevive");
    }
}
