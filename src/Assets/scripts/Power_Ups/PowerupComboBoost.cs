/*
 * Gives the player a timed combo override on the runner controller and shows the HUD's boost combo
 * bar, which flashes faster as time runs out. ChildStart sets the duration and finds the HUD,
 * ChildUpdate flashes the bar, and either cleanup method hides the bar, clears the override and
 * removes the component.
 */
using UnityEngine;

public class PowerupComboBoost : Powerup
{
	private HUD hud;
	private bool showGoldBar = false;
	private float flashDuration;
	
	public PowerupComboBoost(): base()
	{
	}
	
	protected override void ChildStart()
	{
		duration = 10.0f;
		
		// Level 1 and any unlisted level, including the default 0, give 10 seconds. Each higher
		// level adds 5 seconds, up to 30 at level 5.
		switch (PlayerPrefs.GetInt("MultiplierLevel", 0))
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
		
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().OverrideCombo = true;
		showGoldBar = true;
		

		GameObject uiCamAnchor = GameObject.FindGameObjectWithTag("UICameraAnchor");
		if(null != uiCamAnchor)
		{
			hud = uiCamAnchor.GetComponentInChildren<HUD>();
			
			if(null != hud)
			{
				hud.ToggleBoostComboBar(true);
			}
		}
		

		if (AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.COMBOBOOST);
		}
	}
	
	protected override void ChildUpdate()
	{
		if(null == hud)
		{
			return;
		}
		
		if (duration <= 0)
		{
			hud.ToggleBoostComboBar(false);
		}
		else
			if (duration < 2.5f)
		{
			flashDuration -= Time.deltaTime;
			
			if (flashDuration <= 0)
			{
				showGoldBar = !showGoldBar;
				hud.ToggleBoostComboBar(showGoldBar);
				
				// flashDuration starts at 0, so the first toggle happens as soon as duration drops
				// below 2.5. After that the interval shrinks with the time left: 0.2 s at 2.5,
				// about 0.115 s at 1.25 and near 0.03 s close to 0.
				flashDuration = Mathf.Lerp(0.03f, 0.2f, (duration / 2.5f));
			}
		}
	}
	
	protected override void CleanUp()
	{
		if(null != hud)
		{
			hud.ToggleBoostComboBar(false);
		}
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().OverrideCombo = false;
		
		Destroy(this);
	}
	
	public override void InstantCleanUp()
	{
		if(null != hud)
		{
			hud.ToggleBoostComboBar(false);
		}
		gameObject.GetComponent<Player>().Character.GetComponent<RunnerCharacterController>().OverrideCombo = false;
		
		Destroy(this);
	}
}
