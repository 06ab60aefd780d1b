using UnityEngine;

public class MainMenuBtnToggle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnClick()
	{
        this.transform.parent.parent.parent.BroadcastMessage("ToggleOptions");
	}
}
