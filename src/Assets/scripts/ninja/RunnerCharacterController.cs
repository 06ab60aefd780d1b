/*
 * Drives one runner character. Each physics step lets the state machine act, applies a queued turn
 * once the turn point is passed, then slides the body toward a desired lateral offset and faces it
 * along its path. Input comes from a touch component or an AI component, both added in Start;
 * GetInput returns the AI one while it is enabled, and the Player entry points then do nothing.
 * Jump, roll, turn and tap calls also pass a hit to the hazard the look-ahead reports. Combo
 * results move a clamped counter whose ratio picks the coin tier and the parent's combo display.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////
// <summary>
//  Character Controller for Player Running
// </summary>
/////////////////////////////////////////////////////////////////////////
public class RunnerCharacterController : MonoBehaviour
{
	public GameObject 	worldObject;
	public GameWorld	world;
	
	public float previousYVel;

	public float jumpSpeed = 15.0f;

	/// <summary>
	/// Combo counter, kept between 0 and maxCombo by ComboUpdate; divided by maxCombo it gives the
	/// ratio that picks the coin tier.
	/// </summary>
	public int combo;
	[HideInInspector] public Player player;
	public float rollDuration;
	/// <summary>
	/// When set, SetCoinPrefab treats the ratio as 1 and picks the top coin tier; the property's
	/// setter reapplies the tier at once, while Start resets the field directly without doing so.
	/// </summary>
	private bool overrideCombo;
	public bool OverrideCombo {
		get { return overrideCombo; }
		set { overrideCombo = value; SetCoinPrefab(); }
	}
	public CoinSpawnManager coinSpawnManager;

	GameObject upperBodyObject; //Head/Upper-body collider
	public GameObject	PickupCollision;
	
	public int 			maxCombo = 10;
	
	public float			horizontalOffset		= 0;
	/// <summary>
	/// Lateral offset units per second that FixedUpdate may move toward desiredHorizontalOffset;
	/// ignoreStrafeOffsetSpeed replaces it while strafe input is ignored.
	/// </summary>
	public float			horizontalOffsetSpeed	= 4.0f;
	/// <summary>
	/// Target lateral offset, where -1 and 1 are the track edges that FixedUpdate clamps to; set
	/// from strafe input each step unless ignoreStrafing is on, in which case states such as the
	/// grapple state set it.
	/// </summary>
	public float			desiredHorizontalOffset	= 0;
	
	public float			ignoreStrafeOffsetSpeed	= 20.0f;
	
	float			currentHorizontalOffset		= 0.0f;
	
	/// <summary>
	/// Turn section the runner is in, set from outside; while it is null, CheckTurn clears queued
	/// turns and the Player turn calls do nothing.
	/// </summary>
	public TurnWorldBlock	turnBlock				= null;
	bool					leftTurnQueued			= false;
	bool					rightTurnQueued			= false;
	
	/// <summary>
	/// Lets the runner leave the -1..1 lateral range for one physics step without dying;
	/// FixedUpdate clears it again after its bounds check, so anything that needs it must set it
	/// each step before that check.
	/// </summary>
	public bool				disableOutOfBoundsKill = false;
	
	public RunnerInput		runnerInput;
	public StateMachine<RunnerCharacterController>		stateMachine;
	
	/// <summary>
	/// Set by a tap while clickHazardTarget is non-null; the grapple state reads it to decide
	/// whether to chain to the next hazard.
	/// </summary>
	public bool				clickHazardSuccess = false;
	public GameObject		clickHazardTarget = null;
	
	public bool				ignoreStrafing = false;

	public GameObject		runParticlePrefab;
	public GameObject		landParticlePrefab;
	public Material			slowTimeMaterial;

	public GameObject		trailPrefab;
	public GameObject		trail;
	
	public GameObject		magnetPrefab;
	public GameObject		magnet;

	public GameObject		reviveParticlePrefab;

	public Material 		invincibleMaterial;
	private Material 		baseMaterial;
	
	ParticleSystem 			runParticle;

	public AIRunnerInput 	aiInput;

	public HazardLookAhead	lookAhead;
	
	/// <summary>
	/// Hazard refreshed from the look-ahead each Update; the action calls forward their hit type to
	/// it.
	/// </summary>
	Hazard					nextHazard = null;
	
	/// <summary>
	/// Countdown in seconds owned by the revive wake state, which leaves when it reaches zero.
	/// </summary>
	public float			reviveWakeUpTime;
	public Vector3			reviveWakePosition;
	
	public string			character;
	
	AnimationState			runAnimState = null;
	AnimationState			wallRunLeftAnimState = null;
	AnimationState			wallRunRightAnimState = null;

	public GameObject mesh1;
	public GameObject mesh2;
	public GameObject mesh3;

	public GameObject shadowPrefab;
	private GameObject playerShadow;
    /////////////////////////////////////////////////////////////////////////
    //
    // Start 
    //	
    /////////////////////////////////////////////////////////////////////////
	private void Start()
	{
		// Stops the default animation so nothing plays until a state starts one.
		GetComponentInChildren<Animation>().Stop();
		worldObject = GameObject.FindGameObjectWithTag("World");
		
		if(worldObject != null)
		{
			world = worldObject.GetComponent<GameWorld>();
			coinSpawnManager = worldObject.GetComponent<CoinSpawnManager>();
		}
		
		// Builds a head sphere collider 1.5 units up if none exists; SetUpperBodyCollisionEnabled
		// toggles it and expects it to exist.
		if(upperBodyObject == null)
		{
			upperBodyObject = new GameObject("UpperBody");
			SphereCollider collider = upperBodyObject.AddComponent("SphereCollider") as SphereCollider;
			
			upperBodyObject.tag = "Player";
			upperBodyObject.layer = 8;
			
			collider.radius = 0.375f;
			collider.transform.parent = this.transform;
			collider.transform.localPosition = new Vector3(0,1.5f,0);
		}

		// Builds a box collider tagged for pickups, 1.5 units tall and centred at 0.75 so it spans
		// from the feet up, unless one was assigned.
		if(PickupCollision == null)
		{
			PickupCollision = new GameObject("PickupCollision");
			BoxCollider c = PickupCollision.AddComponent("BoxCollider") as BoxCollider;
			
			PickupCollision.tag = "PickupCollision";
			PickupCollision.layer = 10;

			c.size = new Vector3(0.5f,1.5f, 0.5f);
			c.transform.parent = transform;
			c.transform.localPosition = new  Vector3(0,0.75f,0);
		}
		
		turnBlock = null;
		leftTurnQueued = false;
		rightTurnQueued = false;
		
		// Both input sources are added; GetInput chooses between them by whether the AI component
		// is enabled.
		runnerInput = gameObject.AddComponent("TouchRunnerInput") as TouchRunnerInput;
		aiInput = gameObject.AddComponent("AIRunnerInput") as AIRunnerInput;
		lookAhead = gameObject.AddComponent("HazardLookAhead") as HazardLookAhead;
		
		stateMachine = new StateMachine<RunnerCharacterController>();
		stateMachine.owner = this;
		
		stateMachine.EnterState(RunnerInvalidState.GetInstance());
		ignoreStrafing = false;
		
		// Run particles are spawned as a child and left off until StartRunParticles enables
		// emission.
		GameObject go = Object.Instantiate(runParticlePrefab,gameObject.transform.position,gameObject.transform.rotation) as GameObject;
		go.transform.parent = gameObject.transform;
		runParticle = go.GetComponentInChildren<ParticleSystem>();
		
		runParticle.enableEmission = false;
		
		previousYVel = 0;
		
		currentHorizontalOffset = 0;
		
		combo = 0;
		overrideCombo = false;

		// Keeps the first renderer's material so SetBaseMaterial can restore it after slow-time or
		// invincible tinting.
		baseMaterial = gameObject.GetComponentInChildren<Renderer>().material;

		// Walks up from the parent to the topmost transform, where the Player component lives; the
		// runner must have a parent or this throws.
		var rootTransform = this.transform.parent;
		while(rootTransform.parent != null)
		{
			rootTransform = rootTransform.parent;
		}
		player = rootTransform.gameObject.GetComponent<Player>();

		// The shadow is spawned unparented, so OnDestroy removes it explicitly.
		playerShadow = (GameObject)Object.Instantiate(shadowPrefab);
		playerShadow.GetComponent<PlayerShadow>().player = this.gameObject;
	}
    /////////////////////////////////////////////////////////////////////////
    //
    // FixedUpdate 
    //	
    /////////////////////////////////////////////////////////////////////////
	private void FixedUpdate()
	{
		// The state runs first so that states setting disableOutOfBoundsKill, such as the grapple
		// state, do it before the bounds check below.
		stateMachine.FixedProcess();
		
		if(turnBlock != null)
		{
			Transform tp = turnBlock.turnPoint;

			Transform gameworldTrans = world.transform;

			float rotAngle = 0.0f;
			// A queued turn is applied only once the turn point lies at a lower x than the world
			// object; a queued left turn wins over a right one, and each is honoured only if the
			// block allows that direction.
			if(tp.position.x < gameworldTrans.position.x)
			{
				if(leftTurnQueued && turnBlock.leftTurn)
				{
					rotAngle = 90.0f;
					turnBlock.TurnedLeft();
				}
				else if(rightTurnQueued && turnBlock.rightTurn)
				{
					rotAngle = -90.0f;
					turnBlock.TurnedRight();
				}
			
				if(rotAngle != 0.0f)
				{
					// Rotates the movement about the block's pivot by 90 degrees either way, then
					// clears the block and both queues so the turn happens only once; the kill is
					// suppressed for this step since the offset may read out of range during the
					// turn.
					world.RotateMovement(rigidbody.transform,turnBlock.pivotPoint,rotAngle);
					
					turnBlock = null;
					rightTurnQueued = false;
					leftTurnQueued = false;
					
					disableOutOfBoundsKill = true;
				}
			}
		}
	
		// Strafe input sets the target offset unless a state has taken control; with AI on, the
		// value is clamped to the AI's allowed band.
		float hoffset = runnerInput.GetStrafeValue();
		if (!ignoreStrafing) {
			if (!aiInput.enabled) {
				desiredHorizontalOffset = hoffset;
			} else {
				desiredHorizontalOffset = Mathf.Clamp(hoffset, aiInput.GetMinStrafe(), aiInput.GetMaxStrafe());
			}
		}
			
		currentHorizontalOffset = world.GetHorizontalOffset(rigidbody.position);
		// Only touch play dies from leaving the track: an offset beyond ±1 counts a fall, notifies
		// the world and skips the rest of the step.
		if (!aiInput.enabled) {
			if (currentHorizontalOffset < -1.0f || currentHorizontalOffset > 1.0f) {
				if (!disableOutOfBoundsKill) {
					PlayerInfo.Instance.DeadByFalling += 1;
					GameObject.FindGameObjectWithTag("World").BroadcastMessage("PlayerDied");
					return;
				}
			}
		} 

		disableOutOfBoundsKill = false;

		// Moves at most maxChange per step. Example: speed 4 and a 0.02 s step give 0.08; from 0
		// toward 0.3 the offset goes 0.08, 0.16, 0.24, then snaps to 0.3.
		float diff = desiredHorizontalOffset - currentHorizontalOffset;

		float maxChange;
		if (ignoreStrafing) {
			maxChange = ignoreStrafeOffsetSpeed * Time.fixedDeltaTime;
		} else {
			maxChange = horizontalOffsetSpeed * Time.fixedDeltaTime;
		}

		// Move the player towards the desired lane
		if (Mathf.Abs(diff) <= maxChange)
		{
			currentHorizontalOffset = desiredHorizontalOffset;
		}
		else
		{
			currentHorizontalOffset += Mathf.Sign(diff) * maxChange;
		}

		// Clamp it back down just to be safe
		currentHorizontalOffset = Mathf.Clamp(currentHorizontalOffset,-1,1);

		Vector3 desiredPos = world.GetStrafingPosition(currentHorizontalOffset);
		Vector3 pos = rigidbody.position;
		// Shifts the reference point back by one step of world x velocity, so the facing vector
		// includes forward travel as well as the sideways move.
		pos.x -= world.GetVelocity().x * Time.fixedDeltaTime;

		Quaternion rot = new Quaternion();
		// Rearranges the move vector (x, y, z) into (-z, 0, -x), a flat direction for the look
		// rotation.
		Vector3 dirVec = desiredPos-pos;
		dirVec.y = -dirVec.x;
		dirVec.x = -dirVec.z;
		dirVec.z = dirVec.y;
		dirVec.y = 0;
		rot.SetLookRotation(dirVec);

		// Vertical position is kept so jumps and gravity still come from the rigidbody.
		desiredPos.y = rigidbody.position.y; 
		rigidbody.MovePosition(desiredPos);
		rigidbody.MoveRotation(rot);

		// Horizontal velocity is zeroed each step because lateral placement is done by
		// MovePosition; only y velocity is kept.
		Vector3 vel =  rigidbody.velocity;
		vel.x = vel.z = 0.0f;

		rigidbody.velocity = vel;
		disableOutOfBoundsKill = false;
	}
    /////////////////////////////////////////////////////////////////////////
    //
    // Update 
    //	
    /////////////////////////////////////////////////////////////////////////
	private void Update()
	{
		Hazard h = lookAhead.GetCurrentHazard();
		if(nextHazard != h)
		{
			nextHazard = h;
		}

		stateMachine.Process();
	}
    /////////////////////////////////////////////////////////////////////////
    //
    // CheckTurn
    //	- check to see if we're using the turn
    /////////////////////////////////////////////////////////////////////////
	public void CheckTurn()
	{
		// Right is checked before left, so if both report true only the right turn is queued;
		// queues are cleared whenever no turn block is active.
		if(turnBlock != null)
		{
			RunnerInput runnerInput = GetInput();
			
			if(runnerInput.TurnRight(false) == true)
			{
				rightTurnQueued = true;
			}
			else if(runnerInput.TurnLeft(false) == true)
			{
				leftTurnQueued = true;
			}
		}
		else
		{
			rightTurnQueued = false;
			leftTurnQueued = false;
		}
	}

	public bool CheckForFall()
	{
		// Falling means a downward speed above 3 units per second.
		return rigidbody.velocity.y < -3.0f;
	}
	
    /////////////////////////////////////////////////////////////////////////
    //
    // Died
    //
    /////////////////////////////////////////////////////////////////////////
	void Died()
	{
		// Death drops the state machine to the invalid state and recentres the target lane.
		stateMachine.EnterState(RunnerInvalidState.GetInstance());
		desiredHorizontalOffset = 0;
	}
    /////////////////////////////////////////////////////////////////////////
    //
    // Getters & Settors
    //	
    /////////////////////////////////////////////////////////////////////////
	public StateMachine<RunnerCharacterController> GetStateMachine()
	{
		return stateMachine;
	}
	
	
	public RunnerInput GetInput()
	{
		if(aiInput.enabled)
			return aiInput;
		
		return runnerInput;
	}
	
	public void SetUpperBodyCollisionEnabled(bool b)
	{
		upperBodyObject.collider.enabled = b;
	}
    /////////////////////////////////////////////////////////////////////////
    //
    // EnterState
    //
    /////////////////////////////////////////////////////////////////////////
	public void EnterState(State<RunnerCharacterController> newState)
	{
		stateMachine.EnterState(newState);
	}
	
    /////////////////////////////////////////////////////////////////////////
    //
    // AimYJumpVelocity
    //	- aim starting y velocity to reach a specific point
    /////////////////////////////////////////////////////////////////////////
	public float AimYJumpVelocity(Vector3 target)
	{
		// dx is the time in seconds until the target is reached horizontally at world speed;
		// solving dy = v t + g t²/2 for v gives the start speed. Example: dy = 2, t = 0.5, g =
		// -9.81 gives (2 + 1.226) / 0.5 ≈ 6.45.
		float dx = (transform.position.x - target.x)/world.GetVelocity().x;

		return (((target.y - transform.position.y) - 0.5f * Physics.gravity.y * (dx*dx)) / dx);
	}
	
	// run particles

	public void StartRunParticles()
	{
		if (runParticle == null) return;
		runParticle.enableEmission = true;
	}
	
	public void StopRunParticles()
	{
		if (runParticle == null) return;
		runParticle.enableEmission = false;
	}

	public void StartLandParticles()
	{
		var particle_inst = ObjectPoolManager.CreateObject(landParticlePrefab);
		particle_inst.transform.position = this.gameObject.transform.position;
		particle_inst.transform.rotation = this.gameObject.transform.rotation;
		
		particle_inst.transform.parent = transform;
	}

	public void StartTrail () {
		// An existing trail is destroyed before a new one is attached.
		if (trail) StopTrail ();
		trail = Object.Instantiate (trailPrefab, transform.position, transform.rotation) as GameObject;
		trail.transform.parent = transform;
	}

	public void StopTrail () {
		if (trail) Object.Destroy (trail);
	}

	public void StartMagnet () {
		// Only one magnet exists at a time; a second call does nothing.
		if (magnet != null) return;
		magnet = Object.Instantiate (magnetPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
		magnet.transform.parent = transform;
		magnet.transform.localPosition = new Vector3 (1f, 0.5f, 0f);
	}

	public void StopMagnet () {
		Object.Destroy (magnet);
	}

	public void AdjustMagnetOpacity (float newOpacity) {
		if (magnet == null) return;

		// Writes the opacity into the _Fade property of every material on every renderer under the
		// magnet; reading materials gives per-renderer instances, so shared assets are not
		// changed.
		Renderer[] meshes = magnet.GetComponentsInChildren<Renderer> ();
		foreach (Renderer mesh in meshes) {
			Material[] materials = mesh.materials;
			foreach (Material mat in materials) {
				mat.SetFloat ("_Fade", newOpacity);
			}
		}
	}

	private void SetMaterial(Material mat)
	{	
		// Only skinned mesh renderers are switched; other renderers keep their material.
		foreach(SkinnedMeshRenderer r in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			r.material = mat;
		}
	}
	
	public void SetSlowTimeMaterial () {
		SetMaterial (slowTimeMaterial);
	}

	public void SetInvincibleMaterial() 
	{
		SetMaterial(invincibleMaterial);
	}

	public void SetBaseMaterial() 
	{
		SetMaterial(baseMaterial);
	}

    /////////////////////////////////////////////////////////////////////////
    //
    // Hazards & AI stuff
    //
    /////////////////////////////////////////////////////////////////////////
	public void InvalidateHazard()
	{
		// Drops the cached hazard, the queued turns and the look-ahead's chain and current hazard,
		// so the next Update fetches a fresh one.
		nextHazard = null;
		leftTurnQueued = false;
		rightTurnQueued = false;
		lookAhead.InvalidateActiveChain();
		lookAhead.InvalidateCurrentHazard();
	}

	public void SetRunningAnimationSpeed(float speed) {
		// The three clip states are looked up on the first call and cached; all share the same
		// speed.
		if (runAnimState == null) {
			runAnimState = GetComponentInChildren<Animation> () ["run"];
			wallRunLeftAnimState = GetComponentInChildren<Animation> () ["wall_run_left"];
			wallRunRightAnimState = GetComponentInChildren<Animation> () ["wall_run_right"];
		}
		runAnimState.speed = speed;
		wallRunLeftAnimState.speed = speed;
		wallRunRightAnimState.speed = speed;
	}
	
    /////////////////////////////////////////////////////////////////////////
    // Jump
	//	- this will call the state machine which will eventually set up a jump
    /////////////////////////////////////////////////////////////////////////
	public void PlayerJump()
	{
		// Touch actions are ignored while the AI drives; the AI variants do the same work
		// unconditionally.
		if(aiInput.enabled)
			return;

		stateMachine.Jump();
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_JUMP);
		}
	}
	public void AIJump()
	{
		stateMachine.Jump();
		if(nextHazard != null)
			nextHazard.RecieveInput(HazardInputType.HIT_JUMP);
	}
   /////////////////////////////////////////////////////////////////////////
   // Roll
   //	- this will call the state machine which will eventually set up a	roll
   /////////////////////////////////////////////////////////////////////////
	public void PlayerRoll()
	{
		if(aiInput.enabled)
			return;
		
		stateMachine.Roll();
		if(nextHazard != null)
			nextHazard.RecieveInput(HazardInputType.HIT_DUCK);
	}
	public void AIRoll()
	{
		stateMachine.Roll();
		if(nextHazard != null)
			nextHazard.RecieveInput(HazardInputType.HIT_DUCK);
	}
    /////////////////////////////////////////////////////////////////////////
    // TurnLeft
    //	- this will call the state machine which will eventually set up a
    //	turn from 90 degrees forward to 180 degrees forward
    /////////////////////////////////////////////////////////////////////////
	public void PlayerTurnLeft()
	{
		// Turns are queued only inside a turn block and FixedUpdate applies them at the turn
		// point; the AI variant skips the block check.
		if(turnBlock == null || aiInput.enabled)
			return;
		
		leftTurnQueued = true;
		
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_TURN_LEFT);
		}
	}
	public void AITurnLeft()
	{
		leftTurnQueued = true;
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_TURN_LEFT);
		}
	}
    /////////////////////////////////////////////////////////////////////////
    // TurnRight
    //	- this will call the state machine which will eventually set up a
    //	turn from 90 degrees forward to 0 degrees 'forward'
    /////////////////////////////////////////////////////////////////////////
	public void PlayerTurnRight()
	{
		if(turnBlock == null || aiInput.enabled)
			return;
		
		rightTurnQueued = true;
		
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_TURN_RIGHT);
		}
	}
	
	public void AITurnRight()
	{
		rightTurnQueued = true;
		
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_TURN_RIGHT);
		}
	}
	
	public void PlayerTap()
	{
		if(aiInput.enabled)
			return;
		
		// A tap counts as success for the current click target; a grapple target also plays its
		// sound when an effect player exists.
		if(clickHazardTarget != null)
		{
			clickHazardSuccess = true;

			if (clickHazardTarget.name == "GrappleHook" && AudioManager.effectPlayer)
				AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.GRAPPLE);
		}
		
		if(nextHazard != null)
		{
			nextHazard.RecieveInput(HazardInputType.HIT_CLICK);
		}
	}
	
	public void AITap()
	{
		// Unlike PlayerTap, the AI forwards the click to the hazard only while a click target
		// exists.
		if(clickHazardTarget != null)
		{
			clickHazardSuccess = true;
			
			if(nextHazard != null)
			{
				nextHazard.RecieveInput(HazardInputType.HIT_CLICK);
			}
		}
	}
	
    /////////////////////////////////////////////////////////////////////////
    // Hit
    //	- case switch to the combo system
    /////////////////////////////////////////////////////////////////////////
	public void ResetCombo()
	{
		combo = 0;
		// Silent, so no pickup sound plays when the coin tier drops.
		SetCoinPrefab(true);

		transform.parent.SendMessage("SetComboPercent",GetComboRatio());
	}
	
	public void ComboUpdate( ComboType type  )
	{
		// Example with maxCombo 10: OK subtracts 2, GREAT adds 1, FAIL subtracts 5, TUTORIAL_FILL
		// adds 3 by integer division; GOOD only counts. The tutorial cases are relabelled GREAT or
		// OK so the combo text shows a normal result.
		switch(type)
		{
			case ComboType.OK:
			player.comboDecrease++;
			player.okCount++;
			combo -= 2;
			break;
			case ComboType.GOOD:
                player.goodCount++;
			break;
			case ComboType.GREAT:
			{
				combo += 1;
				player.comboIncrease++;
				player.greatCount++;
				break;
			}
			case ComboType.TUTORIAL_FILL:
			{
				combo += maxCombo / 3;
				type = ComboType.GREAT;
				break;
			}
			case ComboType.FAIL:
			player.comboDecrease++;
			combo -= maxCombo/2;
			break;
			case ComboType.TUTORIAL_EMPTY:
			{
				combo = 0;
				type = ComboType.OK;
				break;
			}
		}
		// Clamped to 0..maxCombo, so from combo 3 a FAIL ends at 0, not -2.
		if(combo < 0)
			combo = 0;
		if(combo>maxCombo)
			combo=maxCombo;

		SetCoinPrefab();

		// Requires an object tagged SceneManager carrying a SceneManager component.
		GameObject managerObject = GameObject.FindWithTag("SceneManager");
	
		SceneManager manager = managerObject.GetComponent<SceneManager>();
		manager.ShowComboText(type);

		transform.parent.SendMessage("SetComboPercent",GetComboRatio());
	}

	public void SetCoinPrefab (bool silent = false) {
		float comboRatio;
		// Picks a coin tier from the ratio: 1 or more gives tier 2, 0.5 or more tier 1, otherwise
		// tier 0. Sounds play only when the tier changes and silent is false; with maxCombo 10,
		// reaching combo 5 switches to tier 1.
		if (OverrideCombo) comboRatio = 1;
		else comboRatio = GetComboRatio();
		
		if (comboRatio >= 1f) {
			if (coinSpawnManager.CurrentCoin != 2) {
				if (!silent) AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.COMBOINCREASE);
				coinSpawnManager.CurrentCoin = 2;
			}
		} else if (comboRatio >= 0.5f) {
			if (coinSpawnManager.CurrentCoin != 1) {
				if (!silent) {
					AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.COMBOINCREASE);
					AudioManager.effectPlayer.ResetComboIncrease(1.5f);
				}
				coinSpawnManager.CurrentCoin = 1;
			}
		} else {
			if (coinSpawnManager.CurrentCoin != 0) {
				if (!silent) AudioManager.effectPlayer.ResetComboIncrease(0.1f);
				coinSpawnManager.CurrentCoin = 0;
			}
		}
	}
	
	public float GetComboRatio()
	{
		// Combo over maxCombo, clamped to 0..1.
		return Mathf.Clamp01((float)combo/(float)maxCombo);
	}

	public void RunInShadow()
	{
		// Tints each assigned mesh black; RunOutOfShadow restores white, and unassigned meshes are
		// skipped.
		if (mesh1 != null)
		{
			mesh1.renderer.material.color = Color.black;
		}
		if (mesh2 != null)
		{
			mesh2.renderer.material.color = Color.black;
		}
		if (mesh3 != null)
		{
			mesh3.renderer.material.color = Color.black;
		}
	}

	public void RunOutOfShadow()
	{
		if (mesh1 != null)
		{
			mesh1.renderer.material.color = Color.white;
		}
		if (mesh2 != null)
		{
			mesh2.renderer.material.color = Color.white;
		}
		if (mesh3 != null)
		{
			mesh3.renderer.material.color = Color.white;
		}
	}

	void OnDestroy()
	{
		if(null != playerShadow)
			Destroy(playerShadow);
	}
};
