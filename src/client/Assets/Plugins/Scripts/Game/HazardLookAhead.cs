/*
 * Tracks which registered BlockChain the object is on and the nearest hazard ahead of it in a
 * block that has a recovery zone. Start picks a chain. Each Update, once the stored hazard is
 * passed or cleared, walks the chain to the block holding the object's x/z position and scans from
 * there for the nearest hazard start ahead. Other components read the result through
 * GetCurrentHazard and can clear the chain or the hazard to force a new search. Having no chain
 * broadcasts PlayerDied to the World object.
 */
using UnityEngine;
using System.Collections.Generic;

public class HazardLookAhead : MonoBehaviour {

	private BlockChain activeChain;
	private CoinSpawnManager coinSpawner;
	private float collisionRadius;
	
	private Hazard hazard;
	private Transform gobTrans;
	
	void Start () {
		GameObject worldObject = GameObject.FindGameObjectWithTag("World");
		coinSpawner = worldObject.GetComponent<CoinSpawnManager>();
		
		gobTrans = gameObject.transform;
		
		activeChain = null;
		hazard = null;
		FindBestChain();
		
		// Keeps the largest radius among the child sphere colliders; starting at -1 leaves -1 when
		// there are none.
		collisionRadius = -1f;
		SphereCollider[] sphereColliders = gameObject.GetComponentsInChildren<SphereCollider>();
		foreach(SphereCollider col in sphereColliders) {
			if(col.radius >= collisionRadius) {
				collisionRadius = col.radius;
			}
		}
	}
	
	void Update() {
		if(activeChain == null) {
			// A new chain is chosen only when the old one was cleared, and a failed search repeats
			// the broadcast every frame.
			if(!FindBestChain()) {
				Debug.LogError("No valid block chain exists. Kill player.");
				GameObject.FindGameObjectWithTag("World").BroadcastMessage("PlayerDied");
				return;
			}
		}
		
		// A new hazard is searched for only when none is held or the held one is behind the
		// object.
		if(!PassedCurrentHazard()) {
			return;
		}
		
		LinkedListNode<GameObject> node = activeChain.GetFirstLink();
		
		Hazard closestHazard = null;
		
		WorldBlock block;
		while(node != null) {
			block = node.Value.GetComponent<WorldBlock>();
			
			// Bounds are tested on x and z only, inclusive at both edges; if no block contains the
			// object, node ends null and the hazard is cleared.
			if(gobTrans.position.x >= block.bounds.min.x && gobTrans.position.x <= block.bounds.max.x
				&& gobTrans.position.z >= block.bounds.min.z && gobTrans.position.z <= block.bounds.max.z) {
				//we have entered the block
				break;
			}
			
			node = node.Next;
			
		}
		
		while(node != null) {
			block = node.Value.GetComponent<WorldBlock>();
			//discard hazard if the block doesn't include a recovery zone
			if(block.hazardRecovery == HazardRecoverType.HRT_NONE) {
				node = node.Next;
				continue;
			}
			
			Hazard[] allHazards = node.Value.GetComponentsInChildren<Hazard>();
			//we only want to see the closest hazard before the player
			float distance = 1000f;
			float checkDistance;
			Hazard blockHazard = null;
			foreach(Hazard hazard in allHazards) {
				checkDistance = hazard.startHazard.position.x - gobTrans.position.x;
				if(checkDistance >= 0 && checkDistance < distance) {
					blockHazard = hazard;
					distance = checkDistance;
				}
			}
			
			if(blockHazard != null) {
				closestHazard = blockHazard;
				break;
			}
			
			node = node.Next;
		}
		
		
		if(closestHazard == null) {
			hazard = null;
		} else {
			hazard = closestHazard;
		}
	}
	
	public Hazard GetCurrentHazard() {
		return hazard;
	}
	
	public BlockChain GetActiveChain() {
		return activeChain;
	}
	
	public bool PassedCurrentHazard() {
		if(hazard == null) {
			return true;
		}
		
		// Example: an end at x 50 with the object at 50 gives 0, which counts as passed.
		if(hazard.endHazard.position.x - gameObject.transform.position.x <= 0f) {
			return true;
		}
		
		return false;
	}
	
	public void InvalidateActiveChain() {
		activeChain = null;
	}
	
	public void InvalidateCurrentHazard() {
		hazard = null;
	}
	
	private bool FindBestChain() {
		// With one chain, it is taken without checking position.
		if(BlockChain.chainRegistery.Count <= 0) {
			activeChain = null;
		} else if(BlockChain.chainRegistery.Count == 1) {
			activeChain = BlockChain.chainRegistery[0];
		} else {
			
			bool turnChainPreferSpawn = false;
			activeChain = null;
			// With several chains, each chain whose block contains the object overwrites
			// activeChain until one is preferred, which stops the outer loop.
			for(int i = 0; i < BlockChain.chainRegistery.Count && !turnChainPreferSpawn; i++) {
				
				for(LinkedListNode<GameObject> link = BlockChain.chainRegistery[i].GetFirstLink(); link != null; link = link.Next) {
					WorldBlock block = link.Value.GetComponent<WorldBlock>();
					TurnWorldBlock turnBlock = link.Value.GetComponent<TurnWorldBlock>();
					if(gobTrans.position.x >= block.bounds.min.x && gobTrans.position.x <= block.bounds.max.x
						&& gobTrans.position.z >= block.bounds.min.z && gobTrans.position.z <= block.bounds.max.z) {
						//we have entered the block
						activeChain = BlockChain.chainRegistery[i];
						
						// On a block that turns both ways, the chain is preferred when its next
						// block lies at or ahead of the object in x; on other blocks, it is
						// preferred when the coin spawner reports it as its chain.
						if(turnBlock != null && turnBlock.leftTurn && turnBlock.rightTurn) {
							if(link.Next != null) {
								float dist = link.Next.Value.transform.position.x - gobTrans.position.x;
								turnChainPreferSpawn = ( dist >= 0);
							}
						} else {
							turnChainPreferSpawn = coinSpawner.IsChainSpawner(activeChain);
						}
						break;
					}
				
				}
				
				
			}
		}
		
		return activeChain != null;
	}
}
