/*
 * Selects the active language and pushes it to the text localization and to every font and atlas
 * holder. Start fixes the language to Chinese and calls UpdateLanguage. UpdateLanguage sets the
 * Localization component's language name and broadcasts SwitchLanguage, with the matching enum, to
 * each object in Fonts and Atlases.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour {
	
	public GameObject TextObject;
	public GameObject[] Fonts;
	public GameObject[] Atlases;
	/// <summary>
	/// Set only in Start; UpdateLanguage reads it to choose the branch.
	/// </summary>
	private LANGUAGES current;
	
	// Use this for initialization
	void Start () {
		current=LANGUAGES.CHINESE;
		UpdateLanguage();
	}

	void UpdateLanguage() {
		// When TextObject carries no Localization, nothing is broadcast either, so fonts and
		// atlases keep their current replacements.
		Localization loc =TextObject.GetComponent<Localization>();
		if(loc==null){ Debug.Log(" No localization text! "); } else {
			if(current == LANGUAGES.CHINESE) {
				loc.currentLanguage="Chinese";
				foreach(var script in Fonts){
					// BroadcastMessage reaches every script with a SwitchLanguage method on the
					// object and its children, so reference managers may sit on child objects. A
					// manager whose Start has not yet run only logs.
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.CHINESE);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.CHINESE);
				}
			} else if(current == LANGUAGES.SPANISH) {
				loc.currentLanguage="Spanish";
				foreach(var script in Fonts){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.SPANISH);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.SPANISH);
				}		
			} else if(current == LANGUAGES.FRENCH) {
				loc.currentLanguage="French";
				foreach(var script in Fonts){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.FRENCH);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.FRENCH);
				}
			} else if(current == LANGUAGES.GERMAN) {
				loc.currentLanguage="German";
				foreach(var script in Fonts){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.GERMAN);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.GERMAN);
				}
			} else if(current == LANGUAGES.ITALIAN) {
				loc.currentLanguage="Italian";
				foreach(var script in Fonts){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.ITALIAN);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.ITALIAN);
				}
			} else {
				loc.currentLanguage="English";
				foreach(var script in Fonts){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.ENGLISH);
				}
				foreach(var script in Atlases){
					script.BroadcastMessage("SwitchLanguage",LANGUAGES.ENGLISH);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
