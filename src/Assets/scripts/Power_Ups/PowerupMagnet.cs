/*
 * Gives the character a magnet for 10 to 30 scaled seconds, chosen by the saved MagnetLevel. It
 * widens the pickup collider and starts the magnet effect, and the effect fades over the last two
 * seconds. Both cleanup paths shrink the collider back, stop the magnet and sound, and remove the
 * component.
 */
using UnityEngine;

public class PowerupMagnet : Powerup
{
	private RunnerCharacterController character;
	
	public PowerupMagnet(): base()
	{
	}

	protected override void ChildStart()
	{
		switch (PlayerPrefs.GetInt("MagnetLevel", 0))
		{
		case 1:
			duration = 10.0f;
			break;
		case 2:
			duration = 15.0f;
			break;
		case 3:
			duration = 20.0f;
			break;
		case 4:
			duration = 25.0f;
			break;
		case 5:
			duration = 30.0f;
			break;
		default:
			duration = 10.0f;
			break;
		}

		
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.MAGNET);
		}
		
		
		character = gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>();
		// Enlarges the pickup trigger so items further from the character are collected. Both
		// cleanup paths set it back to 0.5 × 1.5 × 0.5.
		character.PickupCollision.GetComponent<BoxCollider>().size = new Vector3(4, 8, 8);
		character.StartMagnet();
	}
	
	protected override void ChildUpdate()
	{
		if (duration < 2.0f)
		{
			// Passes a fraction that falls from 1 to 0 over the final two seconds. For example, 1
			// second left gives 0.5.
			character.AdjustMagnetOpacity(duration / 2.0f);
		}
	}
	
	protected override void CleanUp()
	{
		character.PickupCollision.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1.5f, 0.5f);
		character.StopMagnet();
		StopAudio();
		Destroy(this);
	}	
	
	public override void InstantCleanUp()
	{
		character.PickupCollision.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1.5f, 0.5f);
		character.StopMagnet();
		StopAudio();
		Destroy(this);
	}
	
	private void StopAudio()
	{
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.StopMagnetEffect();
		}
	}
}
