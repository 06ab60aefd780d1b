/*
 * Shows a timing bar in front of a hazard as the player approaches and grades the matching input
 * by how full the bar is. Update fades the indicator in, then fills the bar and sets the grade
 * from the player's distance. RecieveInput reports that grade to the player's controller and marks
 * the hazard cleared. Under AI control the indicator stays hidden and the hazard is passed
 * automatically. Indicators come from an object pool, so PoolStart and PoolDestroy reset state
 * between uses, and MarkForDestruction defers the return to the pool until the next Update.
 */
using UnityEngine;

public class ComboIndicator : MonoBehaviour 
{
	private GameObject player;
	private Player playerComponent;
	private RunnerCharacterController playerController;
	
	public Hazard hazard;
	private GameWorld world;
	
	public float startFadeInDistance = 60;
	public float failedStartDistance = 15;
	
	public float startDistance = 10;
	public float optimalDistance = 5;
	public float endDistance = 0;
	
	public GameObject filled;
	public GameObject border;
	public GameObject back;
	
	private UIFilledSprite uiFilled;
	private UISprite uiBorder;
	private UISprite uiBack;
	
	public bool clearedHazard = false;
	
	public HazardInputType inputType;
	
	private ComboType currentCombo;
	
	public bool scaleWithSpeed = true;
	
	private bool delayedDestroy;
	
	// Use this for initialization
	void Start () 
	{
		// Looked up once, so the scene needs an object tagged World.
		GameObject worldObj = GameObject.FindGameObjectWithTag("World");
		
		world = worldObj.GetComponent<GameWorld>();
		
		delayedDestroy = false;
	}
	
	/// <summary>
	/// Resets the indicator for each use: hidden, with an empty bar and no grade. Input is not
	/// accepted until the player reaches the fill zone.
	/// </summary>
	public void PoolStart()
	{
		currentCombo = ComboType.NONE;
	
		uiFilled = filled.GetComponent<UIFilledSprite>();
        uiBorder = border.GetComponent<UISprite>();
        uiBack = back.GetComponent<UISprite>();
		
        uiFilled.color = Color.clear;
        uiBorder.color = Color.clear;
        uiBack.color = Color.clear;
		
		uiFilled.fillAmount = 0.0f;
		
		clearedHazard = false;

		delayedDestroy = false;
	}
	
	public void PoolDestroy()
	{
		currentCombo = ComboType.NONE;
		hazard = null;
		
		// Parks the pooled object 20 units below its parent's origin.
		transform.localPosition = Vector3.down * 20;
	}	
	
