using UnityEngine;
using System;

using System.Collections.Generic;

public class GameWorld : MonoBehaviour 
{
	//// COMPONENTS //////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////
	public float velocitySpeed;
	public GameObject characterObj;
	private RunnerCharacterController characterController;
	////////////////////////////////////////////////////////////////////////////
	
	
	//// PREFABS /////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////
	public GameObject startBlockPrefab;
	public GameObject initialTileset;
	public GameObject tutorialTileset;
	public GameObject leftBorderPoint;
	public GameObject rightBorderPoint;
	////////////////////////////////////////////////////////////////////////////
	
	
	//// VARIABLES ///////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////
	public List<Transform> leftBorders;
	public List<Transform> rightBorders;
	
	/// <summary>
	/// These index into leftBorders and rightBorders; SetupWorld resets each list to one point and
	/// both indices to 0.
	/// </summary>
	public int currentBestLeft = 0;
	public int currentBestRight = 0;
	
	public GameObject spawnPoint;
	public GameObject tiledBackground;
	private Bounds worldBounds = new Bounds();
	public Vector3 boundsCenter;
	public Vector3 boundsSize;
	public GameObject SceneManager;
	private bool deathMessageRecieved = false;

	public bool recoveryMode = false;
	/// <summary>
	/// Fractions of the recovery distance spent speeding up and slowing down.
	/// </summary>
	private float recoverySpeedUpDistPrct = 0.15f;
	private float recoverySlowDownDistPrct = 0.15f;
	private float recoverDistance;
	private float totalRecoverDistance;
	private bool recoverInvincible;
	/// <summary>
	/// Seconds of running kept between the revive spot and the hazard.
	/// </summary>
	private float reviveRecoverTime = 1.5f; //So we could make a small gap here sometimes, so there's still space at the start of the recovery.
	////Normal settings
	public float normalMinSpeed = 20f; //u/s
	public float normalMaxSpeed = 60f; //u/s
	public float normalMinSpeedTime = 30f; //s
	public float normalMaxSpeedTime = 120f; //s
	public float normalMinReactionSpeedTime = 45f;
	public float normalMaxReactionSpeedTime = 240f;
	////Hard settings
	public float hardMinSpeed = 20f; //u/s
	public float hardMaxSpeed = 60f; //u/s
	public float hardMinSpeedTime = 15f; //s
	public float hardMaxSpeedTime = 30f; //s
	public float hardMaxReactionSpeedTime = 60f;
	//Note doesn't make sense to change hardMinReactionSpeedTime here, this is the fastest you can react to a hazard or it's the same thing as the min speed. (lower min time I mean)

	private float currentTime; //Used for speed difficulty and reaction speed difficulty

	private float minSpeed;
	private float maxSpeed;
	private float minSpeedTime;
	private float maxSpeedTime;

	private float minReactionSpeedTime;
	private float maxReactionSpeedTime;
	/// <summary>
	/// SetHardMode copies this into minReactionSpeedTime.
	/// </summary>
	public float hardMinReactionSpeedTime;
	private bool timeDisabled = false;

	public float currentDistance;
	public int tutorialRespawnSpot = -1;
	public GameObject comboIndicator;


	public float MinSpeed {
		get { return minSpeed; }
	}

	public float MaxSpeed {
		get { return maxSpeed; }
	}



