/*
 * Drives a runner without a player. Each physics step it reads the current hazard from
 * HazardLookAhead and, once the object is close enough, broadcasts one AI action message or
 * narrows the strafe range. Start derives jump, roll and strafe durations from the controller,
 * gravity and the animation clips, then disables the component so it runs only once enabled
 * elsewhere. startedHazard makes each hazard trigger once, and a new hazard resets both that flag
 * and the strafe range. The RunnerInput overrides report every action as allowed and a strafe
 * value of 0.
 */
using UnityEngine;

public class AIRunnerInput : RunnerInput {

	private float maxStrafeTime;
	public float rollingDuration = 0.25f;
	private float jumpTime;
	private float rollTime;
	
	private RunnerCharacterController characterCtrl;
	private GameWorld world;
	private CoinSpawnManager coinSpawner;
	
	private float collisionRadius;
	private Hazard hazard;
	private bool startedHazard;
	
	private float strafeMin;
	private float strafeMax;
	
	private float externalStrafeMin;
	private float externalStrafeMax;
	
	private BlockChain activeChain;
	private HazardLookAhead lookAhead;
	
	void Start () {
		GameObject worldObject = GameObject.FindGameObjectWithTag("World");
		world = worldObject.GetComponent<GameWorld>();
		coinSpawner = worldObject.GetComponent<CoinSpawnManager>();
		
		characterCtrl = gameObject.GetComponent<RunnerCharacterController>();
		
		Reset();
		
		Animation charAnim = gameObject.GetComponentInChildren<Animation>();
		
		// Time up and down for a jump at jumpSpeed under gravity: jumpSpeed 10 with gravity 9.81
		// gives about 2.04 seconds.
		jumpTime = 2f * characterCtrl.jumpSpeed / Mathf.Abs(Physics.gravity.y);
		
		// Matches the roll sequence: into_roll, then a timed roll of rollingDuration, then
		// outof_roll.
		rollTime = rollingDuration + charAnim.GetClip("into_roll").length + charAnim.GetClip("outof_roll").length;
		
		float maxStrafeDistance = Mathf.Abs(world.GetStrafingPosition(-1).z - world.GetStrafingPosition(1).z);
		// Time to strafe across the whole range, from position -1 to position 1.
		maxStrafeTime = maxStrafeDistance / characterCtrl.horizontalOffsetSpeed;
		
		
		collisionRadius = -1f;
		SphereCollider[] sphereColliders = gameObject.GetComponentsInChildren<SphereCollider>();
		foreach(SphereCollider col in sphereColliders) {
			if(col.radius >= collisionRadius) {
				collisionRadius = col.radius;
			}
		}
		
		this.enabled = false;
		
		externalStrafeMin = -2f;
		externalStrafeMax = 2f;
		
		lookAhead = gameObject.GetComponent<HazardLookAhead>();
	}
	
	void OnEnable() {
		hazard = null;
		startedHazard = false;
	}
	
	void FixedUpdate() {
		Hazard newHazard = lookAhead.GetCurrentHazard();
		// This is a reference comparison, so any different hazard, including null, resets the
		// strafe range and the started flag.
		if(newHazard != hazard) {
			Reset();
			hazard = newHazard;
		}
		
		if(!startedHazard && hazard != null) {
			ProcessHazardTile();		
		}
	}
	
	
	private void ProcessHazardTile() {
		if(hazard.duckHazard) {
			// Rolls when the hazard start is within the distance covered in half the roll.
			float rollDistance = world.DistanceCoveredFromNow(rollTime * 0.5f);
			if(hazard.startHazard.position.x - gameObject.transform.position.x <= rollDistance) {
				startedHazard = true;
				gameObject.BroadcastMessage("AIRoll");
			}
		} else if(hazard.jumpHazard) {
			float modifier = 0.5f;
			// Aims at the hazard's midpoint: a start of 100 and an end of 110 give 105, triggered
			// when that point is within the distance covered in half the jump.
			float jumpDistance = (hazard.startHazard.position.x + hazard.endHazard.position.x) * 0.5f;
			
			float allowedDistance = world.DistanceCoveredFromNow(jumpTime * modifier);
			if(jumpDistance - gameObject.transform.position.x <= allowedDistance) {
				startedHazard = true;
				gameObject.BroadcastMessage("AIJump");
			}
			
			
		} else if(hazard.dodgeHazard) {
			// Leaves room to strafe across the full range, plus one and a half collider radii.
			float distance = world.DistanceCoveredFromNow(maxStrafeTime) + collisionRadius * 1.5f;
			if(hazard.startHazard.position.x - gameObject.transform.position.x <= distance) {
				startedHazard = true;
				
				// Dodging only narrows the strafe range to the hazard's borders; no message is
				// sent.
				strafeMin = hazard.rightMostBorder;
				strafeMax = hazard.leftMostBorder;
			}
		
		} else if(hazard.turnHazard) {
			
			if(gameObject.transform.position.x >= hazard.startHazard.position.x) {
				bool turnLeft = true;
				startedHazard = true;
				TurnWorldBlock turnBlock = hazard.block.GetComponent<TurnWorldBlock>();
				// When both turns exist, the runner turns left only if the first child's chain is
				// the coin spawner's chain.
				if(turnBlock.leftTurn && turnBlock.rightTurn) {
					turnLeft = (turnBlock.children[0].chain == coinSpawner.GetSpawnerChain());
				} else if(turnBlock.leftTurn) {
					turnLeft = true;
				} else if (turnBlock.rightTurn) {
					turnLeft = false;
				}
				
				if(turnLeft) {
					gameObject.BroadcastMessage("AITurnLeft");
				} else {
					gameObject.BroadcastMessage("AITurnRight");
				}
			}
		} else if(hazard.clickHazard) {
			ClickHazard ch = hazard.gameObject.GetComponent<ClickHazard>();
			// The runner must be strictly past the click node's x.
			if(gameObject.transform.position.x > ch.startClickNode.transform.position.x) {
				startedHazard = true;
				gameObject.BroadcastMessage("AITap");
			}
		}
	}
	
	public float GetJumpTime() {
		return jumpTime;
	}
	
	public float GetRollTime() {
		return rollTime;
	}
	
	public float GetMaxStrafeTime() {
		return maxStrafeTime;
	}
	
	public override void Reset() {
		strafeMin = -1f;
		strafeMax = 1f;
		startedHazard = false;
	}
	
	public override bool Jump(bool silentCheck) {
		return true;
	}
	
	public override bool Roll(bool silentCheck) {
		return true;
	}
	
	public override bool TurnRight(bool silentCheck) {
		return true;
	}
	
	public override bool TurnLeft(bool silentCheck) {
		return true;
	}
	
	public override float GetStrafeValue() {
		return 0f;
	}
	
	public override bool Tap(bool silentCheck) {
		return true;
	}
	
	public float GetMinStrafe() {
		// Returns the higher of the two minimums: strafeMin -1 and external -2 give -1.
		return (strafeMin <= externalStrafeMin) ? externalStrafeMin : strafeMin;
	}
	
	public float GetMaxStrafe() {
		// Returns the lower of the two maximums.
		return (strafeMax >= externalStrafeMax) ? externalStrafeMax : strafeMax;
	}
	
	public void SetExternalStrafeLimits(float min, float max) {
		externalStrafeMin = min;
		externalStrafeMax = max;
	}
}
