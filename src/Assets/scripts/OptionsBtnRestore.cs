/*
 * When clicked, finds the object tagged StoreInterface and, only if it has a StoreInterface
 * component, marks the Options screen as restoring, broadcasts TurnOffCollision through it and
 * starts RestoreTransactions.
 */
using UnityEngine;

public class OptionsBtnRestore : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnClick()
	{
		GameObject o = GameObject.FindGameObjectWithTag("StoreInterface");
		if (o != null)
		{
			StoreInterface store = o.GetComponent<StoreInterface>();
			
			if (store != null)
			{
				// The grandparent must carry the Options component.
				this.transform.parent.parent.GetComponent<Options>().isRestoring = true;
				this.transform.parent.parent.BroadcastMessage("TurnOffCollision");
				store.RestoreTransactions();
			}
		}
	}
}