	/// <summary>
	/// Resets per-run state. The marker manager is initialised before friend loading, and speeds
	/// are set before GetVelocity reads them.
	/// </summary>
	private void SetupWorld()
	{
		worldBounds.center = boundsCenter;
		worldBounds.size = boundsSize;

		//reset
		gameObject.GetComponent<CoinSpawnManager>().enabled = true;
		gameObject.GetComponent<PowerUpSpawnManager>().PowerupDeActivated();
		tutorialRespawnSpot = -1;
		timeDisabled = false;
		deathMessageRecieved = false;
		recoveryMode = false;
		if(leftBorders == null) {
			leftBorders = new List<Transform>();
		}
		else {
			leftBorders.Clear();
		}
		leftBorders.Add(leftBorderPoint.transform);
		currentBestLeft = 0;
		if(rightBorders == null) {
			rightBorders = new List<Transform>();
		}
		else {
			rightBorders.Clear();
		}
		rightBorders.Add(rightBorderPoint.transform);
		currentBestRight = 0;

		currentTime = 0;
		currentDistance = 0;

		gameObject.GetComponent<CoinSpawnManager>().Reset();
		gameObject.GetComponent<PowerUpSpawnManager>().Reset();
		DistanceMarkerManager markerManager = gameObject.GetComponent<DistanceMarkerManager>();
		markerManager.Init();
		markerManager.LoadFriendLocations();

		//Clean up chains incase any are left set the tile set.
		BlockChain.CleanUpChainRegistery();

		//Create our starting chain
		GameObject chainObject = new GameObject("BlockChain", typeof(BlockChain));
		BlockChain blockChainStart = chainObject.GetComponent<BlockChain>();
		blockChainStart.ForceStart();
		blockChainStart.world = this;
		blockChainStart.coinSpawner = gameObject.GetComponent<CoinSpawnManager>();
		blockChainStart.pupSpawner = gameObject.GetComponent<PowerUpSpawnManager>();
		blockChainStart.distanceMarkers = markerManager;

		blockChainStart.SpawnBlock( startBlockPrefab, gameObject.transform );
		if(PlayerInfo.Instance.ShowTutorial == 1) {
			blockChainStart.SwitchTileSet(tutorialTileset);
		}
		else {
			blockChainStart.SwitchTileSet(initialTileset);
		}

		//set default settings
		minSpeed = normalMinSpeed;
		maxSpeed = normalMaxSpeed;
		minSpeedTime = normalMinSpeedTime;
		maxSpeedTime = normalMaxSpeedTime;
		minReactionSpeedTime = normalMinReactionSpeedTime;
		maxReactionSpeedTime = normalMaxReactionSpeedTime;

		velocitySpeed = minSpeed;
		WorldBlock.worldVelocity = GetVelocity();
		characterController = characterObj.GetComponent<RunnerCharacterController>();

		//check to load full screen ad
		if (FlurryAdapter.adapter != null) {
			FlurryStartAdLoad startAd = FlurryAdapter.adapter.gameObject.GetComponent<FlurryStartAdLoad>();
			// Needs at least two fullScreenAdSpaces entries.
			if(startAd != null && !FlurryAdapter.adapter.IsAdSpaceReadyTopBanner(startAd.fullScreenAdSpaces[1]))
			{
				//tell it to load one
				FlurryAdapter.adapter.FetchFullScreenAds(startAd.fullScreenAdSpaces[1]);
			}
		}
	}
	
	
	private void ReviveWorld(bool useInvincible = true)
	{
		recoveryMode = true;
		recoverInvincible = useInvincible;
		GameObject playerObject = characterObj.transform.parent.gameObject;
		Player player = playerObject.GetComponent<Player>();
		if(useInvincible) {
			player.UsedSuperRevive = true;
		}
		else {
			player.usedNormalRevive = true;
		}

		GameObject mostClosestBlock = null;
		float mostClosestDistanceSqr = 0;
		//Find closest block w/ a hazard in front of you.
		GameObject[] worldBlocks = GameObject.FindGameObjectsWithTag("WorldBlock");
		for(int i=0; i < worldBlocks.Length; ++i) {
				
			WorldBlock blockScript = worldBlocks[i].GetComponent<WorldBlock>();
			TurnWorldBlock turnScript = worldBlocks[i].GetComponent<TurnWorldBlock>();
			bool onSameSide = false;
			if(turnScript != null) {
				onSameSide = !turnScript.turned;
			}
			else {
				//We might be close
				WorldBlockChild node = blockScript.GetFirstConnectionNode();
				if(node.mountPoint.position.x - characterObj.transform.position.x >= 0) {
					onSameSide = true;
				}
			}

			//CALCULATION here!!!
			if(onSameSide) {
				//The block might be close, so let's check.
				Hazard[] hazards = worldBlocks[i].GetComponentsInChildren<Hazard>();
				for(int j=0; j < hazards.Length; ++j) {
					float distance = (hazards[j].gameObject.transform.position - characterObj.transform.position).sqrMagnitude;
					// The null check seeds the first hazard found, since the stored squared
					// distance starts at 0.
					if(distance < mostClosestDistanceSqr || mostClosestBlock == null) { 
						mostClosestDistanceSqr = distance;
						mostClosestBlock = worldBlocks[i];
					}
				}
			}
		}

		//Now that we've found a hazard, if we haven't found one, lets keep going for now
		if(mostClosestBlock == null) {
			//No good positions.
			recoverDistance = 0;
		}
		else {
			//We found a good block, so lets keep going.

			//Update block indicator cached positions
			Transform hazardPosition = null;
			Hazard[] blockHazards = mostClosestBlock.GetComponentsInChildren<Hazard>();
			for(int h=0; h < blockHazards.Length; ++h) {
				blockHazards[h].TestAndRespawnIndicators();
				// The hazard with the smallest x in the block is the one measured against.
				if(hazardPosition == null || (blockHazards[h].transform.position.x < hazardPosition.position.x)) {
					hazardPosition = blockHazards[h].transform;
				}
			}

			LinkedListNode<GameObject> backTracker = null;
			for(int i=0; i < BlockChain.chainRegistery.Count && backTracker == null; ++i) {
				backTracker = BlockChain.chainRegistery[i].GetLinkWithObject(mostClosestBlock);
			}
			       
			// A block that is found in no chain ends the run instead of reviving.
			if(backTracker == null) {
				Debug.LogError("Unable to revive, block doesn't exist in any chain.");
				recoveryMode = false;
				SceneManager.BroadcastMessage("ChangeState", GameState.GS_ENDSCREEN);
				return;
			}

			//We found the block, now lets see it't a start block or next block has the no hazard recovery property.
			while(backTracker.Previous != null && backTracker.Previous.Value != null && backTracker.Previous.Value.GetComponent<WorldBlock>().hazardRecovery == HazardRecoverType.HRT_NONE) {
				//Keep going on.
				backTracker = backTracker.Previous;
			}

			//Now we've got an OK block, so let's measure the distance from there to the hazard location.

			float blockDistanceToHazard = hazardPosition.position.x - backTracker.Value.transform.position.x;
			// The gap must cover reviveRecoverTime seconds at the current speed, e.g. 20 u/s * 1.5
			// s = 30 units. With only 20 units to the hazard, the blocks ahead are destroyed and a
			// rest of 10 + 16 = 26 units is added at the start of the active chain.
			if(blockDistanceToHazard <= velocitySpeed * reviveRecoverTime) {
				//We know we need to adjust our first block, because we can't keep enough real estate before it.
				BlockChain.DestroyEverythingInFrontOf(backTracker.Value);

				//Now we need to make sure we don't run out of track later.  Current is in x coordinates, assuming that's counted as distance.
				float distanceFailed = velocitySpeed * reviveRecoverTime - blockDistanceToHazard;
				characterController.lookAhead.GetActiveChain().CreateRestAtStart(distanceFailed + 16);

			}
			//Final recovery we don't go straight at the hazard, because we still need a reaction time.
			blockDistanceToHazard = velocitySpeed * reviveRecoverTime;


			// This is the distance to run backwards so the player ends up that gap short of the
			// hazard, e.g. hazard at x 100, player at x 10, gap 30: |100 - 10 - 30| = 60.
			recoverDistance = Mathf.Abs(hazardPosition.position.x - characterObj.transform.position.x - blockDistanceToHazard); 
		}
		// This is zero when no hazard was found; Update then ends recovery on its first frame,
		// before any division by this value.
		totalRecoverDistance = recoverDistance;

		//Enter revive state
		characterController.EnterState(RunnerReviveState.GetInstance());
		if(AudioManager.effectPlayer) {
			AudioManager.effectPlayer.PlayNinjaEffect( PlayerEffectType.REVIVE );
		} else {
			Debug.Log("Audio Error : No Effect Player Detected! ( RunnerCharacterController.cs )");
		}
	}


