/*
 * Gives the character the invincible material and plays a pickup sound for 10 to 30 scaled
 * seconds, chosen by the saved InvincibleLevel. In the last 2.5 seconds ChildUpdate swaps between
 * the base and invincible materials ever faster. CleanUp and InstantCleanUp both restore the base
 * material, stop the sound and remove the component.
 */
using UnityEngine;

public class PowerupInvincible : Powerup
{
	private RunnerCharacterController character;
	private bool baseMaterial = false;
	private float flashDuration;
	
	public PowerupInvincible(): base()
	{
	}
	
	protected override void ChildStart()
	{
		switch (PlayerPrefs.GetInt("InvincibleLevel", 0))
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

		character = gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>();
		character.SetInvincibleMaterial();
		baseMaterial = false;
		
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.INVINCIBLE);
		}
	}
	
	protected override void ChildUpdate()
	{
		if (duration <= 0)
		{
			character.SetBaseMaterial();
		}
		else
			if (duration < 2.5f)
		{
			// flashDuration starts at 0, so the first swap happens on the first frame below 2.5
			// seconds.
			flashDuration -= Time.deltaTime;
			
			if (flashDuration <= 0)
			{
				if (baseMaterial)
				{
					character.SetInvincibleMaterial();
				}
				else
				{
					character.SetBaseMaterial();
				}
				
				baseMaterial = !baseMaterial;
				
				// The gap between swaps shrinks with the remaining time: 0.2 s at 2.5 s left,
				// about 0.115 s at 1.25 s, and 0.03 s near zero.
				flashDuration = Mathf.Lerp(0.03f, 0.2f, (duration / 2.5f));
			}
		}
	}
	
	protected override void CleanUp()
	{
		character.SetBaseMaterial();
		StopAudio();
		Destroy(this);
	}
	
	public override void InstantCleanUp()
	{
		character.SetBaseMaterial();
		StopAudio();
		Destroy(this);
	}
	
	private void StopAudio()
	{
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.StopInvincibleEffect();
		}
	}
}
