using UnityEngine;

public class PopUp : MonoBehaviour
{
	public GameObject SceneManager;
	
	private GameObject InteractingObject;
	
	public GameObject Message;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OK()
	{
		// Tell world panel to hide
		this.SceneManager.GetComponent<SceneManager>().HidePopUp();
		
		// Cancel the screen swipe
		this.InteractingObject.BroadcastMessage("Cancel", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetConfirmingObject(GameObject confirm) {
		this.InteractingObject = confirm;
	}
	
	public void SetMessage(string message) {
	}
	
	public void Hide()
	{
		Destroy(this.gameObject);
	}
}