	/// <summary>
	/// Only overwrites the current settings; SetupWorld restores the normal ones, so this must run
	/// after it.
	/// </summary>
	private void SetHardMode() {
		minSpeed = hardMinSpeed;
		maxSpeed = hardMaxSpeed;
		minSpeedTime = hardMinSpeedTime;
		maxSpeedTime = hardMaxSpeedTime;
		minReactionSpeedTime = hardMinReactionSpeedTime;
		maxReactionSpeedTime = hardMaxReactionSpeedTime;
	}

	private void PlayerDied()
	{
		//Listen...this method can get called many times (ex. if you run into hazard then fall off a cliff, we want to ignore that second time), so we need to not mess things up.
		if(deathMessageRecieved) {
			return;
		}
		deathMessageRecieved = true;
		PlayerInfo.Instance.DeadCount++;

		if(AudioManager.effectPlayer) {
			AudioManager.effectPlayer.PlayNinjaEffect( PlayerEffectType.DIE );
		}

		//Disable the invalidity we cause ourselves when dying.
		characterController.InvalidateHazard();
		// -1, which SetupWorld sets, means there is no tutorial respawn point; any other value
		// respawns the player instead of ending the run.
		if(tutorialRespawnSpot >= 0) {
			//Figure out where we are and respawn there.
			BlockChain.ClearAllChains(false); //False == Don't remove all the blocks, we want to respawn in the middle of a map first
			foreach(BlockChain chain in BlockChain.chainRegistery) {
				// The flag is cleared only inside this loop, so further deaths are heard again
				// only while a chain is registered.
				deathMessageRecieved = false;
				chain.SwitchTileSet(tutorialTileset);
				chain.TutorialRecover(tutorialRespawnSpot, transform);

				//Clear magnet, also allows you to have nothing weird after magnet powerup is cleared.
				Player player = characterObj.transform.parent.gameObject.GetComponent<Player>();
				player.Coins = 0;

				//Reset player position and enter safe mode (no movement)
				characterObj.transform.position = spawnPoint.transform.position;
				//Restart animations and idle state.
				characterController.EnterState(RunnerInvalidState.GetInstance());
			}
		}
		else {
			//Ok we actually lost, so:
			deathMessageRecieved = true;
			
			characterController.ResetCombo();
			
			Player player = characterObj.transform.parent.gameObject.GetComponent<Player>();
			player.RemoveAllPowerups();

			//Check for revive possibility
			bool normalRevive = (PlayerInfo.Instance.Revive > 0 && !player.usedNormalRevive);
			bool superRevive = (PlayerInfo.Instance.SuperRevive > 0  && !player.UsedSuperRevive);

			if ( normalRevive || superRevive ) {
				SceneManager.GetComponent<SceneManager>().CheckRevive();
			}
			else {
				Camera.main.BroadcastMessage ("MidLayer");

				//Not playing anymore
				gameObject.GetComponent<DistanceMarkerManager>().SetNotPlaying();

				SceneManager.GetComponent<SceneManager>().GameOver();
			}
		}
	}

