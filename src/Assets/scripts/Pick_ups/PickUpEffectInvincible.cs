/*
 * Invincibility pickup that faces the camera each frame. On collection, it counts the pickup,
 * grows only the invincible streak, marks power-up use, attaches PowerupInvincible to the player
 * and spawns the optional effect, then returns to the pool.
 */
using UnityEngine;

public class PickUpEffectInvincible : Pickup {
	protected Transform targetTransform;
	protected Transform myTransform;
	
	protected override void ChildStart()
	{
		// Precalculate the transforms
		targetTransform = Camera.main.transform;
		myTransform = transform;
		DataCollector.InvinciblesSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			DataCollector.InvinciblesCollected++;	
			Player plyr=interactingPlayer.GetComponent<Player>();
			plyr.BoostsInRowReset();
			plyr.ComboBoostsInRowReset();
			plyr.HugeCoinsInRowReset();
			plyr.InvinciblesInRowIncrement();
			plyr.MagnetsInRowReset();
			plyr.PuzzlePiecesInRowReset();
			plyr.SlowTimesInRowReset();
			plyr.hasUsedPowerUp=true;
			plyr.powerUpsCollected++;
			// Attaches the script by class name to the player object; the string must match an
			// existing component class.
			interactingPlayer.AddComponent("PowerupInvincible");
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
	/// Upgrade level for this pickup, read from the invincible level.
	/// </summary>
	public override int GetLevel() {
		return PlayerInfo.Instance.InvincibleLevel;
	}
}
