/*
 * Combo-boost pickup that billboards toward the camera. On collection, it counts the pickup, grows
 * only the combo-boost streak, marks power-up use and attaches PowerupComboBoost to the player; it
 * then hands itself back to the object pool.
 */
using UnityEngine;

public class PickUpEffectComboBoost : Pickup {
	protected Transform targetTransform;
	protected Transform myTransform;
	
	protected override void ChildStart()
	{
		// Precalculate the transforms
		targetTransform = Camera.main.transform;
		myTransform = transform;
		DataCollector.ComboBoostsSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			DataCollector.ComboBoostsCollected++;
			Player plyr=interactingPlayer.GetComponent<Player>();
			// Only the combo-boost streak grows while the others restart, so each streak counts
			// consecutive pickups of one type.
			plyr.BoostsInRowReset();
			plyr.ComboBoostsInRowIncrement();
			plyr.HugeCoinsInRowReset();
			plyr.InvinciblesInRowReset();
			plyr.MagnetsInRowReset();
			plyr.PuzzlePiecesInRowReset();
			plyr.SlowTimesInRowReset();
			plyr.hasUsedPowerUp=true;
			plyr.powerUpsCollected++;
			interactingPlayer.AddComponent("PowerupComboBoost");
		}
		CleanUp();
	}
	
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	/// <summary>
	/// Upgrade level for this pickup, read from the multiplier level.
	/// </summary>
	public override int GetLevel() {
		return PlayerInfo.Instance.MultiplierLevel;
	}
}