	public float GetCurrentReactionSpeedDifficulty() {
		// The result is clamped to 0..1; normal mode (45..240 s) gives 0.5 at 142.5 s. The min and
		// max times must differ.
		return Mathf.Clamp01((currentTime - minReactionSpeedTime) / (maxReactionSpeedTime - minReactionSpeedTime));
	}

	public float GetCurrentSpeedDifficulty() {
		// Normal mode (30..120 s) gives 0.5 at 75 s.
		return Mathf.Clamp01((currentTime - minSpeedTime) / (maxSpeedTime - minSpeedTime));
	}

	public float DistanceCoveredFromNow(float offset) {
		return DistanceCovered(currentTime, currentTime + offset);
	}

	/// <summary>
	/// Speed is minSpeed until minSpeedTime, rises linearly to maxSpeed at maxSpeedTime, then stays
	/// there. With defaults, 0 to 30 s gives 20 * 30 = 600 units and 30 to 120 s gives 3600. The
	/// early returns assume startTime &lt;= endTime.
	/// </summary>
	public float DistanceCovered(float startTime, float endTime) {
		//Used to fetch the amount of distance between startTime and endTime.
		float newStartTime = startTime;
		float newEndTime = endTime;

		float distance = 0;

		//First check edge cases, (before / after acceleration time)
		if(startTime < minSpeedTime) {
			newStartTime = minSpeedTime;
			if(endTime < minSpeedTime) {
				//Both are before minSpeedTime
				return (endTime - startTime) * minSpeed;
			}
			distance += (minSpeedTime - startTime) * minSpeed;
		}

		if(endTime > maxSpeedTime) {
			newEndTime = maxSpeedTime;
			if(startTime > maxSpeedTime) {
				//Both are after maxSpeedTime
				return (endTime - startTime) * maxSpeed;
			}
			distance += (endTime - maxSpeedTime) * maxSpeed;
		}

		/*
			To calculate the area under the graph, we take:

			for A < x < B
			Integral of (f(x), x = (A -> B)) = Integrate((maxSpeed - minSpeed) / (maxSpeedTime - minSpeedTime) * (x - minSpeedTime) + minSpeed)
			Integral of (f(x), x = (A -> B)) = (maxSpeed - minSpeed) / (maxSpeedTime - minSpeedTime) * IntegrateFromTo(x - minSpeedTime, x=A->B) + minSpeed * IntegrateFromTo(1, x=A->B)
			Integral of (f(x), x = (A -> B)) = (maxSpeed - minSpeed) / (maxSpeedTime - minSpeedTime) * [-minSpeedTime * B + B*B/2 - (-minSpeedTime * A + A*A/2)] + minSpeed * [B - A]

			With basic integration techniques
		*/

		distance += (maxSpeed - minSpeed) * ( (newStartTime * minSpeedTime) - (newStartTime * newStartTime / 2) ) / (maxSpeedTime - minSpeedTime);
		// Together with the line above this is F(B) - F(A) of the ramp part, with A and B already
		// clamped to the ramp; the next line adds the minSpeed rectangle.
		distance += (maxSpeed - minSpeed) * ( (-minSpeedTime * newEndTime) + (newEndTime * newEndTime / 2) ) / (maxSpeedTime - minSpeedTime);
		distance += (newEndTime * minSpeed) - (newStartTime * minSpeed);
		
		return distance;
	}

