using UnityEngine;

public class PickUpEffectCoin : Pickup {
	
	public int score = 0;
	// Beam towards the player object this Pickup has collided with
	private GameObject target = null;
	// True if the player has collected this pick-up
	private bool headTowardsTarget = false;
	
	public float rotationRate = 0.3f;
		
	protected override void ChildStart()
	{
		target = null;
		headTowardsTarget = false;
	}
		
	
	protected override void ChildFixedUpdate()
	{
		if(headTowardsTarget)
		{
			if(target != null)
			{
				Vector3 direction = target.transform.position - gameObject.transform.position;
			
				if(direction.sqrMagnitude <= 1)
				{
					CleanUp();
				}
				else
				{
					transform.position += direction * 0.2f;
				}
			}
			else
			{
				CleanUp();
			}
		}
	}
	
	// Spin the Coin.
	protected override void ChildUpdate()
	{
		// Start at 0 and rotate around to 360 according to how far we are down the rotationRate.
		transform.rotation = Quaternion.AngleAxis((Mathf.Repeat(Time.time, rotationRate) / rotationRate) * 360, Vector3.up);
	}
	
	protected override void PickedUp()
	{
		if(interactingPlayer != null) 
		{
			if(AudioManager.effectPlayer) { AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.COIN);}
			Player plyr=interactingPlayer.GetComponent<Player>();
			if(plyr != null) {
				plyr.CollectCoin(score);
				switch (score)	{
					case 1 :
						plyr.bronzeCoinsCollected++;
						break;
					case 2 :
						plyr.silverCoinsCollected++;
						break;
					case 3 :
						plyr.goldCoinsCollected++;
						break;
					default :
						plyr.bronzeCoinsCollected++;
						break;
				}
				target=plyr.Character; 
				if (target != null)
				{	
					gameObject.transform.parent = null; // Disatach us from the player
					headTowardsTarget = true;
				}
				else
				{
					CleanUp();
				}
			} else {
				CleanUp();
			}
		}
	}
	
	protected override void CleanUp()
	{
		ObjectPoolManager.ObjectDestroyed(gameObject);
	}
	
	public bool Busy ()
	{
		return headTowardsTarget;
	}
}
