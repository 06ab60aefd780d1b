/*
 * Keeps one UIAtlas per language. On SwitchLanguage, it points the replacement of the UIAtlas on
 * its own GameObject at the chosen one; LocalizationManager triggers this by broadcast.
 */
using UnityEngine;

public class AtlasReferenceManager : MonoBehaviour {
	
	public UIAtlas Chinese;
	public UIAtlas English;
	public UIAtlas Spanish;
	public UIAtlas French;
	public UIAtlas Italian;
	public UIAtlas German;
	private UIAtlas atlas;
			
	
	// Use this for initialization
	void Start () {
		// Cached once; until Start has run, SwitchLanguage finds null and only logs.
		atlas= gameObject.GetComponent<UIAtlas>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SwitchLanguage(LANGUAGES lang){
		if(atlas == null) { 
			Debug.Log(" No atlas to override! "); 
			return; 
		} else {
			// A language without a case leaves the current replacement unchanged.
			switch(lang) {
			case LANGUAGES.ENGLISH:
				atlas.replacement = English; 
				break;
			case LANGUAGES.SPANISH:
				atlas.replacement = Spanish; 
				break;	
			case LANGUAGES.FRENCH:
				atlas.replacement = French; 
				break;
			case LANGUAGES.GERMAN:
				atlas.replacement = German; 
				break;
			case LANGUAGES.ITALIAN:
				atlas.replacement = Italian; 
				break;
			case LANGUAGES.CHINESE:
				atlas.replacement = Chinese; 
				Debug.Log("Atlas to Chinese: " + this.gameObject.tag);
				break;
			}
		}
	}
}
