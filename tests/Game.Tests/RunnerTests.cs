using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J5, J6, J8, J10: the runner's state machine, the pool, a hazard's combo indicator and the power-up spawn rule.
public class RunnerTests
{
	// A still piece of run: the World, one block of ground spawned by a chain through the pool
	// (a jump hazard starts 5 units ahead of the runner), and the runner standing on it.
	class Run
	{
		public RunnerCharacterController runner;
		public Player player;
		public Animation anim;
		public Hazard hazard;
	}

	static GameObject Child(GameObject parent, string name, float x, float y, float z, params System.Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject IndicatorPrefab()
	{
		GameObject go = new GameObject("ComboIndicator", typeof(ComboIndicator));
		ComboIndicator indicator = go.GetComponent<ComboIndicator>();
		indicator.filled = Child(go, "Filled", 0, 0, 0, typeof(UIFilledSprite));
		indicator.border = Child(go, "Border", 0, 0, 0, typeof(UISprite));
		indicator.back = Child(go, "Back", 0, 0, 0, typeof(UISprite));
		indicator.scaleWithSpeed = false;
		EngineHost.MakePrefab(go);
		return go;
	}

	static Run BuildRun()
	{
		EngineHost.Reset();
		BlockChain.chainRegistery.Clear();
		WorldBlock.worldVelocity = Vector3.zero;
		EngineHost.BeginLoad();

		GameObject block = new GameObject("HazardBlock", typeof(WorldBlock));
		block.GetComponent<WorldBlock>().hazardRecovery = HazardRecoverType.HRT_JUMP;
		Child(block, "Ground", 0, -0.5f, 0, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 1, 10);
		Child(block, "mh_node", 20, 0, 0);
		GameObject hazardObj = Child(block, "Hazard", 5, 0, 0, typeof(Hazard));
		Hazard hazard = hazardObj.GetComponent<Hazard>();
		hazard.jumpHazard = true;
		hazard.startHazard = Child(hazardObj, "Start", 0, 0, 0).transform;
		hazard.endHazard = Child(hazardObj, "End", 3, 0, 0).transform;
		EngineHost.MakePrefab(block);
		GameObject runParticle = new GameObject("RunParticle", typeof(ParticleSystem));
		EngineHost.MakePrefab(runParticle);
		GameObject landParticle = new GameObject("LandParticle", typeof(ParticleSystem));
		EngineHost.MakePrefab(landParticle);
		GameObject shadow = new GameObject("Shadow", typeof(PlayerShadow));
		EngineHost.MakePrefab(shadow);

		GameObject sceneManager = new GameObject("SceneManager", typeof(SceneManager));
		sceneManager.tag = "SceneManager";
		sceneManager.GetComponent<SceneManager>().enabled = false;	// only its combo text is used here
		GameObject worldObj = new GameObject("World", typeof(GameWorld), typeof(CoinSpawnManager));
		worldObj.tag = "World";
		GameWorld world = worldObj.GetComponent<GameWorld>();
		world.comboIndicator = IndicatorPrefab();
		world.leftBorders = new List<Transform> { Child(worldObj, "Left", 0, 0, 5).transform };
		world.rightBorders = new List<Transform> { Child(worldObj, "Right", 0, 0, -5).transform };
		worldObj.GetComponent<CoinSpawnManager>().enabled = false;

		GameObject playerObj = new GameObject("Player", typeof(Player));
		GameObject runnerObj = Child(playerObj, "Runner", 0, 0, 0, typeof(Rigidbody), typeof(RunnerCharacterController));
		Animation anim = Child(runnerObj, "Model", 0, 0, 0, typeof(Animation), typeof(SkinnedMeshRenderer)).GetComponent<Animation>();
		foreach (string clip in new[] { "run", "jump", "fall", "land", "into_roll", "outof_roll", "wall_run_left", "wall_run_right" })
			anim.AddClip(new AnimationClip(clip, 0.3f, clip == "run"), clip);
		RunnerCharacterController runner = runnerObj.GetComponent<RunnerCharacterController>();
		runner.runParticlePrefab = runParticle;
		runner.landParticlePrefab = landParticle;
		runner.shadowPrefab = shadow;
		world.characterObj = runnerObj;
		EngineHost.EndLoad();

		world.DisableTime();
		BlockChain chain = new GameObject("BlockChain").AddComponent<BlockChain>();
		chain.enabled = false;	// keeps its one block: no spawning or dropping here
		chain.ForceStart();
		chain.world = world;
		chain.coinSpawner = worldObj.GetComponent<CoinSpawnManager>();
		chain.disableDistanceMarkers = true;
		BlockChain.chainRegistery.Add(chain);
		chain.SpawnBlock(block, worldObj.transform);

		EngineHost.Run(0.5f);
		return new Run
		{
			runner = runner,
			player = playerObj.GetComponent<Player>(),
			anim = anim,
			hazard = chain.GetFirstLink().Value.GetComponentInChildren<Hazard>(),
		};
	}

	[Fact]
	public void JumpGoesThroughJumpingJumpFallingAndLandingBackToRunning()
	{
		Run run = BuildRun();
		List<string> states = new List<string>();
		string[] clips = { "run", "jump", "fall", "land" };	// each state plays its own

		for (int frame = 0; frame < 400; frame++)
		{
			if (frame == 10) run.runner.gameObject.BroadcastMessage("PlayerJump");	// what the swipe sends
			string playing = clips.FirstOrDefault(c => run.anim.IsPlaying(c));
			if (playing != null && (states.Count == 0 || states.Last() != playing)) states.Add(playing);
			EngineHost.Frame();
		}

		Assert.Equal(new[] { "run", "jump", "fall", "land", "run" }, states);
		Assert.Equal(1, run.player.numJumps);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PooledObjectComesBackWithPoolStartSentAgain()
	{
		EngineHost.Reset();
		EngineHost.BeginLoad();
		GameObject prefab = IndicatorPrefab();
		EngineHost.EndLoad();

		GameObject first = ObjectPoolManager.CreateObject(prefab);
		ComboIndicator indicator = first.GetComponent<ComboIndicator>();
		indicator.clearedHazard = true;
		indicator.hazard = new GameObject("Hazard").AddComponent<Hazard>();
		ObjectPoolManager.ObjectDestroyed(first);
		Assert.False(first.active);
		Assert.True(indicator.hazard == null);	// PoolDestroy

		GameObject again = ObjectPoolManager.CreateObject(prefab);
		Assert.Same(first, again);
		Assert.True(again.active && indicator.filled.active);
		Assert.False(indicator.clearedHazard);	// PoolStart again
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HazardInputReachesItsIndicatorAndGradesTheCombo()
	{
		Run run = BuildRun();
		ComboIndicator indicator = run.hazard.GetComponentInChildren<ComboIndicator>();
		Assert.Equal(HazardInputType.HIT_JUMP, indicator.inputType);

		run.runner.gameObject.BroadcastMessage("PlayerJump");	// 5 units before the hazard: great
		EngineHost.Frame();
		run.runner.gameObject.BroadcastMessage("PlayerJump");	// graded once only

		Assert.True(indicator.clearedHazard);
		Assert.Equal(1, run.player.greatCount);
		Assert.Equal(1, run.runner.combo);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NoPowerUpBlockWhileAPowerUpIsActive()
	{
		EngineHost.Reset();
		EngineHost.BeginLoad();
		GameObject hazardBlock = new GameObject("HazardBlock", typeof(WorldBlock));
		EngineHost.MakePrefab(hazardBlock);
		GameObject powerupBlock = new GameObject("PowerupBlock", typeof(WorldBlock));
		EngineHost.MakePrefab(powerupBlock);
		GameObject tileSetPrefab = new GameObject("TileSet", typeof(TileSet));
		TileSet tileSet = tileSetPrefab.GetComponent<TileSet>();
		tileSet.hazardBlockPrefabs = new List<GameObject> { hazardBlock };
		tileSet.turnBlockPrefabs = new List<GameObject>();
		tileSet.neighborTransitionPrefabs = new List<GameObject>();
		tileSet.restBlockPrefabGroups = new List<TileSet.RestBlockPrefabGroup>();
		tileSet.powerupBlockPrefab = powerupBlock;
		tileSet.initialTimeToHazard = 0;
		tileSet.minHazardsUntilTilesetSwitch = tileSet.maxHazardsUntilTilesetSwitch = 1000;
		EngineHost.MakePrefab(tileSetPrefab);
		GameObject worldObj = new GameObject("World", typeof(GameWorld), typeof(PowerUpSpawnManager));
		worldObj.tag = "World";
		GameObject playerObj = new GameObject("Player");
		EngineHost.EndLoad();

		worldObj.BroadcastMessage("SetHardMode");
		PowerUpSpawnManager pupSpawner = worldObj.GetComponent<PowerUpSpawnManager>();
		pupSpawner.Reset();
		BlockChain chain = new GameObject("BlockChain").AddComponent<BlockChain>();
		chain.enabled = false;
		chain.ForceStart();
		chain.world = worldObj.GetComponent<GameWorld>();
		chain.pupSpawner = pupSpawner;
		chain.SwitchTileSet(tileSetPrefab);

		Powerup powerup = playerObj.AddComponent<Powerup>();	// as a pick-up adds one
		powerup.duration = 100;
		EngineHost.Frame();
		List<Object> whileActive = Enumerable.Range(0, 30).Select(i => chain.GetCurrentTileSet().ChooseBlockTemplate(chain)).ToList();
		Object.Destroy(powerup);
		EngineHost.Frame();
		List<Object> afterwards = Enumerable.Range(0, 30).Select(i => chain.GetCurrentTileSet().ChooseBlockTemplate(chain)).ToList();

		Assert.DoesNotContain(powerupBlock, whileActive);
		Assert.Contains(powerupBlock, afterwards);
		Assert.Empty(EngineHost.Errors);
	}
}
