using UnityEngine;

public class ObjectivesBtnBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick() {
		// Broadcast args are: (methodName, parameter, SendMessageOptions)
		this.transform.parent.parent.BroadcastMessage("GoBack");
	}
}
