/*
 * Slows the game to 0.6x time scale and gives the character the slow-time material for a length
 * chosen by the saved SlowLevel. When duration runs out, CleanUp stops the sound and sets ending.
 * ChildUpdate then raises the time scale back to 1 over two real seconds while flashing the
 * materials, adds that real time to the player's totalTimeSlowed, and removes the component.
 * InstantCleanUp resets time scale and material at once.
 */
using UnityEngine;

public class PowerupSlowtime : Powerup
{
	private bool ending = false;
	
	private float maxScale;
	private float currentScale;
	private float currentCoolDownTime;
	public float coolDownTime;
	private float scaleIncrement;
	private float scaleIncTotal;
	
	private RunnerCharacterController character;
	private Player player;
	
	private float flashDuration;
	private bool baseMaterial = false;
	
	private GameObject cam;
	private ColorCorrectionCurves colorCurves;
	
	public PowerupSlowtime(): base()
	{
	}
	
	protected override void ChildStart()
	{
		maxScale = 0.6f;
		
		switch (PlayerPrefs.GetInt("SlowLevel", 0))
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

		// Scaled time runs slower here, so duration is shrunk to match. For level 1, 10 × 0.6 = 6
		// scaled seconds, which is 10 real seconds at 0.6x.
		duration *= maxScale;
		
		currentScale = maxScale;
		Time.timeScale = maxScale;
		
		coolDownTime = 2.0f;
		currentCoolDownTime = coolDownTime;
		
		player = gameObject.GetComponent<Player>();
		character = player.Character.GetComponent<RunnerCharacterController>();
		character.SetSlowTimeMaterial();
		baseMaterial = false;
		
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.SLOWTIME);
		}
	}
	
	protected override void ChildUpdate()
	{
		if (ending && Time.timeScale < 1.0f)
		{
			player.totalTimeSlowed += (Time.deltaTime / Time.timeScale);
			
			currentCoolDownTime -= Time.deltaTime / Time.timeScale;
			
			// Rises from 0.6 back to 1 as the cool-down drains. Halfway through it is 0.8.
			currentScale = Mathf.Lerp(1.0f, maxScale, currentCoolDownTime / coolDownTime);
			
			flashDuration -= Time.deltaTime / Time.timeScale;
			
			if (flashDuration <= 0)
			{
				if (baseMaterial)
				{
					character.SetSlowTimeMaterial();
				}
				else
				{
					character.SetBaseMaterial();
				}
				
				baseMaterial = !baseMaterial;
				
				// The gap between material swaps shrinks from 0.2 s toward 0.03 s as the cool-down
				// ends.
				flashDuration = Mathf.Lerp(0.03f, 0.2f, (currentCoolDownTime / coolDownTime));
			}
			
			// Lerp clamps at 1 once currentCoolDownTime reaches zero or below, so this comparison
			// ends the wind-down.
			if (currentScale >= 1.0f)
			{
				Time.timeScale = 1.0f;
				
				character.SetBaseMaterial();
				
				Destroy(this);
			}
			else
			{
				Time.timeScale = currentScale;
			}
		}
	}
	
	protected override void CleanUp()
	{
		StopAudio();
		
		ending = true;
	}
	
	public override void InstantCleanUp()
	{
		Time.timeScale = 1.0f;
		character.SetBaseMaterial();
		
		StopAudio();
		
		Destroy(this);
	}
	
	private void StopAudio()
	{
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.StopSlowTimeEffect();
		}
	}
}
