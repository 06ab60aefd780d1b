/*
 * Large-coin pickup that billboards toward the camera. On collection, it updates the streaks and
 * counters, plays the huge-coin sound, awards a level-dependent coin value to the player and
 * spawns an optional effect, then returns to the pool.
 */
using UnityEngine;

public class PickUpEffectHugeCoin : Pickup {
	protected Transform targetTransform;
	protected Transform myTransform;
	/// <summary>
	/// Coin value per level, indexed by the saved BigCoinLevel (default 1); with six entries,
	/// levels 0 to 5 are in range. For example, level 3 awards scores[3].
	/// </summary>
	public int[] scores= new int[6];
	
	protected override void ChildStart()
	{
		// Precalculate the transforms
		targetTransform = Camera.main.transform;
		myTransform = transform;
		DataCollector.HugeCoinsSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			DataCollector.HugeCoinsCollected++;	
			Player plyr=interactingPlayer.GetComponent<Player>();
			plyr.BoostsInRowReset();
			plyr.ComboBoostsInRowReset();
			plyr.HugeCoinsInRowIncrement();
			plyr.InvinciblesInRowReset();
			plyr.MagnetsInRowReset();
			plyr.PuzzlePiecesInRowReset();
			plyr.SlowTimesInRowReset();
			plyr.hasUsedPowerUp=true;
			plyr.powerUpsCollected++;
			if(AudioManager.effectPlayer) { AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.HUGECOIN);}
			// Sent to the player object and all its children; every CollectCoin method there
			// receives the value.
			interactingPlayer.BroadcastMessage("CollectCoin", scores[PlayerPrefs.GetInt("BigCoinLevel",1)]);
			// Spawned at the pickup's pose before CleanUp hands the object back to the pool.
			if(effectPrefab != null)
				Instantiate(effectPrefab, transform.position, transform.rotation);
		}
		CleanUp();
	}
	
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	public override int GetLevel() {
		return PlayerInfo.Instance.BigCoinLevel;
	}
}
