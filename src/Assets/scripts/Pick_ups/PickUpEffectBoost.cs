/*
 * Power-up pickup that faces the camera each frame. When collected, it records the collection,
 * grows the boost streak while resetting every other streak, and attaches a PowerupBoost component
 * to the player before returning to the pool.
 */
using UnityEngine;

public class PickUpEffectBoost : Pickup {
	protected Transform targetTransform;
	protected Transform myTransform;
	
	protected override void ChildStart()
	{
		Debug.Log("PickUpEffectBoost: ChildStart()");
		// Precalculate the transforms
		targetTransform = Camera.main.transform;
		myTransform = transform;
		DataCollector.BoostsSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			DataCollector.BoostsCollected++;	
			Player plyr=interactingPlayer.GetComponent<Player>();
			plyr.BoostsInRowIncrement();
			plyr.ComboBoostsInRowReset();
			plyr.HugeCoinsInRowReset();
			plyr.InvinciblesInRowReset();
			plyr.MagnetsInRowReset();
			plyr.PuzzlePiecesInRowReset();
			plyr.SlowTimesInRowReset();
			plyr.hasUsedPowerUp=true;
			plyr.powerUpsCollected++;
			interactingPlayer.AddComponent("PowerupBoost");
		}
		// Runs even when no player is set, so the pickup goes back to the pool either way.
		CleanUp();
	}
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	public override int GetLevel() {
		return PlayerInfo.Instance.BoostLevel;
	}
}
