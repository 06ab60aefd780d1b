/*
 * Slow-time pickup that faces the camera each frame. On collection, it counts the pickup, grows
 * only the slow-time streak, marks power-up use, attaches PowerupSlowtime to the player and spawns
 * the optional effect, then returns to the pool.
 */
using UnityEngine;

public class PickUpEffectSlowTime : Pickup {
	protected Transform targetTransform;
	protected Transform myTransform;
	
	protected override void ChildStart()
	{
		// Precalculate the transforms
		targetTransform = Camera.main.transform;
		myTransform = transform;
		DataCollector.SlowTimesSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			DataCollector.SlowTimesCollected++;	
			Player plyr=interactingPlayer.GetComponent<Player>();
			plyr.BoostsInRowReset();
			plyr.ComboBoostsInRowReset();
			plyr.HugeCoinsInRowReset();
			plyr.InvinciblesInRowReset();
			plyr.MagnetsInRowReset();
			plyr.PuzzlePiecesInRowReset();
			plyr.SlowTimesInRowIncrement();
			plyr.hasUsedPowerUp=true;
			plyr.powerUpsCollected++;
			// Attaches the script by class name; the string must match an existing component
			// class.
			interactingPlayer.AddComponent("PowerupSlowtime");
			if(effectPrefab != null)
				Instantiate(effectPrefab, transform.position, transform.rotation);
		}
		CleanUp();
	}
	
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	/// <summary>
	/// Upgrade level for this pickup, read from the slow level.
	/// </summary>
	public override int GetLevel() {
		return PlayerInfo.Instance.SlowLevel;
	}
}
