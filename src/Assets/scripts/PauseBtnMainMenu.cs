using UnityEngine;

public class PauseBtnMainMenu : MonoBehaviour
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
		this.transform.parent.parent.GetComponent<Pause>().MainMenu();
	}
}
