/*
 * Gathers every Unlockable component on this GameObject, loads their saved states at Start, and
 * runs bulk operations over them: testing, saving, counting and collecting newly unlocked ones.
 * Duplicate saveNames are only logged; those entries stay in the list and share one PlayerPrefs
 * key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockableManager : MonoBehaviour {
	public List<Unlockable> unlockables;
	
	// Use this for initialization
	void Start () 
	{
		//Slurp them all up
		unlockables = new List<Unlockable>(gameObject.GetComponents<Unlockable>());
		
		//Check for duplicate names
        List<string> namesContained = new List<string>();
		foreach(Unlockable unlocker in unlockables)
		{
            // Duplicates are logged but not removed, so both objects read and write the same saved
            // value.
            if(namesContained.Contains(unlocker.saveName))
            {
                Debug.Log("Duplicate unlockable " + unlocker.saveName + "  " + unlocker);
            }
            namesContained.Add(unlocker.saveName);
		}
		
		// Load must follow building the list, since it only touches the collected unlockables.
		Load();
	}
	
	public void Save()
	{
		foreach(Unlockable unlocker in unlockables)
		{
			unlocker.Save();
		}
	}
	
	public void Load()
	{
		foreach(Unlockable unlocker in unlockables)
		{
			unlocker.Load();
		}		
	}
	
	public void TestAll()
	{
		foreach(Unlockable unlocker in unlockables)
		{
			unlocker.Test();
		}
	}
	
	/// <summary>
	/// Every unlocked entry, including just-unlocked ones, is reported on each call, not only new
	/// ones.
	/// </summary>
	public void AchievementUnlock( SocialInterface si )
	{
		foreach(Unlockable unlocker in unlockables)
		{
			if(unlocker.IsUnlocked())
			{
				si.UnlockAchievement(unlocker);
			}
		}
	}
	
	public int NumUnlocked()
	{
		int temp=0;
		foreach(Unlockable unlocker in unlockables)
		{
			if(unlocker.IsUnlocked())
			{
				++temp;
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Peeks with change false, so counting leaves just-unlocked entries pending.
	/// </summary>
	public int NumJustUnlocked()
	{
		int temp=0;
		foreach(Unlockable unlocker in unlockables)
		{
			if(unlocker.WasJustUnlocked(false))
			{
				++temp;
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Consumes every pending just-unlocked entry into unlocked and leaves the others as they are.
	/// </summary>
	public void MakeAllFullUnlocked()
	{
		foreach(Unlockable unlocker in unlockables)
		{
			unlocker.WasJustUnlocked(true);
		}		
	}
	
	/// <summary>
	/// With the default change true, the returned entries are consumed; passing false returns the
	/// same list but leaves them pending.
	/// </summary>
	public List<Unlockable> GetJustUnlocked( bool change = true )
	{
		List<Unlockable> temp = new List<Unlockable>();
		foreach(Unlockable unlocker in unlockables)
		{
			if(unlocker.WasJustUnlocked(change))
			{
				temp.Add(unlocker);
			}
		}
		return temp;
	}
}
