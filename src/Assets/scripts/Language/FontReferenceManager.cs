/*
 * Font counterpart of the atlas switcher: it keeps one UIFont per language and, on SwitchLanguage,
 * sets the replacement of the UIFont on its own GameObject to the selected one.
 */
using UnityEngine;

public class FontReferenceManager : MonoBehaviour {

	public UIFont Chinese;
	public UIFont English;
	public UIFont Spanish;
	public UIFont French;
	public UIFont Italian;
	public UIFont German;
	private UIFont font;
		
	
	// Use this for initialization
	void Start () {
		// Must run before any SwitchLanguage call; otherwise that call logs and changes nothing.
		font = gameObject.GetComponent<UIFont>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SwitchLanguage(LANGUAGES lang){
		if(font == null) { 
			Debug.Log(" No font to override! "); 
			return; 
		} else {
			// A language without a case leaves the current replacement unchanged.
			switch(lang) {
			case LANGUAGES.ENGLISH:
				font.replacement = English; 
				break;
			case LANGUAGES.SPANISH:
				font.replacement = Spanish; 
				break;	
			case LANGUAGES.FRENCH:
				font.replacement = French; 
				break;
			case LANGUAGES.GERMAN:
				font.replacement = German; 
				break;
			case LANGUAGES.ITALIAN:
				font.replacement = Italian; 
				break;
			case LANGUAGES.CHINESE:
				font.replacement = Chinese; 
				break;
			}
		}
	}
}
