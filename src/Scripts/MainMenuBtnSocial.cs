/*
 * Destroys itself in Start; OnClick opens the SocialInterface GUI found by tag.
 */
using UnityEngine;

public class MainMenuBtnSocial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Destroy(this.gameObject);
	
	}
	
	void OnClick() {
		
		GameObject social = GameObject.FindGameObjectWithTag("SocialInterface");
		social.GetComponent<SocialInterface>().ShowGUI();
	
	}
}
