using UnityEngine;

public class PauseBtnNewGame : MonoBehaviour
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
		this.transform.parent.parent.GetComponent<Pause>().NewGame();
	}
}
