/*
 * Decides which lane, if any, gets coins on each new block, counting only blocks spawned on one
 * chosen chain. It alternates between waiting a random number of blocks and running a coin path of
 * random length. A path uses lane 0, 1 or 2 and may switch lanes along the way. BlockChain reads
 * the lane before and after calling GetEndCoinPath to know where coins enter and leave each block.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinSpawnManager : MonoBehaviour 
{
	int standardSpawnDelayMin;
	int standardSpawnDelayMax;
	
	int pathLengthMin;
	int pathLengthMax;
	
	float chancePathSwitch;
	public float hardChancePathSwitch;
	
	int path;
	int currentDelay;
	int pathLength;
	
	BlockChain spawnChain;
	
	public List<GameObject> coinPrefabs;
	
	public int normalInitialSpawnDelay = 25;
	public int normalStandardSpawnDelayMin = 15;
	public int normalStandardSpawnDelayMax = 20;
	
	public int normalPathLengthMin = 5;
	public int normalPathLengthMax = 10;
	
	public float normalChancePathSwitch = 0.5f;
	
	public int hardInitialSpawnDelay = 5;
	public int hardStandardSpawnDelayMin = 5;
	public int hardStandardSpawnDelayMax = 10;
	
	public int hardPathLengthMin = 15;
	public int hardPathLengthMax = 20;
	
	private int currentCoin;
	public int CurrentCoin
	{
		get { return currentCoin; }
		// Changing the coin type replaces every tagged coin that is not busy with a pooled
		// instance of the new prefab at the same position and parent; assigning the current value
		// does nothing.
		set
		{
			if(currentCoin != value)
			{
				currentCoin = value;
				
				GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
				
				foreach(GameObject c in coins)
				{
					if(!c.GetComponent<PickUpEffectCoin>().Busy())
					{
						GameObject coin = ObjectPoolManager.CreateObject(coinPrefabs[currentCoin]);
						coin.transform.position = c.transform.position;
						coin.transform.parent = c.transform.parent;
						ObjectPoolManager.ObjectDestroyed(c);
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		Reset();
	}
	
	void SetupWorld()
	{
		standardSpawnDelayMin = normalStandardSpawnDelayMin;
		standardSpawnDelayMax = normalStandardSpawnDelayMax;
		pathLengthMin = normalPathLengthMin;
		pathLengthMax = normalPathLengthMax;
		chancePathSwitch = normalChancePathSwitch;
		currentDelay = normalInitialSpawnDelay;
	}
	
	public void Reset()
	{
		// Assigns the field directly, so existing coins are not swapped the way the CurrentCoin
		// setter would swap them.
		currentCoin = 0;
		path = -1;
		pathLength = -1;
	}
	
	void SetHardMode()
	{
		standardSpawnDelayMin = hardStandardSpawnDelayMin;
		standardSpawnDelayMax = hardStandardSpawnDelayMax;
		pathLengthMin = hardPathLengthMin;
		pathLengthMax = hardPathLengthMax;
		chancePathSwitch = hardChancePathSwitch;
		currentDelay = hardInitialSpawnDelay;
	}
	
	public void NewChainSpawned()
	{
		// The newest chain takes over as spawner with chance 1 over the chain count; with three
		// chains, that is one in three.
		if(UnityEngine.Random.Range(0.0f, 1.0f) <= (1.0f / BlockChain.chainRegistery.Count))
		{
			spawnChain = BlockChain.chainRegistery[BlockChain.chainRegistery.Count - 1];
		}
	}
	
	public GameObject GetCurrentCoinPrefab()
	{
		return coinPrefabs[currentCoin];
	}
	
	// Returns true if this chain is the chain that spawns coins this updtae
	public bool IsChainSpawner(BlockChain bc)
	{
		return spawnChain == bc;
	}
	
	public BlockChain GetSpawnerChain()
	{
		return spawnChain;
	}
	
	public int GetStartCoinPath()
	{
		return path;
	}
	
	/// <summary>
	/// Returns -1 for every chain except the spawner. On the spawner, each call counts one block:
	/// the delay counts down, then a path runs for pathLength blocks, then a new delay starts.
	/// </summary>
	public int GetEndCoinPath(BlockChain callingChain)
	{
		if(!enabled)
		{
			return -1;
		}
		
		//If the old chain has disappeared
		if(spawnChain == null)
		{
			//If there are no chains to spawn up
			if(BlockChain.chainRegistery.Count <= 0)
			{
				return -1;
			}
			
			//Get a random chain to spawn on
			spawnChain = BlockChain.chainRegistery[UnityEngine.Random.Range(0, BlockChain.chainRegistery.Count)];
			
			//If a coin path was in progress, drop it and wait a shorter delay
			if(pathLength > 0)
			{
				pathLength = -1;
				path = -1;
				// Sets a half-length delay using integer division. Min 15 and max 20 give a delay
				// of 7 to 10, since the int upper bound of Random.Range is exclusive.
				currentDelay = UnityEngine.Random.Range(standardSpawnDelayMin / 2, (standardSpawnDelayMax / 2) + 1);
			}
		}
		
		if(callingChain != spawnChain)
		{
			return -1;
		}
		
		//If we're currently waiting to start spawning
		if(currentDelay > 0)
		{
			--currentDelay;
			
			//If we reach the time to start spawning
			if(currentDelay <= 0)
			{
				currentDelay = 0;
				path = UnityEngine.Random.Range(0, 3);
				// This same call goes on to count the current block against the new path length.
				pathLength = UnityEngine.Random.Range(pathLengthMin, pathLengthMax + 1);
			}
		}
		
		if(pathLength > 0)
		{
			--pathLength;
			
			if(pathLength <= 0)
			{
				// The block that ends a path already returns -1.
				path = -1;
				currentDelay = UnityEngine.Random.Range(standardSpawnDelayMin, standardSpawnDelayMax + 1);
			}
			else if(UnityEngine.Random.Range(0.0f, 1.0f) <= chancePathSwitch)
			{
				int newPath = -1;
				
				// Draws again until the lane differs from the current one.
				do
				{
					newPath = UnityEngine.Random.Range(0, 3);
				}while(newPath == path);
				
				path = newPath;
			}
		}
		
		return path;
	}
}
