/*
 * Makes a UILabel or UISprite use whatever font or atlas a tagged reference object currently
 * redirects to. Start finds the reference by tag and applies its replacement; OnEnable reapplies
 * it later.
 */
using UnityEngine;

public class LocalizeAtlasNFont : MonoBehaviour {
	//Fonts
	public bool hasFont=false;
	public string FontTag;
	//Atlas
	public bool hasAtlas=false;
	public string AtlasTag;
	private UILabel label;
	private UISprite sprite;
	private UIFont refFont;
	private UIAtlas refAtlas;
	// Use this for initialization
	void Start () {
		if(hasFont) { 
			label=gameObject.GetComponent<UILabel>();
			GameObject tmpG;
			tmpG=GameObject.FindGameObjectWithTag(FontTag);
			if(tmpG!=null) { refFont=tmpG.GetComponent<UIFont>();	}
		}
		if(hasAtlas) {
			sprite=gameObject.GetComponent<UISprite>(); 
			GameObject tmpG;
			tmpG=GameObject.FindGameObjectWithTag(AtlasTag);
			if(tmpG!=null) { refAtlas=tmpG.GetComponent<UIAtlas>();	}
		}
		UpdateInfo();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// On the first enable this runs before Start, while the cached references are still null, so
	/// it does nothing. Later re-enables pick up a language switched in the meantime.
	/// </summary>
	void OnEnable() {
		UpdateInfo();
	}
	
	void UpdateInfo() {
		if(hasFont && label!=null && refFont!=null) { label.font=refFont.replacement; }
		if(hasAtlas && sprite!=null && refAtlas!=null) { sprite.atlas=refAtlas.replacement; }
	}
}
