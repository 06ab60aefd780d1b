/*
 * Speeds the game up to 1.5x time scale while the character runs on AI input with a trail and
 * camera motion blur. Once the base Update runs duration out, CleanUp stops the sound and sets
 * ending. ChildUpdate then eases time scale and blur back over two real seconds, restores manual
 * input and removes the component. InstantCleanUp does the same reset in a single call.
 */
using UnityEngine;

public class PowerupBoost : Powerup
{
	protected bool ending = false;
	
	protected float currentScale;
	protected float maxScale;
	protected float currentCoolDownTime;
	protected float coolDownTime;
	
	protected GameObject cam;
	protected MotionBlur blurEffect;	
	public PowerupBoost(): base()
	{
	}

	protected override void ChildStart()
	{
		maxScale = 1.5f;
		currentScale = maxScale;
		Time.timeScale = currentScale;
		
		duration = 5.0f;
		
		switch (PlayerPrefs.GetInt("BoostLevel", 0))
		{
		case 1:
			duration = 4.0f;
			break;
		case 2:
			duration = 5.0f;
			break;
		case 3:
			duration = 6.0f;
			break;
		case 4:
			duration = 8.0f;
			break;
		case 5:
			duration = 10.0f;
			break;
		default:
			duration = 4.0f;
			break;
		}

		cam = GameObject.FindGameObjectWithTag("MainCamera");
		
		blurEffect = cam.GetComponent(typeof(MotionBlur)) as MotionBlur;
		blurEffect.enabled = true;
		blurEffect.blurAmount = 0.7f;
		
		// Update subtracts scaled deltaTime, so duration is stretched by the time scale. For level
		// 1, 4 × 1.5 = 6 scaled seconds, which lasts 4 real seconds at 1.5x.
		duration *= currentScale;
		
		coolDownTime = 2.0f;
		currentCoolDownTime = coolDownTime;
		
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().aiInput.enabled = true;
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().StartTrail();
		
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.BOOST);
		}
	}
	
	protected override void ChildUpdate()
	{
		if (ending && Time.timeScale > 1.0f)
		{
			// Dividing by timeScale turns scaled time back into real time, so the wind-down takes
			// two real seconds whatever the current speed.
			currentCoolDownTime -= Time.deltaTime / Time.timeScale;
			
			// Moves from maxScale down to 1 as the cool-down runs out. With 1 of 2 seconds left
			// the scale is 1.25.
			currentScale = Mathf.Lerp(1.0f, maxScale, currentCoolDownTime / coolDownTime);
			
			// Lerp clamps its fraction at 0, so the scale lands on exactly 1.0 once the cool-down
			// is spent.
			if (currentScale <= 1.0f)
			{
					gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().aiInput.enabled = false;
					gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().StopTrail();
					Time.timeScale = 1.0f;
					
					blurEffect.enabled = false;
					
					Destroy(this);
			}
			else
			{
				Time.timeScale = currentScale;
				
				float blurAmount = Mathf.Lerp(0.0f,0.7f, currentCoolDownTime / coolDownTime);
				
				blurEffect.blurAmount = blurAmount;
			}
		}
	}
	
	protected override void CleanUp()
	{
		StopAudio();
		
		// Only flags the wind-down. ChildUpdate does the gradual reset and the Destroy.
		ending = true;
	}
	
	public override void InstantCleanUp()
	{
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().aiInput.enabled = false;
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().StopTrail();
		Time.timeScale = 1.0f;
		blurEffect.enabled = false;
		
		StopAudio();
		
		Destroy(this);
	}
	
	private void StopAudio()
	{
		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.StopBoostEffect();
		}
	}
}