	void Update()
	{
		if(delayedDestroy)
		{
			ObjectPoolManager.ObjectDestroyed(gameObject);
			return;
		}
		
		//Early-out
		if(clearedHazard || world.recoveryMode)
		{
			return;
		}
		
		if(player != null && hazard != null)
		{
			
			if(playerController.aiInput.enabled)
			{
				// Under AI control, the indicator is removed once the player has passed it along
				// x.
				if((transform.position.x - player.transform.position.x) < 0)
				{
					hazard.RemoveIndicator(this);
				}
			}
			else
			{
				// A fill up to 0.333 grades OK, up to 0.666 GOOD, and above that GREAT.
				const float goodPoint = 0.333f;
				const float greatPoint = 0.666f;
				
				float scale = 1;
				
				if(scaleWithSpeed) {
					// Reduces to velocitySpeed / MinSpeed. With MinSpeed 10, MaxSpeed 30 and speed
					// 20, it gives 0.5 × 2 + 1 = 2, so all distances double and each window lasts
					// about the same time at any speed.
					scale = (world.velocitySpeed - world.MinSpeed) / (world.MaxSpeed - world.MinSpeed) * (world.MaxSpeed / world.MinSpeed - 1) + 1;
				}
				
				float scaledStartDistance = startDistance * scale;
				float scaledOptimalDistance = optimalDistance * scale;
				float scaledStartFadeInDistance = startFadeInDistance * scale;
				float scaledFailedStartDistance = failedStartDistance * scale;
				float scaledEndDistance = endDistance * scale;
				
				float distance = Vector3.Distance(transform.position, player.transform.position);
				float deltaX = (transform.position.x - player.transform.position.x);
				
				float fillPercent = 0.0f;
				
				//End-state stuff.
				if(distance > scaledFailedStartDistance && distance < scaledStartFadeInDistance)
				{
					Color fadeCol = Color.white;
					// Alpha runs from 0 at the fade-in distance to 1 at the failed-start distance;
					// with the defaults and scale 1, a distance of 37.5 gives 0.5.
					fadeCol.a = Mathf.InverseLerp(scaledStartFadeInDistance, scaledFailedStartDistance, distance);
					uiFilled.color = fadeCol;
					uiBorder.color = fadeCol;
					uiBack.color = fadeCol;
				}
				else if(distance <= scaledFailedStartDistance)
				{
					// The player has reached the hazard without clearing it; an invincible player
					// just removes the indicator, while any other player fails it.
					if(deltaX <= scaledEndDistance)
					{
						PowerupInvincible invinc = player.transform.parent.GetComponent<PowerupInvincible>();
						
						if(invinc != null) {
							hazard.RemoveIndicator(this);
						}else {
							hazard.IndicatorFailed(this);
						}
					}
					else
					{
						uiFilled.color = Color.white;
						uiBorder.color = Color.white;
						uiBack.color = Color.white;
						
						if(hazard.tutorialFillHazard)
						{
							fillPercent = 1.0f;
						}
						else if(hazard.tutorialEmptyHazard)
						{
							fillPercent = goodPoint;
						}
						else
						{
							if(distance >= scaledStartDistance)
							{
								// Still too far, so the fill of -1 grades as FAIL.
								fillPercent = -1;
							}
							else if(distance >= scaledOptimalDistance)
							{
								// Rises from 0 at the start distance to 1 at the optimal distance;
								// with the defaults, deltaX 7.5 gives 0.5, which grades GOOD.
								fillPercent = Mathf.InverseLerp( scaledStartDistance, scaledOptimalDistance, deltaX );
							}
							else
							{
								// Falls back from 1 at the optimal distance to 0 at the end
								// distance; deltaX 1 gives 0.2, which grades OK.
								fillPercent = Mathf.InverseLerp( scaledEndDistance, scaledOptimalDistance, deltaX );
							}
						}
						
						uiFilled.fillAmount = fillPercent;
						
						if(fillPercent < 0)
						{
							currentCombo = ComboType.FAIL;					
						}
						else if(fillPercent <= goodPoint)
						{
							currentCombo = ComboType.OK;				
						}
						else if(fillPercent <= greatPoint)
						{
							currentCombo = ComboType.GOOD;
						}
						else
						{
							currentCombo = ComboType.GREAT;
						}
					}
				}
			}
			
			// Hidden indicators still compute grades; only their colors are cleared.
			if(playerController.aiInput.enabled || !playerComponent.showComboIndicator)
			{
				uiFilled.color = Color.clear;
				uiBorder.color = Color.clear;
				uiBack.color = Color.clear;
			}
			
		}
	}
	
	/// <summary>
	/// Reads the controller from the player object and the Player component from its parent.
	/// </summary>
	public void SetPlayer(GameObject newPlayer)
	{
		player = newPlayer;
		playerController = player.GetComponent<RunnerCharacterController>();
		playerComponent = player.transform.parent.GetComponent<Player>();
	}
	
	public void ClearPlayer()
	{
		player = null;
		playerComponent = null;
	}
	
	//Returns true if the button is consumed;
	public bool RecieveInput(HazardInputType input)
	{
		// Under AI control, any input passes the hazard and counts as consumed.
		if(playerController.aiInput.enabled)
		{
			hazard.PassedHazard();
			return true;
		}
		
		// A matching input after the player reaches the fill zone is consumed whatever the grade,
		// even FAIL. Tutorial hazards report their own combo types and leave the border tint
		// unchanged.
		if(input == inputType && currentCombo != ComboType.NONE)
		{
			if(hazard.tutorialFillHazard)
			{
				playerController.ComboUpdate(ComboType.TUTORIAL_FILL);
			}
			else if(hazard.tutorialEmptyHazard)
			{
				playerController.ComboUpdate(ComboType.TUTORIAL_EMPTY);
			}
			else
			{
				playerController.ComboUpdate(currentCombo);
				
				switch(currentCombo)
				{
					case ComboType.GREAT:
						uiBorder.color = Color.green;
						break;
					
					case ComboType.GOOD:
						uiBorder.color = Color.yellow;
						break;
					
					case ComboType.OK:
						uiBorder.color = Color.magenta;
						break;
	
					case ComboType.FAIL:
						uiBorder.color = Color.red;
						break;
					
					default:
						uiBorder.color = Color.blue;
						break;
				}
			}
			
			// Makes Update return early from now on, which freezes the bar and tint.
			clearedHazard = true;
			return true;
		}
		
		return false;
	}
	
	public void MarkForDestruction()
	{
		// The indicator leaves its parent at once, but its return to the pool waits for the next
		// Update.
		gameObject.transform.parent = null;
		delayedDestroy = true;
	}
}
