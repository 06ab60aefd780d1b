using UnityEngine;

public class FacebookPostBtnPost : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    private void OnClick()
    {
        transform.parent.parent.GetComponent<FacebookPost>().PostMessage();
    }
}
