/*
 * Fills one objective row: SetObjective stores the Unlockable, builds localization keys for title
 * and description from its unlockName, and sets the image alpha to 1 when unlocked or 0.25
 * otherwise.
 */
using UnityEngine;

public class ObjectiveListItem : MonoBehaviour
{
	public GameObject Description;
	public GameObject Title;
	public GameObject Image;
	
	private Unlockable Objective;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetObjective(Unlockable obj)
	{
		this.Objective = obj;
		
		this.SetInfo();
	}
	
	private void SetInfo()
	{
		// Set the text
		this.Title.GetComponent<UILocalize>().key = "ObjectiveName" + this.Objective.unlockName;
		this.Description.GetComponent<UILocalize>().key = "ObjectiveDescription" + this.Objective.unlockName;
		
		// Set the visibility
		if (this.Objective.IsUnlocked())
		{
			// Only alpha changes; the sprite's existing RGB tint is kept.
			Color col = this.Image.GetComponent<UISprite>().color;
			col.a = 1.0f;
			this.Image.GetComponent<UISprite>().color = col;
		}
		else
		{
			Color col = this.Image.GetComponent<UISprite>().color;
			col.a = 0.25f;
			this.Image.GetComponent<UISprite>().color = col;
		}
	}
}
