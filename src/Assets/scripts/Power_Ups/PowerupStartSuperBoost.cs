/*
 * Start-of-run boost that doubles the time scale, turns on AI input, the character trail and
 * camera motion blur at 0.7. It lasts 40 × 2 = 80 scaled seconds, which is 40 real seconds at
 * double speed.
 */
using UnityEngine;

public class PowerupStartSuperBoost: PowerupStartBoost
{
	public PowerupStartSuperBoost(): base()
	{
	}

	protected override void ChildStart()
	{
		maxScale = 2.0f;
		currentScale = maxScale;
		Time.timeScale = currentScale;
		
		duration = 40.0f * currentScale;
		coolDownTime = 2.0f;
		currentCoolDownTime = coolDownTime;
		
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().aiInput.enabled = true;
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().StartTrail();
				
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		
		blurEffect = cam.GetComponent(typeof(MotionBlur)) as MotionBlur;
		blurEffect.enabled = true;
		blurEffect.blurAmount = 0.7f;
	}
	
	/// <summary>
	/// Tells the spawn manager found in the base Start that this power-up has ended.
	/// </summary>
	void OnDestroy()
	{
		if (null != pupSpawnMgr)
		{
			pupSpawnMgr.PowerupDeActivated();
		}
	}
}
