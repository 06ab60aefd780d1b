/*
 * Builds a list of the objectives just unlocked. Start asks UnlockableManager for them,
 * instantiates one prefab row per objective under ScrollGrid, names the rows a, b, c and so on,
 * hands each row its objective, then saves the manager and asks the grid to reposition. OK closes
 * the popup through SceneManager.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectiveUnlock : MonoBehaviour
{
	public GameObject SceneManager;
	public GameObject ObjectiveManager;
	public GameObject ListObjectivePrefab;
	public GameObject ScrollGrid;
	
	private List<Unlockable> ObjectivesList;
	
	// Use this for initialization
	void Start () {
		// With no manager assigned, the popup destroys itself before building anything.
		if (this.ObjectiveManager == null)
		{
			this.Hide();
			return;
		}
		
		UnlockableManager manager = this.ObjectiveManager.GetComponent<UnlockableManager>();
		this.ObjectivesList = manager.GetJustUnlocked(true);
		
		// Add all of the objectives
		string name = IncrementString(null);
		for (int i = 0; i < this.ObjectivesList.Count; ++i)
		{
			// Create the item
			GameObject item = (GameObject)Object.Instantiate(this.ListObjectivePrefab, this.ScrollGrid.transform.position, this.ScrollGrid.transform.rotation);
			
			// Set the transform
			item.transform.parent = ScrollGrid.transform;
			item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			item.name = name;
			
			// Give the objective
			item.GetComponent<ObjectiveListItem>().SetObjective(this.ObjectivesList[i]);
			
			// Increment the name
			name = IncrementString(name);
		}
		
		// Called once, after every row has been created.
		manager.Save();
		
		this.ScrollGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OK()
	{
		this.SceneManager.GetComponent<SceneManager>().HideObjectiveUnlock();
	}
	
	public void Hide()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Bumps the last letter: null or empty gives "a", "a" gives "b", and a trailing 'z' appends
	/// 'a', so "z" gives "za" and then "zb".
	/// </summary>
	private string IncrementString(string s)
	{
		if (s == null || s.Length == 0)
		{
			return "a";
		}
		char lastChar = s[s.Length - 1];
		
		string revisedString = s.Substring(0, s.Length - 1);
		if (lastChar < 'z')
		{
			++lastChar;
			return revisedString + lastChar;
		}
		
		return s + 'a';
	}
	
}
