/*
 * Shows every objective in a scroll list. Start finds the UI anchor and the objective manager by
 * tag, creates one ObjectiveListItem row per unlockable under ScrollWindowGrid with names a, b, c
 * and so on, and records the back button and every row in CollisionItems. GoBack switches those
 * colliders off, asks SceneManager to show the menu and then destroys this screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Objectives : MonoBehaviour {
	public GameObject SceneManager; // Reference to scene manager
	public GameObject ObjectivePanel;
	public GameObject ScrollWindowGrid;
	public GameObject ObjectiveListItem;
	public GameObject BackButton;
	public GameObject TopBreaker;
	public GameObject BottomBreaker;

	private GameObject ObjectiveManager;
	private List<Unlockable> ObjectivesList;
	private List<GameObject> CollisionItems;
	private GameObject uiAnchor;

	// Use this for initialization
	void Start () {
		uiAnchor = GameObject.FindWithTag ("UICameraAnchor");
		// Start needs an object tagged ObjectiveManager that carries an UnlockableManager, since
		// both results are used without a null check.
		ObjectiveManager = GameObject.FindWithTag("ObjectiveManager");
		ObjectivesList = ObjectiveManager.GetComponent<UnlockableManager>().unlockables;
		
		CollisionItems = new List<GameObject>();
		// The back button comes first, followed by each created row; every entry needs a
		// BoxCollider for the collision toggles.
		CollisionItems.Add(BackButton);
		
		// Create the scroll list with the unlockables' info
		int numItems = ObjectivesList.Count;
		string name = IncrementString(null);
		for (int i = 0; i < numItems; ++i)
		{
			// Create the item
			GameObject item = (GameObject)Instantiate(this.ObjectiveListItem, uiAnchor.transform.position, uiAnchor.transform.rotation);
			item.name = name;
			item.transform.parent = ScrollWindowGrid.transform;
			item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// Set its info
			item.GetComponent<ObjectiveListItem>().SetObjective(this.ObjectivesList[i]);
			
			// Add it to the collision items
			CollisionItems.Add(item);
			
			// Increment the name
			name = IncrementString(name);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Reached through the back button's BroadcastMessage("GoBack"), which can call a public or
	/// private method by name.
	/// </summary>
	public void GoBack() {
		// Kill the list click for a bit
		this.TurnOffCollision();
		this.SceneManager.GetComponent<SceneManager>().ShowMenu(false);
		this.Hide();
	}
	
	/// <summary>
	/// Toggles every entry collected in Start, including the back button.
	/// </summary>
	private void TurnOffCollision() {
		foreach (GameObject item in this.CollisionItems) {
			item.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void TurnOnCollision() {
		foreach (GameObject item in this.CollisionItems) {
			item.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void Hide() {
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Same naming scheme as ObjectiveUnlock: "a", "b", and so on up to "z", then "za".
	/// </summary>
	private string IncrementString(string s)
	{
		if (s == null || s.Length == 0)
		{
			return "a";
		}
		
		char lastChar = s[s.Length - 1];
		
		string revisedString = s.Substring(0, s.Length - 1);
		if ('z' > lastChar)
		{
			++lastChar;
			return revisedString + lastChar;
		}
		
		return s + 'a';
	}
}
