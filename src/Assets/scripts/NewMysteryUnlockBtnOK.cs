using UnityEngine;

public class NewMysteryUnlockBtnOK : MonoBehaviour
{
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
		// Have popup take appropriate action
		this.transform.parent.parent.GetComponent<NewMysteryUnlock>().OK();
	}
}
