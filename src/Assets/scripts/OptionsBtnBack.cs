using UnityEngine;

public class OptionsBtnBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Saves before broadcasting, so settings persist before the screen handles GoBack.
	/// </summary>
	private void OnClick() {
		// Save the player's info
		PlayerInfo.Instance.Save();
		
		// Broadcast args are: (methodName, parameter, SendMessageOptions)
		this.transform.parent.parent.BroadcastMessage("GoBack");
	}
	
}
