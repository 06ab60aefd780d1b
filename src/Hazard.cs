using UnityEngine;
using System.Collections.Generic;

public class Hazard : MonoBehaviour 
{
	// What the player has to do to get past
	public bool jumpHazard;
	public bool duckHazard;
	public bool duckJumpHazard;	// made a jump or a duck hazard when the block spawns (DuckTripDirectionChooser)
	public bool dodgeHazard;
	public bool turnHazard;
	public bool clickHazard;
	
	public bool tutorialFillHazard;
	public bool tutorialEmptyHazard;
	
	// Where the hazard starts and ends along the run
	public Transform startHazard;
	public Transform endHazard;
	
	// Safe strafe range for a dodge, in horizontal offset units [-1, 1]
	public float leftMostBorder = 1f;
	public float rightMostBorder = -1f;
	
	public WorldBlock block;
	
	// One indicator for each input that gets past this hazard
	private List<ComboIndicator> indicators = new List<ComboIndicator>();
	private GameWorld world;
	
	// The block this hazard sits in has been spawned
	void PoolStart()
	{
		if(block == null)
		{
			Transform t = transform;
			while(t != null && block == null)
			{
				block = t.GetComponent<WorldBlock>();
				t = t.parent;
			}
		}
		
		MarkIndicatorsForDestruction();
		SpawnIndicators();
	}
	
	private void SpawnIndicators()
	{
		if(world == null)
		{
			GameObject worldObject = GameObject.FindGameObjectWithTag("World");
			if(worldObject != null)
			{
				world = worldObject.GetComponent<GameWorld>();
			}
		}
		
		if(world == null || world.comboIndicator == null)
		{
			return;
		}
		
		if(jumpHazard)
		{
			SpawnIndicator(HazardInputType.HIT_JUMP);
		}
		if(duckHazard)
		{
			SpawnIndicator(HazardInputType.HIT_DUCK);
		}
		if(clickHazard)
		{
			SpawnIndicator(HazardInputType.HIT_CLICK);
		}
		if(turnHazard && block != null)
		{
			TurnWorldBlock turnBlock = block.GetComponent<TurnWorldBlock>();
			if(turnBlock != null)
			{
				if(turnBlock.leftTurn)
				{
					SpawnIndicator(HazardInputType.HIT_TURN_LEFT);
				}
				if(turnBlock.rightTurn)
				{
					SpawnIndicator(HazardInputType.HIT_TURN_RIGHT);
				}
			}
		}
		// A dodge takes no input, so it has no indicator
	}
	
	private void SpawnIndicator(HazardInputType inputType)
	{
		GameObject obj = ObjectPoolManager.CreateObject(world.comboIndicator);
		
		// Ride along with the block, at the start of the hazard
		obj.transform.parent = transform;
		obj.transform.position = (startHazard != null) ? startHazard.position : transform.position;
		obj.transform.localRotation = Quaternion.identity;
		
		ComboIndicator indicator = obj.GetComponent<ComboIndicator>();
		indicator.hazard = this;
		indicator.inputType = inputType;
		if(world.characterObj != null)
		{
			indicator.SetPlayer(world.characterObj);
		}
		
		indicators.Add(indicator);
	}
	
	// Player (or AI) input while this is the next hazard
	public void RecieveInput(HazardInputType input)
	{
		for(int i = 0; i < indicators.Count; ++i)
		{
			// An indicator that has already graded its input does not grade again
			if(indicators[i] == null || indicators[i].clearedHazard)
			{
				continue;
			}
			
			if(indicators[i].RecieveInput(input))
			{
				// The other indicators were the other ways past, they are done with
				ComboIndicator used = indicators[i];
				for(int j = indicators.Count - 1; j >= 0; --j)
				{
					if(indicators[j] != used)
					{
						DropIndicator(indicators[j], true);
					}
				}
				return;
			}
		}
	}
	
	// The AI got past this hazard
	public void PassedHazard()
	{
		if(AudioManager.effectPlayer)
		{
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.PASSHAZARD);
		}
	}
	
	// Called by an indicator from its Update when it has passed the player with no grade to give
	public void RemoveIndicator(ComboIndicator indicator)
	{
		DropIndicator(indicator, false);
	}
	
	// Called by an indicator from its Update when it has reached the player with no input given
	public void IndicatorFailed(ComboIndicator indicator)
	{
		DropIndicator(indicator, false);
		
		// One grade for the hazard: its other indicators go too
		for(int i = indicators.Count - 1; i >= 0; --i)
		{
			DropIndicator(indicators[i], true);
		}
		
		if(world != null && world.characterObj != null)
		{
			world.characterObj.GetComponent<RunnerCharacterController>().ComboUpdate(ComboType.FAIL);
		}
	}
	
	// After a revive the world is wound back before this hazard: give the player indicators again
	public void TestAndRespawnIndicators()
	{
		foreach(ComboIndicator indicator in indicators)
		{
			if(indicator != null && !indicator.clearedHazard)
			{
				// Still waiting for the player
				return;
			}
		}
		
		MarkIndicatorsForDestruction();
		SpawnIndicators();
	}
	
	// The block is going back to the pool
	public void MarkIndicatorsForDestruction()
	{
		for(int i = indicators.Count - 1; i >= 0; --i)
		{
			DropIndicator(indicators[i], true);
		}
	}
	
	// The indicator goes back to the pool on its next Update.
	// Not ClearPlayer from inside the indicator's own Update: it reads its player after calling us.
	private void DropIndicator(ComboIndicator indicator, bool clearPlayer)
	{
		indicators.Remove(indicator);
		
		if(indicator == null)
		{
			return;
		}
		
		if(clearPlayer)
		{
			indicator.ClearPlayer();
		}
		indicator.MarkForDestruction();
	}
}