	/// <summary>
	/// This is a closed-form inverse that solves the ramp's quadratic for the end time. With
	/// defaults, 600 units from 0 s gives 30 s, and 3600 units from 30 s gives 120 s. It divides by
	/// maxSpeed - minSpeed, so the two must differ.
	/// </summary>
	public float GetTimeForDistance(float startTime, float distance) {
		//Using the inverse of the DistanceCovered()
		//Note distance between t and t+1 should always be >= minSpeed*1.  Not going to add termination condition during binary search.
		//Note you can cache some of this math, but lets just keep it real due to time contraints.

		float timeToReturn = 0;
		if(startTime > maxSpeedTime) {
			//Linear after this point.
			timeToReturn = startTime + (distance / maxSpeed);
		}
		else {
			//Might contain solid-linear speed
			if(startTime < minSpeedTime) {
				//Not optimally contained, but OK.
				float distCovered = (minSpeedTime - startTime) * minSpeed;
				if(distCovered >= distance) {
					//Entire time was below min speedTime
					timeToReturn = startTime + distance / minSpeed;
					// Setting distance to zero skips the ramp branch.
					distance = 0;
				}
				else {
					//We now will have a distance remainder, to be added later by the quadratic coefficient
					distance -= distCovered;
					// The remainder is measured from the start of the ramp.
					startTime = minSpeedTime;
				}
			}

			if(distance > 0) {
				//Otherwise we add this remainder on top of the quadratic piece.
				//Shorter to maintain a pretty calculation way.
				float a = maxSpeed;
				float b = minSpeed;
				float c = maxSpeedTime;
				float d = minSpeedTime;
				float t = startTime;
				float x = distance;

				float linearTerm = d * (a - b) / (c - d) - b;
				timeToReturn = -(-(c - d) * Mathf.Sqrt((2.0f * a - 2.0f * b) * ((a - b) * (-t * d + t * t / 2.0f) / (c - d) + t * b + x) / (c - d) + linearTerm * linearTerm) + b * (c - d) - d * (a - b)) / (a - b);
			}
		}

		return timeToReturn;
	}

	/// <summary>
	/// At 75 s in normal mode this is Lerp(20, 60, 0.5) = 40 u/s.
	/// </summary>
	public float GetSpeedAtTime(float time) { 
		return Mathf.Lerp(minSpeed, maxSpeed, Mathf.Clamp01((time - minSpeedTime) / (maxSpeedTime - minSpeedTime)));
	}

