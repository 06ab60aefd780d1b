/*
 * A pooled collectible that turns to face the main camera every frame and counts itself as spawned
 * each time it starts. When picked up by a player, it resets that player's other in-row counters
 * and bumps the puzzle-piece counts. It then plays the mystery box sound, asks the scene manager's
 * PuzzlePieces to unlock a piece later and spawns the effect prefab.
 */
using UnityEngine;

public class PickUpEffectSupriseBox : Pickup 
{
	
	
	
	protected Transform targetTransform;
	protected Transform myTransform;
	
	protected override void ChildStart()
	{
		// Lock On
		targetTransform = Camera.main.transform;
		myTransform = transform;	
		// This runs on every reuse from the pool, because PoolDestroy clears the base class's
		// started flag and Start runs again.
		DataCollector.PuzzlePiecesSpawned++;
	}
	
	protected override void ChildUpdate()
	{
		myTransform.LookAt(targetTransform);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null)
		{
			DataCollector.PuzzlePiecesCollected++;
			Player player = interactingPlayer.GetComponent<Player>();
			
			player.BoostsInRowReset();
			player.ComboBoostsInRowReset();
			player.HugeCoinsInRowReset();
			player.InvinciblesInRowReset();
			player.MagnetsInRowReset();
			player.PuzzlePiecesInRowIncrement();
			player.SlowTimesInRowReset();
			
			player.hasUsedPowerUp = true;
			player.powerUpsCollected++;
			player.puzzlePiecesCollected++;
			
			if(AudioManager.effectPlayer)
			{
				AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.MYSTERYBOX);	
			}
	
			Debug.Log("Suprise!");
			
			GameObject sceneManager = GameObject.FindGameObjectWithTag("SceneManager");
			sceneManager.GetComponent<PuzzlePieces>().UnlockPieceLater();
			
			if(effectPrefab != null)
			{
				Instantiate(effectPrefab, transform.position, transform.rotation);
			}
		}
		
		// Runs even when no player was recorded, so the object always goes back to the pool.
		CleanUp();
	}
	
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	
	// Returns what level the powerup is
	public override int GetLevel(){
		return PlayerInfo.Instance.PuzzlePowerUpLevel;
	}
}
