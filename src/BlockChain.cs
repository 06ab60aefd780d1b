/*
 * Builds an endless track as a linked list of pooled block objects. It spawns the next block at
 * the mount point of the last block while that point lies inside the world bounds, and returns
 * blocks at the front to the pool once they leave. When a new block has several children, each
 * extra child gets its own BlockChain, which copies this chain's list and state through the
 * private ForceStart, so branch chains share the same block objects. Through the static registry,
 * DestroyFirstBlock removes a returned block from every chain that holds it. Each new block also
 * gets coins from CoinSpawnManager and distance markers placed by the running distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockChain : MonoBehaviour 
{
	/// <summary>
	/// Branch chains hold the same GameObjects, so one block can sit in several lists, each kept
	/// front to back in spawn order.
	/// </summary>
	LinkedList<GameObject> blockList;
	/// <summary>
	/// Which child of the last block this chain continues from; that child's mount point is where
	/// the next block is placed.
	/// </summary>
	int blockChildIndex;
	
	public GameWorld			world;
	public ObjectPoolManager	objectPool;
	public CoinSpawnManager		coinSpawner;
	public PowerUpSpawnManager	pupSpawner;
	public DistanceMarkerManager distanceMarkers;
	private TileSet				currentTileSet;
	
	/// <summary>
	/// Keeps Start from adding a chain to the registry a second time after ForceStart has already
	/// done so.
	/// </summary>
	private bool registered = false;
	
	//For Variety
	public int prevRestPrefab = -1;
	public int prevHazardPrefab = -1;
	public int prevTurnPrefab = -1;
	public float hazardRecoveryTime = 0.0f;
	public float timeAtLastBlock = 0.0f;
	
	//For Randomness/Turning Control
	public int hazardsUntilTurn;
	
	//For Tileset Switching Control
	public int hazardsUntilTilesetSwitch;
	
	public float currentDistance = 0.0f;
	public bool disableDistanceMarkers = false;
	
	//For Coins
	int coinsPath;
	int coinPathLength;
	
	/// <summary>
	/// When set, every chain empties itself and destroys its own object in its next LateUpdate.
	/// </summary>
	public static bool destroyNextTick;
	
	/// <summary>
	/// Holds all chains; entries for destroyed chains compare equal to null until
	/// CleanUpChainRegistery removes them.
	/// </summary>
	public static List<BlockChain> chainRegistery = new List<BlockChain>();
	
	void Start()
	{
		if(blockList == null)
		{
			blockList = new LinkedList<GameObject>();
		}
		
		if(!registered)
		{
			// Must come before NewChainSpawned, which treats the last registry entry as the new
			// chain.
			chainRegistery.Add(this);
			coinSpawner.NewChainSpawned();
			registered = true;
		}
	}
	
	public void ForceStart()
	{
		if(blockList == null)
		{
			blockList = new LinkedList<GameObject>();
		}
		else
		{
			blockList.Clear();
		}
		
		currentDistance = 0.0f;
	}
	
	/// <summary>
	/// Requires toCopy.blockList to be non-empty, since the do-while reads First without a check.
	/// ProcessNewBlock calls this right after adding a block, so the copy ends with the branching
	/// block, and spawnIndex picks which of that block's children this chain follows.
	/// </summary>
	void ForceStart(BlockChain toCopy, WorldBlock block, int spawnIndex)
	{
		if(blockList == null)
		{
			blockList = new LinkedList<GameObject>();
		}
		else
		{
			blockList.Clear();
		}
		
		LinkedListNode<GameObject> current = toCopy.blockList.First;
		
		do
		{
			blockList.AddLast(current.Value);
			current = current.Next;
		}while(current != null);
			
		world = toCopy.world;
		coinSpawner = toCopy.coinSpawner;
		pupSpawner = toCopy.pupSpawner;
		currentTileSet = toCopy.currentTileSet;
		distanceMarkers = toCopy.distanceMarkers;
		
		blockChildIndex	= spawnIndex;
		
		prevRestPrefab = toCopy.prevRestPrefab;
		prevHazardPrefab = toCopy.prevHazardPrefab;
		prevTurnPrefab = toCopy.prevTurnPrefab;
		hazardRecoveryTime = toCopy.hazardRecoveryTime;
		
		hazardsUntilTurn = toCopy.hazardsUntilTurn;
		hazardsUntilTilesetSwitch = toCopy.hazardsUntilTilesetSwitch;
		
		timeAtLastBlock = toCopy.timeAtLastBlock;
		
		currentDistance = toCopy.currentDistance;
		
		// Registration comes before NewChainSpawned, in the same order as in Start. Setting
		// registered keeps the later Start call from adding this chain again.
		chainRegistery.Add(this);
		coinSpawner.NewChainSpawned();
		registered = true;
	}
	
	public void TutorialRecover(int recoverPoint, Transform startTransform)
	{
		TutorialTileSet cur = currentTileSet.GetComponent<TutorialTileSet>();
		
		if(cur == null)
		{
			Debug.LogError("Trying to reset tutorial when it's been deactivated.");
			return;
		}
		
		cur.currentIndex = recoverPoint;
		SpawnBlock(cur.ChooseBlockTemplate(this), startTransform);
	}
	
	public void SpawnBlock(Object prefab, Transform transform)
	{
		GameObject obj = ObjectPoolManager.CreateObject((GameObject)prefab);
		obj.transform.position = transform.position;
		obj.transform.rotation = transform.rotation;
		blockList.AddLast(obj);
		ProcessNewBlock(obj.GetComponent<WorldBlock>());
	}
	
	public void SpawnBlock(Object prefab)
	{
		// Requires the list to be non-empty, since the new block is placed at the mount point of
		// the last block's followed child.
		WorldBlock curBlock = blockList.Last.Value.GetComponent<WorldBlock>();
		Transform mp = curBlock.children[blockChildIndex].mountPoint;
		GameObject obj = ObjectPoolManager.CreateObject((GameObject)prefab);
		obj.transform.position = mp.position;
		obj.transform.rotation = mp.rotation;
		blockList.AddLast(obj);
		ProcessNewBlock(obj.GetComponent<WorldBlock>());
	}
	
	void ProcessNewBlock(WorldBlock newWB)
	{
		// Drops destroyed chains first, so the coin spawner's random chain choice only sees live
		// ones.
		CleanUpChainRegistery();
		
		SwitchTileSet sts = newWB.gameObject.GetComponent<SwitchTileSet>();
		
		// Runs before newWB.tileSet is assigned below, so a switching block already belongs to the
		// new tile set.
		if(sts != null)
			SwitchTileSet(sts.newTileSetPrefab);
		
		newWB.InitializeChildren();
		
		newWB.CalculateBounds();
		
		newWB.children[0].chain = this;
		newWB.world = world;
		newWB.tileSet = currentTileSet;
		
		// Read before GetEndCoinPath, which advances the spawner's path state. start is the lane
		// where coins enter the block and end is the lane where they leave it.
		int start = coinSpawner.GetStartCoinPath();
		int end = coinSpawner.GetEndCoinPath(this);
		
		int spawnCoinIndex = 0;
		
		// Child 0 stays with this chain; each further child i gets a new chain that starts as a
		// copy of this one and follows child i.
		if(newWB.children.Count > 0)
		{
			blockChildIndex = 0;
			
			if(newWB.children.Count > 1)
				for(int i = 1; i <= newWB.children.Count - 1; i++)
				{
					GameObject copy = new GameObject("BlockChain", typeof (BlockChain));
					BlockChain comp = copy.GetComponent<BlockChain>();
					
					comp.ForceStart(this, newWB, i);
					newWB.children[i].chain = comp;
					
					// A newly registered chain may have been picked as coin spawner by
					// NewChainSpawned; if so, coins go on its child instead of child 0.
					if(coinSpawner.IsChainSpawner(comp))
						spawnCoinIndex = i;
				}
		}
		
		if(end >= 0)
		{
			// A path that has just begun has no previous lane, so its coins run straight along the
			// end lane.
			if(start < 0)
				start = end;
			
			newWB.SpawnCoins(start, end, spawnCoinIndex, coinSpawner);
		}
		
		if(!disableDistanceMarkers)
		{
			float dist = currentDistance + newWB.length;
			
			DistanceMarkerManager.MarkerLocation mark;
			
			for(mark = distanceMarkers.GetNextValidMarker(dist); mark != null; mark = distanceMarkers.GetNextValidMarker(dist))
			{
				// Gives the fraction along the new block where the marker falls. With
				// currentDistance 100, length 20 and a marker at 110, it is (110 - 100) / 20 =
				// 0.5.
				float markDist = (mark.Distance - currentDistance) / newWB.length;
				
				newWB.AttachDistanceMarker
				(
					mark.Name,
					markDist,
					mark.IsPlayer ? distanceMarkers.playerMarkerPrefab : distanceMarkers.friendMarkerPrefab
				);
			}
			
			currentDistance = dist;
		}
	}
	
	/// <summary>
	/// Each frame this removes at most one block from the front, destroys the chain once it has no
	/// blocks, and spawns at most one block at the end.
	/// </summary>
	void LateUpdate()
	{
		if(destroyNextTick)
		{
			while(blockList.Count > 0)
			{
				DestroyFirstBlock();
			}
			
			Destroy(gameObject);
			
			CleanUpChainRegistery();
			
			return;
		}
		
		// Blocks that are already gone show up as null and are dropped without another return to
		// the pool.
		while(blockList.Count > 0 && blockList.First.Value == null)
		{
			blockList.RemoveFirst();
		}
		
		LinkedListNode<GameObject> currentBlock = blockList.First;
		
		// Finds the first block that has a hazard recovery type. While such a block exists, the
		// front block is removed only after that block has left the world bounds.
		while(currentBlock != null && currentBlock.Value.GetComponent<WorldBlock>().hazardRecovery == HazardRecoverType.HRT_NONE)
			currentBlock = currentBlock.Next;
		
		if(currentBlock != null)
		{
			if(!currentBlock.Value.GetComponent<WorldBlock>().InBounds(world.GetWorldBounds()))
			{
				currentBlock = currentBlock.Next;
				DestroyFirstBlock();
			}
		}
		else if(blockList.Count > 0
			 && !blockList.First.Value.GetComponent<WorldBlock>().InBounds(world.GetWorldBounds()))
		{
			DestroyFirstBlock();
		}
		
		// Happens once every block has been returned here or removed by another chain.
		if(blockList.Count == 0)
		{
			Destroy(gameObject);
			return;
		}
		
		WorldBlock lastBlock = blockList.Last.Value.GetComponent<WorldBlock>();
		
		// Extends the track only while its end is still inside the world bounds, one block per
		// frame.
		if(world.GetWorldBounds().Contains(lastBlock.children[blockChildIndex].mountPoint.position))
		{
			SpawnBlock(currentTileSet.ChooseBlockTemplate(this));
		}
	}
	
	/// <summary>
	/// Requires a non-empty list. A block that still exists goes back to the pool and is also
	/// removed from every other chain, since branch chains share the same objects.
	/// </summary>
	void DestroyFirstBlock()
	{
		if(blockList.First.Value != null)
		{
			ObjectPoolManager.ObjectDestroyed(blockList.First.Value);
			
			foreach(BlockChain bc in chainRegistery)
			{
				if(bc != this)
				{
					bc.RemoveBlock(blockList.First.Value);
				}
			}
		}
		
		blockList.RemoveFirst();
	}
	
	void RemoveBlock(GameObject block)
	{
		LinkedListNode<GameObject> find = blockList.Find(block);
		
		if(find != null)
			blockList.Remove(find);
	}
	
	/// <summary>
	/// Returns the remaining blocks to the pool but, unlike DestroyFirstBlock, leaves other chains'
	/// lists untouched.
	/// </summary>
	void OnDestroy()
	{
		while(blockList.Count > 0)
		{
			if(blockList.First.Value != null)
			{
				ObjectPoolManager.ObjectDestroyed(blockList.First.Value);
			}
			
			blockList.RemoveFirst();
		}
	}
	
	public void SwitchTileSet(GameObject tileSetPrefab)
	{
		// Reads the TileSet from the passed object itself; InitChain then sets up that tile set
		// for this chain.
		currentTileSet = tileSetPrefab.GetComponent<TileSet>();
		currentTileSet.InitChain(this, world);
	}
	
	public TileSet GetCurrentTileSet()
	{
		return currentTileSet;
	}
	
	public LinkedListNode<GameObject> GetFinalLink()
	{
		return blockList.Last;
	}
	
	public LinkedListNode<GameObject> GetFirstLink()
	{
		return blockList.First;
	}
	
	public LinkedListNode<GameObject> GetLinkWithObject(GameObject obj)
	{
		return blockList.Find(obj);
	}
	
	/// <summary>
	/// For each chain, removes front blocks until obj is first; a chain that does not hold obj is
	/// emptied completely.
	/// </summary>
	public static void DestroyEverythingInFrontOf(GameObject obj)
	{
		for(int i = 0; i < chainRegistery.Count; ++i)
		{
			while
			(
				chainRegistery[i].blockList.Count > 0
				&& chainRegistery[i].blockList.First.Value != obj
			)
				chainRegistery[i].DestroyFirstBlock();
		}
		
		CleanUpChainRegistery();
	}
	
	/// <summary>
	/// Adds rest blocks before the first block until their total length reaches distance; with
	/// distance 30 and rest blocks of length 20, two blocks are added. Each block takes the current
	/// first block's rotation and is shifted so its child 0 mount point lands on that block's
	/// position. It is then added at the front of every registered chain, so the next rest block
	/// aligns to it.
	/// </summary>
	public void CreateRestAtStart(float distance)
	{
		int idx = 0;
		
		TileSet curTile = blockList.First.Value.GetComponent<WorldBlock>().tileSet;
		
		while(distance > 0.0f)
		{
			GameObject obj = ObjectPoolManager.CreateObject((GameObject)curTile.GetRestTemplate(distance));
			
			distance -= obj.GetComponent<WorldBlock>().length;
			
			WorldBlock block = obj.GetComponent<WorldBlock>();
			
			block.InitializeChildren();
			block.CalculateBounds();
			
			block.children[0].chain = this;
			// idx stays 0, so the world always comes from the first registered chain.
			block.world = chainRegistery[idx].world;
			block.tileSet = curTile;
			
			obj.transform.rotation = blockList.First.Value.transform.rotation;
			Vector3 v = obj.transform.position - block.children[0].mountPoint.position;
			obj.transform.position = blockList.First.Value.transform.position + v;
			
			for(int i = 0; i < chainRegistery.Count; ++i)
			{
				chainRegistery[i].blockList.AddFirst(obj);
			}
		}
	}
	
	/// <summary>
	/// Adds the start block's postActivateLength to the lengths of all blocks after it in this
	/// chain; 5 plus two blocks of 20 gives 45. The world converts that distance into time from
	/// startTime. If the start block is not in this chain, timeAtLastBlock keeps its old value.
	/// </summary>
	public void RecalculateRecoverDistance(GameObject startBlock, float startTime)
	{
		float recoverDist = startBlock.GetComponent<WorldBlock>().postActivateLength;
		
		LinkedListNode<GameObject> current;
		
		bool foundStart = false;
		
		for(current = blockList.First; current != null; current = current.Next)
		{
			if(foundStart)
			{
				recoverDist += current.Value.GetComponent<WorldBlock>().length;
			}
			else
			{
				foundStart = (startBlock == current.Value);
			}
		}
		
		if(!foundStart)
		{
			return;
		}
		
		timeAtLastBlock = startTime + world.GetTimeForDistance(startTime, recoverDist);
	}
	
	/// <summary>
	/// Stepping i back after RemoveAt revisits the index the next entry shifted into, so adjacent
	/// null entries are all removed.
	/// </summary>
	public static void CleanUpChainRegistery()
	{
		for(int i = 0; i < chainRegistery.Count; ++i)
		{
			if(chainRegistery[i] == null)
			{
				chainRegistery.RemoveAt(i);
				--i;
			}
		}
	}
	
	/// <summary>
	/// Empties every live chain through DestroyFirstBlock; with cleanUp, the chain objects are also
	/// destroyed and dropped from the registry.
	/// </summary>
	public static void ClearAllChains(bool cleanUp)
	{
		if(chainRegistery == null)
		{
			return;
		}
		
		for(int i = 0; i < chainRegistery.Count; ++i)
		{
			if(chainRegistery[i] != null)
			{
				while(chainRegistery[i].blockList.Count > 0)
				{
					chainRegistery[i].DestroyFirstBlock();
				}
				
				if(cleanUp)
				{
					if(chainRegistery[i].gameObject != null)
					{
						Destroy(chainRegistery[i].gameObject);
					}
					
					chainRegistery.RemoveAt(i);
					--i;
				}
			}
		}
	}
	
	/// <summary>
	/// A block held by several branch chains gets TestPropRespawn once for each chain that holds
	/// it.
	/// </summary>
	public static void TestAllBlocksForProps()
	{
		if(chainRegistery == null)
		{
			return;
		}
		
		for(int i = 0; i < chainRegistery.Count; ++i)
		{
			if(chainRegistery[i] != null)
			{
				foreach(GameObject obj in chainRegistery[i].blockList)
				{
					if(obj != null)
					{
						WorldBlock wb = obj.GetComponent<WorldBlock>();
						
						if(wb != null)
						{
							wb.TestPropRespawn();
						}
					}
				}
			}
		}
	}
}
