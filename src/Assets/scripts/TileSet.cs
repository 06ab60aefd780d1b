/*
 * Picks which block prefab comes next in a runner's block chain, switching between hazard
 * stretches and rest stretches. ChooseBlockTemplate is the entry point: while the chain's
 * hazardRecoveryTime has run out it picks a hazard, turn, slalom, power-up or tileset transition
 * block, then sets a new recovery time from the AI runner's move timings and the world's reaction
 * difficulty. Otherwise it fills the gap with a rest block sized to the remaining time. InitChain
 * must run first, because it sets the world reference and the chain's counters and resets every
 * rest group. Slalom progress and the cached AI runner are held on this component, not on the
 * chain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TileSet : MonoBehaviour 
{
	public List<GameObject> hazardBlockPrefabs;
	public List<GameObject> turnBlockPrefabs;
	public List<GameObject> pregeneratedBlockListPrefabs;
	public List<GameObject> neighborTransitionPrefabs;
	public GameObject powerupBlockPrefab;
	
	private int hazardsUntilTilesetSwitch;
	private GameObject slalomPrefab;
	private GameWorld world;
	private AIRunnerInput aiRunner;
	/// <summary>
	/// When true, ChooseBlockTemplate only hands out rest blocks, whatever the recovery time.
	/// </summary>
	public bool restOnly;
	
	[Serializable]
	public class RestBlockPrefabGroup
	{
		public List<GameObject> prefabs;
		public float length;
		
		/// <summary>
		/// -1 means the weight has not been summed yet; ChooseObject sums it on first use.
		/// </summary>
		private float totalWeight = -1f;
		/// <summary>
		/// Index of the previous pick, skipped by the next pick so the same block does not repeat
		/// back to back.
		/// </summary>
		private int lastIdxSelected = -1;
		
		private void GetTotalWeight()
		{
			totalWeight = 0f;
			foreach (GameObject obj in prefabs)
			{
				totalWeight += obj.GetComponent<WorldBlock>().weight;
			}
		}
		
		public void Reset()
		{
			lastIdxSelected = -1;
			GetTotalWeight();
		}
		
		/// <summary>
		/// Weighted pick that leaves out the previous choice. Example: weights 1,2,3 with index 1
		/// last picked gives a total of 4; a roll of 2.5 subtracts 1 at index 0 (1.5 left), skips
		/// index 1, then subtracts 3 at index 2, so index 2 is returned.
		/// </summary>
		public UnityEngine.Object ChooseObject()
		{
			if (totalWeight < 0)
			{
				GetTotalWeight();
			}
			
				int idx;
				float weightedRandom;
				float localTotalWeight = totalWeight;
				// The excluded prefab's weight is removed so the roll covers only the prefabs that
				// can be picked.
				if (lastIdxSelected >= 0)
				{
					localTotalWeight -= prefabs[lastIdxSelected].GetComponent<WorldBlock>().weight;
				}
				weightedRandom = UnityEngine.Random.Range(0f, localTotalWeight);
				idx = -1;
				do
				{
					++idx;
					if (idx != lastIdxSelected)
					{
						weightedRandom -= prefabs[idx].GetComponent<WorldBlock>().weight;
					}
				} while (weightedRandom > 0 && idx < prefabs.Count - 1);
				
				// With a single prefab nothing is excluded, otherwise that one prefab could never
				// be picked again.
				if (prefabs.Count > 1)
				{
					lastIdxSelected = idx;
				}
				
				return prefabs[idx];
		}
	};
	
	public List<RestBlockPrefabGroup> restBlockPrefabGroups;
	
	public float initialTimeToHazard = 2.0f;
	public int minHazardsUntilTurn = 4;
	public int maxHazardsUntilTurn = 8;
	public int minHazardsUntilTilesetSwitch = 15;
	public int maxHazardsUntilTilesetSwitch = 20;
	public float chanceTurn = 0.25f;
	private int slalomLength = -1;
	public int minSlalomLength = 4;
	public int maxSlalomLength = 7;
	public float chanceSlalom = 0.25f;
	
	public float slowReactionMinScale = 1.5f;
	public float slowReactionMaxScale = 2.0f;
	public float fastReactionMinScale = 1.0f;
	public float fastReactionMaxScale = 1.2f;
	
	public virtual void InitChain(BlockChain chain, GameWorld newWorld)
	{
		chain.prevRestPrefab = -1;
		chain.prevHazardPrefab = -1;
		chain.prevTurnPrefab = -1;
		world = newWorld;
		
		chain.hazardRecoveryTime = initialTimeToHazard;
		// Random.Range with int arguments excludes the upper bound, hence the +1 so the maximum
		// can be drawn.
		chain.hazardsUntilTurn = UnityEngine.Random.Range(minHazardsUntilTurn, maxHazardsUntilTurn+1);
		chain.hazardsUntilTilesetSwitch = UnityEngine.Random.Range(minHazardsUntilTilesetSwitch, maxHazardsUntilTilesetSwitch+1);
		
		foreach (RestBlockPrefabGroup rbpg in restBlockPrefabGroups)
		{
			rbpg.Reset();
		}
	}
	
	/// <summary>
	/// Picks the longest rest group that fits inside distance. If none fits, it uses the shortest
	/// group, so the rest can overshoot. Ties go to the later group in the list because both tests
	/// allow equality.
	/// </summary>
	public virtual UnityEngine.Object GetRestTemplate(float distance)
	{
		RestBlockPrefabGroup chosenPrefabGroup = null;
		RestBlockPrefabGroup shortestPrefabGroup = null;
		float longestRest = 0.0f;
		float shortestRest = 0.0f;
		
		foreach (RestBlockPrefabGroup rbpg in restBlockPrefabGroups)
		{
			if (rbpg.length <= distance && rbpg.length >= longestRest)
			{
				chosenPrefabGroup = rbpg;
				longestRest = rbpg.length;
			}
			if (rbpg.length <= shortestRest || shortestPrefabGroup == null)
			{
				shortestPrefabGroup = rbpg;
				shortestRest = rbpg.length;
			}
		}
		
		if (chosenPrefabGroup == null)
		{
			chosenPrefabGroup = shortestPrefabGroup;
		}
		
		return chosenPrefabGroup.ChooseObject();
	}
	
	public List<int> transitionCounts;
	/// <summary>
	/// Picks a transition prefab with weight max+1 minus its count, so entries with lower counts
	/// are more likely. Example: counts 1,3,2 give max 3, weights 3,1,2 and a total of 12-6=6; a
	/// roll of 4 subtracts 3 then 1 and stops at index 1.
	/// </summary>
	public UnityEngine.Object GetTransitionTemplate()
	{
		if (neighborTransitionPrefabs.Count == 1)
		{
			return neighborTransitionPrefabs[0];
		}
		
		int i;
		UnityEngine.Object retVal = null;
		// Rebuilds the counts with one entry of 1 per prefab whenever the list sizes differ, which
		// makes every weight equal.
		if (transitionCounts.Count != neighborTransitionPrefabs.Count)
		{
			transitionCounts.Clear();
			transitionCounts.Capacity = neighborTransitionPrefabs.Count;
			for (i = 0; i < transitionCounts.Capacity; ++i)
			{
				transitionCounts.Add(1);
			}
		}
		
		int totalLeft = 0;
		int max = -1;
		for (i = 0; i < transitionCounts.Count; ++i)
		{
			totalLeft += transitionCounts[i];
			if (transitionCounts[i] > max)
			{
				max = transitionCounts[i];
			}
		}
		
		totalLeft = transitionCounts.Count * (max+1) - totalLeft;
		// The +1 turns the roll into 1..totalLeft, so the loop stops on the first prefab whose
		// running weight reaches it.
		int randIdx = UnityEngine.Random.Range(0, totalLeft) + 1;
		i = -1;
		while (randIdx > 0)
		{
			++i;
			randIdx -= (max + 1 - transitionCounts[i]);
		}
		
		return neighborTransitionPrefabs[i];
	}
	
	public virtual UnityEngine.Object ChooseBlockTemplate(BlockChain chain)
	{
		int i = -1;
		UnityEngine.Object template = null;
		if (chain.hazardRecoveryTime <= 0 && !restOnly)
		{
			WorldBlock prefab = null;
			
			// A running slalom takes priority and alternates between the prefab and its
			// otherSlalomPrefab partner until slalomLength reaches zero.
			if (slalomLength > 0)
			{
				slalomPrefab = slalomPrefab.GetComponent<WorldBlock>().otherSlalomPrefab;
				prefab = slalomPrefab.GetComponent<WorldBlock>();
				template = slalomPrefab;
				slalomLength--;
			}
			else if (chain.hazardsUntilTilesetSwitch <= 0 && neighborTransitionPrefabs.Count > 0)
			{ // next tileset
				template = GetTransitionTemplate();
				prefab = ((GameObject)template).GetComponent<WorldBlock>();
			}
			else if (chain.pupSpawner.ShouldSpawnPowerUp() && powerupBlockPrefab != null)
			{
				template = powerupBlockPrefab;
				prefab = powerupBlockPrefab.GetComponent<WorldBlock>();
			}
			else 
			{
				// Only plain hazard and turn picks count toward the tileset switch. Slalom,
				// transition and power-up blocks leave the counter alone.
				chain.hazardsUntilTilesetSwitch--;
				// Once hazardsUntilTurn is used up, a turn still only happens with probability
				// chanceTurn. Until then the counter keeps going down.
				if (chain.hazardsUntilTurn <= 0 && UnityEngine.Random.Range(0f, 1f) <= chanceTurn && turnBlockPrefabs.Count > 0)
				{
					do
					{
						i = UnityEngine.Random.Range(0, turnBlockPrefabs.Count);
					} while (i == chain.prevTurnPrefab && turnBlockPrefabs.Count > 1);
					chain.hazardsUntilTurn = UnityEngine.Random.Range(minHazardsUntilTurn, maxHazardsUntilTurn+1);
					
					chain.prevTurnPrefab = i;
					template = turnBlockPrefabs[i];
					prefab = ((GameObject)template).GetComponent<WorldBlock>();
				}
				else
				{
					chain.hazardsUntilTurn--;
					
					do 
					{
						i = UnityEngine.Random.Range(0, hazardBlockPrefabs.Count);
					} while (i == chain.prevHazardPrefab && hazardBlockPrefabs.Count > 1);
					
					chain.prevHazardPrefab = i;
					template = hazardBlockPrefabs[i];
					prefab = ((GameObject)template).GetComponent<WorldBlock>();
					
					if (prefab.otherSlalomPrefab != null && UnityEngine.Random.Range(0f, 1f) <= chanceSlalom)
					{
						slalomPrefab = (GameObject)template;
						slalomLength = UnityEngine.Random.Range(minSlalomLength, maxSlalomLength+1);
					}
				}
			}
			
			// Finds the AI runner once, among the objects tagged Player; if more than one has one,
			// the last match is kept.
			if (aiRunner == null)
			{
				GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
				foreach (GameObject obj in players)
				{
					if (obj.GetComponentInChildren<AIRunnerInput>() != null)
					{
						aiRunner = obj.GetComponentInChildren<AIRunnerInput>();
					}
				}
			}
			
			// Turns the hazard type into the base time needed to get past it. Types not listed
			// here keep the current recovery time before scaling.
			switch (prefab.hazardRecovery)
			{
			case HazardRecoverType.HRT_JUMP:
				chain.hazardRecoveryTime = aiRunner.GetJumpTime();
				break;
			case HazardRecoverType.HRT_DODGE:
				chain.hazardRecoveryTime = aiRunner.GetMaxStrafeTime();
				break;
			case HazardRecoverType.HRT_DUCK:
				chain.hazardRecoveryTime = aiRunner.GetJumpTime();
				break;
			case HazardRecoverType.HRT_CLICK:
				chain.hazardRecoveryTime = aiRunner.GetRollTime() * 2.0f;
				break;
			case HazardRecoverType.HRT_TURN:
				chain.hazardRecoveryTime = aiRunner.GetJumpTime();
				break;
			case HazardRecoverType.HRT_JUMP_DUCK:
				chain.hazardRecoveryTime = aiRunner.GetJumpTime();
				break;
			case HazardRecoverType.HRT_GO_DOWN:
				chain.hazardRecoveryTime = aiRunner.GetRollTime() * 2.0f;
				break;
			}
			
			float reactionSpeed = world.GetCurrentReactionSpeedDifficulty();
			if (slalomLength > 0)
			{
				// During a slalom the scale is fixed at the min end, and reactionSpeed is shifted
				// by (x+1)/2 before it is used as the lerp factor.
				chain.hazardRecoveryTime *= Mathf.Lerp(slowReactionMinScale, fastReactionMinScale, (reactionSpeed+1f) / 2f);
			}
			else
			{
				float minLerpVal = Mathf.Lerp(slowReactionMinScale, fastReactionMinScale, reactionSpeed);
				float maxLerpVal = Mathf.Lerp(slowReactionMaxScale, fastReactionMaxScale, reactionSpeed);
				float tLerp = UnityEngine.Random.Range(0f, 1f);
				// Hermite function to clamp the ends of the value
				tLerp = -2f * (tLerp * tLerp * tLerp) + 3f * (tLerp * tLerp);
				chain.hazardRecoveryTime *= Mathf.Lerp(minLerpVal, maxLerpVal, tLerp);
			}
			
			// "post hazard distance" essentially says at what point of the block are you safe, in order to 
			// account for hazards that don't pop up until a certain point along the block...
			if (prefab.postHazardDistance > 0)
			{
				// Time at which the runner reaches the point postHazardDistance before the block's
				// end.
				float hazardStartTime = world.GetTimeForDistance(chain.timeAtLastBlock, prefab.length - prefab.postHazardDistance);
				// The time spent crossing that last stretch is taken off the recovery time, since
				// it already counts toward getting past the hazard.
				chain.hazardRecoveryTime -= world.GetTimeForDistance(hazardStartTime, prefab.postHazardDistance) - hazardStartTime;
			}
		}
		else
		{			
			// we ran out of time, and have to deal with a gap in the hazards...
			float restDistance = world.DistanceCovered(chain.timeAtLastBlock, chain.timeAtLastBlock + chain.hazardRecoveryTime);
			template = GetRestTemplate(restDistance);
			float newTimeAtLastBlock = world.GetTimeForDistance(chain.timeAtLastBlock, ((GameObject)template).GetComponent<WorldBlock>().length);
			
			// Advances the chain's clock by the time the chosen rest block takes, so repeated
			// calls keep adding rests until the recovery time drops to zero or below.
			chain.hazardRecoveryTime -= newTimeAtLastBlock - chain.timeAtLastBlock;
			chain.timeAtLastBlock = newTimeAtLastBlock;
		}

		return template;
	}
}