	void Update()
	{
		if(recoveryMode) {
			//Reverse velocity to recover
			recoverDistance -= Mathf.Abs(velocitySpeed) * Time.deltaTime;
			
			// This check must stay first, because the ease branches below divide by
			// totalRecoverDistance.
			if(recoverDistance <= 0) {
				//Reset invincibility
				recoveryMode = false;
				deathMessageRecieved = false;
				SceneManager.BroadcastMessage("ResumeGame");
				
				//Figure out where the ground is and have the player fall, using a raytrace.
				Ray groundRay = new Ray(spawnPoint.transform.position, Vector3.down);
				RaycastHit hitPoint;
				Vector3 reviveSpot;
				//Calc intersection and cast it to the currentY
				if( Physics.Raycast( groundRay, out hitPoint, float.PositiveInfinity, 1 )  ) {
					reviveSpot = characterObj.transform.position;
					reviveSpot.y = hitPoint.point.y;
				} else { //Otherwise put it back to the start
					reviveSpot = spawnPoint.transform.position;
				}

				//Assign new spawn coords for revivestate
				characterController.reviveWakePosition = reviveSpot + Vector3.up * 1.0f;
				characterController.reviveWakePosition.z =  0;

				//Enter revive state
				characterController.EnterState(RunnerReviveWakeState.GetInstance());
				characterObj.rigidbody.velocity = Vector3.zero;

				//Reset input, if we don't do this, we can pop off platforms by flinging ourselves sideways sometimes.
				characterController.GetInput().Reset();
				characterController.desiredHorizontalOffset = 0;

				if(recoverInvincible) {
					//Add invincibility to player, update manually.
					characterObj.transform.parent.gameObject.AddComponent<PowerupInvincible>();
				}
			}
			else if(recoverDistance >= totalRecoverDistance * (1.0f - recoverySpeedUpDistPrct)) {
				//Speed up at first for realizability.
				//Linear interpolation  (totalRecoverDistance -> totalRecoverDistance - totalRecoverDistance * percentageDistTravelled, 0 -> 1)
				float currentSpeedPercentage = (totalRecoverDistance - recoverDistance) / (totalRecoverDistance - (totalRecoverDistance * (1.0f - recoverySpeedUpDistPrct)));
				//SmoothStep (cubic function)
				currentSpeedPercentage = -2 * (currentSpeedPercentage * currentSpeedPercentage * currentSpeedPercentage) + 3 * (currentSpeedPercentage * currentSpeedPercentage);
				// Progress p runs 0..1 over the first 15% of the distance and is eased by 3p² -
				// 2p³; the floor of 5 keeps the world moving at p = 0. E.g. with a total of 60, at
				// 55.5 left p = 0.5, giving 22.5 u/s backwards.
				velocitySpeed = -Mathf.Max(45 * currentSpeedPercentage, 5);

			}
			else if(recoverDistance <= totalRecoverDistance * recoverySlowDownDistPrct) {
				//Last bit slowdown
				float currentSpeedPercentage = recoverDistance / (totalRecoverDistance * recoverySlowDownDistPrct);
				currentSpeedPercentage = -2 * (currentSpeedPercentage * currentSpeedPercentage * currentSpeedPercentage) + 3 * (currentSpeedPercentage * currentSpeedPercentage);
				// The floor of 15 lets recoverDistance actually reach 0 instead of creeping toward
				// it.
				velocitySpeed = -Mathf.Max(45 * currentSpeedPercentage, 15);

			}
			else {
				//Max velocity
				velocitySpeed = -45;
			}

			// A negative velocitySpeed makes GetVelocity point along +x, running the world
			// backwards.
			WorldBlock.worldVelocity = GetVelocity();
			// update speed related hazards
			BlockChain.TestAllBlocksForProps();
		}
		else {
			//Shouldn't if we're in recovery.
			if(timeDisabled) {
				//Stop the world
				return;
			}
			// Time, and with it speed and difficulty, advances only outside recovery and while
			// time is enabled.
			currentTime += Time.deltaTime;

			velocitySpeed = GetSpeedAtTime(currentTime);
			WorldBlock.worldVelocity = GetVelocity();
			if(characterController != null) {
				// This is a ratio to the speed at time 0, which is minSpeed while minSpeedTime >=
				// 0: at 60 u/s against 20 the animation plays 3x.
				characterController.SetRunningAnimationSpeed(velocitySpeed / GetSpeedAtTime(0));
			}
			// Distance comes from the speed curve rather than being summed per frame, so running
			// backwards in recovery never lowers it.
			currentDistance = DistanceCovered(0, currentTime);
		}
	}
	
	
	public Vector3 GetVelocity()
	{
		// Blocks move toward -x at velocitySpeed.
		return -Vector3.right * velocitySpeed;
	}
	
	
	/// <summary>
	/// Blocks rotate about the player and their bounds are recalculated before the z shift; the
	/// camera turn and the chains' recover distances follow.
	/// </summary>
	public void RotateMovement(Transform playerTransform, Transform pivotPoint, float angle)
	{
		//Rotate and pair each block about the world pivot
		GameObject[] worldBlocks = GameObject.FindGameObjectsWithTag("WorldBlock");
		for(int i=0; i < worldBlocks.Length; ++i) {
			worldBlocks[i].transform.RotateAround( playerTransform.position, Vector3.up, angle );
			//Also we can't forget to recalculate the world block bounds, otherwise you'll flip and things won't be setup w/ the camera right.
			worldBlocks[i].GetComponent<WorldBlock>().CalculateBounds();
		}
		
		//Set the player position to be at the pivot
		float diffZ = transform.position.z - pivotPoint.position.z;
		//Player and background already placed
		//Now shift other world blocks
		playerTransform.Translate( 0, 0, diffZ, Space.World );
		foreach( GameObject block in worldBlocks ) {
			block.transform.Translate ( 0, 0, diffZ, Space.World );
		}
		
		//Update horizontal offset for the game
		playerTransform.gameObject.GetComponent<RunnerCharacterController>().desiredHorizontalOffset = GetHorizontalOffset(playerTransform.position);
		//Invalidate the chain
		playerTransform.gameObject.GetComponent<HazardLookAhead>().InvalidateActiveChain();

		//Rotate the camera to look the correct way
		GameObject rootCamera = GameObject.FindGameObjectWithTag("MainCamera");
		rootCamera.BroadcastMessage( "Turn", angle );

		//Ensure we didn't change the distance of most recent block to player score.
		foreach(BlockChain chain in BlockChain.chainRegistery) {
			chain.RecalculateRecoverDistance(pivotPoint.parent.gameObject, currentTime);
		}
	}
	
	
	/// <summary>
	/// t runs from -1 (left border) to 1 (right border), and only z comes from the interpolation,
	/// e.g. t = 0 gives the midpoint.
	/// </summary>
	public Vector3 GetStrafingPosition( float t )
	{
		//Convert from [-1, 1] to [0, 1]
		t = (t + 1) / 2; 
		//Interpolate from currently minimum and maximum horizontal borders
		Vector3 position = Vector3.Lerp( leftBorders[currentBestLeft].position, rightBorders[currentBestRight].position, t );
		//Compensate for floating point error in t caused by Lerp
		position.x = leftBorders[0].position.x;
		position.y = leftBorders[0].position.y;
		return position;
	}
	
	
	/// <summary>
	/// The result is distance divided by the border on that side: with world z at 0 and the left
	/// border at z 5, a point at z 2.5 gives 2.5 / -5 = -0.5. A point exactly at world z uses the
	/// left branch and gives 0.
	/// </summary>
	public float GetHorizontalOffset( Vector3 position )
	{
		//How far does this point go horizontally?
		float distance = position.z - transform.position.z;
		float corridorWidth;
		//Which world border? (+ve Z is left turn which is -ve y rotation)
		if( distance < 0 ) {
			corridorWidth = rightBorders[currentBestRight].position.z - transform.position.z;
		}
		else {
			corridorWidth = transform.position.z - leftBorders[currentBestLeft].position.z;
		}
		//distance/width \in [-1,1] where -1 is left, 1 is right
		return distance / corridorWidth;
	}


	public Bounds GetWorldBounds() {
		return worldBounds;
	}

	public void EnableTime() {
		timeDisabled = false;
	}

	public void DisableTime () {
		timeDisabled = true;
	}
}
