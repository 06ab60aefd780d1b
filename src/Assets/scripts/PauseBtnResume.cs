using UnityEngine;

public class PauseBtnResume : MonoBehaviour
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
		this.transform.parent.parent.GetComponent<Pause>().Resume();
	}
}
