/*
 * Builds a runner game's play scene in code. Run sets physics and builds the camera rig and the
 * World object, then hands the World, the player, the characters and the screens to the
 * SceneManager it is given. Track makes every block prefab through Block, which lays the ground,
 * the pit death boxes, the coin paths and the end mount point; Box, Gate, Death and HazardAt place
 * colliders in block space. Tiles packs the shared hazard, turn and rest lists into tile sets, and
 * the tutorial reuses the same rest list. The remaining builders make the pick-ups, the characters
 * and the HUD, pause, countdown, revive, end and unlock screens.
 */
using System.Collections.Generic;
using UnityEngine;

// What a run needs: the main camera, the World with its tile sets and track blocks, the pick-ups, the
// player and the five characters, and the screens of a run (HUD, pause, countdown, revive, end, unlocks).
// The track runs along +x; the World is at the origin, where the runner stays while the blocks come at it;
// the runner keeps within z = ±3 (the border points) on ground 7 wide.
public static partial class Scene
{
    /// <summary>
    /// Half the ground's width along z. Every ground, death box, gate and trigger spans -Half to
    /// +Half, so changing it widens them all together. The border points at ±3 sit 0.5 inside it,
    /// and TurnBlock puts its corner Half before the block's end.
    /// </summary>
    const float Half = 3.5f;

    static void Run(SceneManager manager)
    {
        // The project's physics settings: a jump lasts 0.75 s; the pick-up box of the runner touches nothing.
        Physics.gravity = new Vector3(0, -40, 0);
        // The loop covers all 32 layers Unity has, layer 10 itself included.
        for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(10, layer);

        GameObject rig = new GameObject("CameraRig");
        // Turning the rig 90° about y points its local +z along world +x, the track's direction.
        // The camera's local offset below therefore puts it 5.3 behind the origin and 3.4 above.
        rig.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject cam = Tagged("MainCamera", "MainCamera");
        cam.transform.parent = rig.transform;
        cam.transform.localPosition = new Vector3(0, 3.4f, -5.3f);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMovement>();
        cam.AddComponent<MotionBlur>().enabled = false;

        // GameWorld and the coin, power-up and distance-marker managers share this one object, and
        // all of them are configured before the SceneManager receives it.
        GameObject world = Tagged("World", "World");
        GameWorld gameWorld = world.AddComponent<GameWorld>();
        CoinSpawnManager coins = world.AddComponent<CoinSpawnManager>();
        world.AddComponent<PowerUpSpawnManager>().hazardsBetweenPowerUps = 4;
        DistanceMarkerManager markers = world.AddComponent<DistanceMarkerManager>();
        // Left is +z: facing +x in Unity's y-up frame, +z lies to the left, the same side
        // TurnBlock uses for left turns.
        gameWorld.leftBorderPoint = Child(world, "LeftBorder", new Vector3(0, 0, 3));
        gameWorld.rightBorderPoint = Child(world, "RightBorder", new Vector3(0, 0, -3));
        gameWorld.spawnPoint = Child(world, "SpawnPoint", new Vector3(0, 0.1f, 0));
        // A centre at x 60 with size 160 × 40 × 300 spans x -20 to 140, y -20 to 20 and z -150 to
        // 150, reaching 20 behind the origin and 140 ahead along the track.
        gameWorld.boundsCenter = new Vector3(60, 0, 0);
        gameWorld.boundsSize = new Vector3(160, 40, 300);
        gameWorld.comboIndicator = Indicator();
        markers.playerMarkerPrefab = Marker("YouMarker");
        markers.friendMarkerPrefab = Marker("FriendMarker");
        coins.normalInitialSpawnDelay = 3;
        // Coin values rise with the index: bronze 1, silver 2, gold 3.
        coins.coinPrefabs = new List<GameObject> { Coin("CoinBronze", 1), Coin("CoinSilver", 2), Coin("CoinGold", 3) };
        // Track fills the block and tile-set fields of the GameWorld component, which is why it
        // takes the component rather than the object.
        Track(gameWorld);
        GameObject fog = new GameObject("GroundFog");
        fog.AddComponent<Renderer>();
        fog.AddComponent<GroundFog>();

        manager.GameWorld = world;
        manager.PlayerPrefab = Prefab("Player");
        manager.PlayerPrefab.AddComponent<Player>();
        // Characters returns the prefabs in the order of the names, so the indices below must
        // follow this list.
        GameObject[] characters = Characters("BaseNinja2Character", "BasePandaCharacter", "BaseRaidenCharacter", "BaseRedneckCharacter", "BaseTurtleCharacter");
        manager.CharacterNinja = characters[0];
        manager.CharacterPanda = characters[1];
        manager.CharacterRaiden = characters[2];
        manager.CharacterRedneck = characters[3];
        manager.CharacterTurtle = characters[4];

        manager.HUDPrefab = HUDScreen();
        manager.PausePrefab = PauseScreen();
        manager.CountDownPrefab = CountdownScreen();
        manager.ReviveScreenPrefab = ReviveScreenPrefab();
        manager.EndScreenPrefab = EndScreenPrefab();
        manager.UnlockPuzzlePrefab = PuzzleUnlockScreen();
        manager.UnlockObjectivePrefab = ObjectiveUnlockScreen();
    }

    // The blocks and tile sets: rests, hazards (jump, roll, dodge both ways as a slalom, pit, grapple), turns,
    // the power-up block, transitions between the two tile sets, and the tutorial.
    static void Track(GameWorld world)
    {
        // The start block gets the usual ground from 0 to 30 from Block plus a second ground from
        // -10 to 0, so there is floor under and behind the origin.
        world.startBlockPrefab = Block<WorldBlock>("StartBlock", 30, HazardRecoverType.HRT_NONE).gameObject;
        Ground(world.startBlockPrefab, -10, 0);
        List<TileSet.RestBlockPrefabGroup> rests = new List<TileSet.RestBlockPrefabGroup>();
        // There is one rest group per length 10, 20 and 30, each with a single block named Rest10,
        // Rest20 or Rest30. The indices 1 and 2 used below rely on this order.
        foreach (int length in new[] { 10, 20, 30 })
            rests.Add(new TileSet.RestBlockPrefabGroup { length = length, prefabs = new List<GameObject> { Block<WorldBlock>("Rest" + length, length, 0).gameObject } });
        GameObject overlook = Block<WorldBlock>("Overlook", 20, 0).gameObject;
        // On the 20-long block the two camera gates span x 1 to 4 and x 16 to 19. The view is set
        // high near the entry and back to mid before the block ends.
        Gate(overlook, "CameraTop", 1).AddComponent<CameraTrans>().height = CameraTrans.WorldHeight.WH_HIGH;
        Gate(overlook, "CameraMid", 16).AddComponent<CameraTrans>().height = CameraTrans.WorldHeight.WH_MID;
        // The 20-long group now holds two prefabs, the plain rest and the overlook.
        rests[1].prefabs.Add(overlook);
        GameObject props = Child(rests[2].prefabs[0], "Props");   // one of them stays on each such block
        // The three props stand at x 10, 15 and 20 on the +z edge (z 3).
        props.AddComponent<DestroyRandomChildObjects>().objects = new List<GameObject> {
            Child(props, "Lantern", new Vector3(10, 0, 3)), Child(props, "Cart", new Vector3(15, 0, 3)), Child(props, "Barrel", new Vector3(20, 0, 3)) };

        // The hazard order is jump, roll, pit, grapple, then the two dodge blocks appended below.
        // This one list instance is later given to both tile sets.
        List<GameObject> hazards = new List<GameObject> { JumpBlock("JumpBarrier", 30), RollBlock("RollBar", 30), PitBlock(), GrappleBlock() };
        WorldBlock dodgeLeft = DodgeBlock("DodgeLeft", 1), dodgeRight = DodgeBlock("DodgeRight", -1);
        // Each dodge block names the other as its slalom partner, so the pair refer to each other
        // both ways.
        dodgeLeft.otherSlalomPrefab = dodgeRight.gameObject;
        dodgeRight.otherSlalomPrefab = dodgeLeft.gameObject;
        hazards.Add(dodgeLeft.gameObject);
        hazards.Add(dodgeRight.gameObject);
        // The turn blocks are left only, right only, and a fork that has both.
        List<GameObject> turns = new List<GameObject> { TurnBlock("TurnLeft", true, false), TurnBlock("TurnRight", false, true), TurnBlock("TurnBoth", true, true) };

        // A 10-long block whose prop set holds the seven pick-ups built below; both tile sets
        // share it.
        WorldBlock powerUps = Block<WorldBlock>("PowerUpBlock", 10, HazardRecoverType.HRT_NONE);
        powerUps.propSet = Prefab("PowerUps");
        powerUps.propSet.AddComponent<PropSet>().props = new List<GameObject> {
            Pickup<PickUpEffectBoost>("Boost"), Pickup<PickUpEffectMagnet>("Magnet"), Pickup<PickUpEffectInvincible>("Invincible"),
            Pickup<PickUpEffectSlowTime>("SlowTime"), Pickup<PickUpEffectComboBoost>("ComboBoost"), Pickup<PickUpEffectSupriseBox>("SurpriseBox") };
        // Index 5 is the surprise box only because it is sixth in the list above. Reordering the
        // props would attach the renderer and texts to another pick-up.
        GameObject box = powerUps.propSet.GetComponent<PropSet>().props[5];
        box.AddComponent<Renderer>();
        CustomPickupScript boxTexts = box.AddComponent<CustomPickupScript>();
        boxTexts.english = new Material { name = "MysteryBoxEnglish" };
        boxTexts.chinese = new Material { name = "MysteryBoxChinese" };
        // The huge coin is built after the box lookup and then appended, so it becomes index 6 and
        // leaves the lookup above unaffected.
        GameObject hugeCoin = Pickup<PickUpEffectHugeCoin>("HugeCoin");
        // The huge coin has six score values, from 25 up to 200.
        hugeCoin.GetComponent<PickUpEffectHugeCoin>().scores = new[] { 25, 50, 75, 100, 150, 200 };
        powerUps.propSet.GetComponent<PropSet>().props.Add(hugeCoin);

        // Both tile sets receive the same list objects and the same power-up block. A block added
        // to hazards, turns or rests therefore lands in the village, the temple and, for rests,
        // the tutorial alike.
        TileSet village = Tiles("Village", hazards, turns, rests, powerUps.gameObject);
        TileSet temple = Tiles("Temple", hazards, turns, rests, powerUps.gameObject);
        // These additions must come after Tiles, which creates the empty neighbor lists. Each
        // 20-long transition block points at the other set, closing the loop from village to
        // temple and back.
        village.neighborTransitionPrefabs.Add(Transition("ToTemple", temple.gameObject));
        temple.neighborTransitionPrefabs.Add(Transition("ToVillage", village.gameObject));
        // Runs start on the village set.
        world.initialTileset = village.gameObject;

        // The tutorial: a hint and a respawn spot before each hazard (which fills the combo; a death comes back to
        // the hazard's block 1.5 s before the hazard), coins, then the way out.
        TutorialTileSet tutorial = Prefab("Tutorial").AddComponent<TutorialTileSet>();
        tutorial.restBlockPrefabGroups = rests;
        // The tutorial barrier blocks are 45 long, so the barrier sits at x 30 to 32 (45 - 15). In
        // the 30-long versions it sits at 15 to 17.
        tutorial.pregeneratedBlockListPrefabs = new List<GameObject> {
            Hint("TutorialJumpHint", "TutorialJump"), JumpBlock("TutorialJumpBarrier", 45),
            Hint("TutorialRollHint", "TutorialRoll"), RollBlock("TutorialRollBar", 45) };
        // Only the barrier blocks carry Hazard components, since Hint adds none, so this flags
        // exactly the two tutorial barriers. It runs before the coin block is appended.
        foreach (GameObject block in tutorial.pregeneratedBlockListPrefabs) foreach (Hazard hazard in block.GetComponentsInChildren<Hazard>()) hazard.tutorialFillHazard = true;
        // The 30-long coin block forces coins onto one path. Start and end lane both 1 select
        // path11, the straight line down the middle at z 0.
        ForceCoinSpawn coinBlock = Block<WorldBlock>("TutorialCoins", 30, 0).gameObject.AddComponent<ForceCoinSpawn>();
        coinBlock.startPath = coinBlock.endPath = 1;
        tutorial.pregeneratedBlockListPrefabs.Add(coinBlock.gameObject);
        // The exit is a 20-long transition into the village, and both of its gates cover the same
        // stretch, x 5 to 8.
        GameObject end = Transition("TutorialEnd", village.gameObject);
        Gate(end, "EndTutorial", 5).AddComponent<EndTutorialTrigger>();
        Gate(end, "ResetCombo", 5).AddComponent<ResetComboTrigger>();
        tutorial.neighborTransitionPrefabs = new List<GameObject> { end };
        world.tutorialTileset = tutorial.gameObject;
    }

    /// <summary>
    /// The lists passed in are stored by reference and stay shared with the caller and with other
    /// sets. The pregenerated, neighbor-transition and transition-count lists are created fresh, so
    /// each set can get its own transitions afterwards.
    /// </summary>
    static TileSet Tiles(string name, List<GameObject> hazards, List<GameObject> turns, List<TileSet.RestBlockPrefabGroup> rests, GameObject powerUps)
    {
        TileSet tiles = Prefab(name).AddComponent<TileSet>();
        tiles.hazardBlockPrefabs = hazards;
        tiles.turnBlockPrefabs = turns;
        tiles.restBlockPrefabGroups = rests;
        tiles.powerupBlockPrefab = powerUps;
        tiles.pregeneratedBlockListPrefabs = new List<GameObject>();
        tiles.neighborTransitionPrefabs = new List<GameObject>();
        tiles.transitionCounts = new List<int>();
        tiles.minHazardsUntilTurn = 2;
        tiles.maxHazardsUntilTurn = 4;
        tiles.chanceTurn = 0.5f;
        tiles.minSlalomLength = 2;
        tiles.maxSlalomLength = 3;
        tiles.minHazardsUntilTilesetSwitch = 6;
        tiles.maxHazardsUntilTilesetSwitch = 8;
        return tiles;
    }

    // A track block (tag WorldBlock) from 0 to length along x: its ground (with a pit between gapFrom and gapTo),
    // its coin paths, and for a straight block the mount point at its end.
    static T Block<T>(string name, float length, HazardRecoverType recovery, float gapFrom = 0, float gapTo = 0) where T : WorldBlock
    {
        GameObject go = Prefab(name);
        go.tag = "WorldBlock";
        T block = go.AddComponent<T>();
        block.length = length;
        block.hazardRecovery = recovery;
        block.coinSpawnerYOffset = 1;
        // Each block has one coin spawner covering its whole length.
        block.coinSpawners = new List<GameObject> { CoinPaths(go, length) };
        // With the default gap of 0 to 0 the test gapTo <= gapFrom holds, and one ground covers 0
        // to length. The Pit call (length 30, gap 13 to 18) gets grounds from 0 to 13 and 18 to
        // 30, plus a pit-death box from x 13 to 40 and y -8 to -2.
        if (gapTo <= gapFrom) Ground(go, 0, length);
        else
        {
            Ground(go, 0, gapFrom);
            Ground(go, gapTo, length);
            Death(go, new Vector3(gapFrom, -8, -Half), new Vector3(length + 10, -2, Half), DeathTrigger.DeathType.DT_PIT).absoluteDeath = true;   // under the pit and the ground after it
        }
        // The type test is exact, so TurnWorldBlock and any other subclass get no mh_node at the
        // end; TurnBlock adds its own left and right nodes instead.
        if (typeof(T) == typeof(WorldBlock)) Child(go, "mh_node", new Vector3(length, 0, 0));
        return block;
    }

    static void Ground(GameObject block, float from, float to)
    {
        // The ground is a slab 1 thick with its top at y 0. Ground(go, 0, 30) gives a collider
        // centred at (15, -0.5, 0) with size 30 × 1 × 7.
        Box(block, "Ground", new Vector3(from, -1, -Half), new Vector3(to, 0, Half), false);
    }

    // A box collider between two corners, given in the parent's space.
    static GameObject Box(GameObject parent, string name, Vector3 from, Vector3 to, bool trigger)
    {
        // The object sits at the midpoint of the corners and the size takes absolute differences,
        // so the corners may come in either order. DodgeBlock relies on this, with z running from
        // +3.5 down to -0.3.
        GameObject go = Child(parent, name, (from + to) * 0.5f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y), Mathf.Abs(to.z - from.z));
        box.isTrigger = trigger;
        return go;
    }

    // A trigger across the track, 3 wide: at top speed a block moves 2 between two physics steps.
    static GameObject Gate(GameObject block, string name, float x)
    {
        // The gate covers x to x + 3, height 0 to 3, and the full ground width.
        return Box(block, name, new Vector3(x, 0, -Half), new Vector3(x + 3, 3, Half), true);
    }

    static DeathTrigger Death(GameObject block, Vector3 from, Vector3 to, DeathTrigger.DeathType type)
    {
        DeathTrigger death = Box(block, "Death", from, to, true).AddComponent<DeathTrigger>();
        death.type = type;
        return death;
    }

    // A hazard at x on the block, from there to x + width.
    static Hazard HazardAt(GameObject block, float x, float width)
    {
        GameObject go = Child(block, "Hazard", new Vector3(x, 0, 0));
        Hazard hazard = go.AddComponent<Hazard>();
        hazard.startHazard = go.transform;
        // End is a child of the hazard object, so its world x is x + width: a jump barrier at 15
        // with width 2 ends at 17.
        hazard.endHazard = Child(go, "End", new Vector3(width, 0, 0)).transform;
        return hazard;
    }

    // Nine coin paths path{start}{end} from lane to lane (0 left, 1 middle, 2 right), a coin each 5 units.
    static GameObject CoinPaths(GameObject block, float length)
    {
        GameObject go = Child(block, "CoinSpawner");
        CoinSpawner spawner = go.AddComponent<CoinSpawner>();
        // Blocks get one coin per 5 units, with at least two: lengths 10, 20, 30 and 45 give 2, 4,
        // 6 and 9. The minimum keeps numCoins - 1 above zero for the division in the lerp below.
        spawner.numCoins = System.Math.Max(2, (int)(length / 5));
        for (int s = 0; s < 3; s++)
            for (int e = 0; e < 3; e++)
            {
                CHSpline path = Child(go, "path" + s + e).AddComponent<CHSpline>();
                path.hermiteNodes = new List<CubicHermiteNode>();
                for (int i = 0; i < spawner.numCoins; i++)
                    path.hermiteNodes.Add(new CubicHermiteNode { localPosition = new Vector3(length * (i + 0.5f) / spawner.numCoins, 0,
                        Mathf.Lerp(2 - 2 * s, 2 - 2 * e, (float)i / (spawner.numCoins - 1))) });
                Set(spawner, "path" + s + e, path.gameObject);
            }
        return go;
    }

    // A low barrier 15 before the block's end: jump over it.
    static GameObject JumpBlock(string name, float length)
    {
        WorldBlock block = Block<WorldBlock>(name, length, HazardRecoverType.HRT_JUMP);
        // The barrier hazard and its death box both span x length - 15 to length - 13, which is 15
        // to 17 on a 30-long block. The death box is only 1 high.
        HazardAt(block.gameObject, length - 15, 2).jumpHazard = true;
        Death(block.gameObject, new Vector3(length - 15, 0, -Half), new Vector3(length - 13, 1, Half), DeathTrigger.DeathType.DT_DUMMIES).jumpOverTrigger = true;
        return block.gameObject;
    }

    // A bar at the height of the upper body 15 before the block's end: roll under it.
    static GameObject RollBlock(string name, float length)
    {
        WorldBlock block = Block<WorldBlock>(name, length, HazardRecoverType.HRT_DUCK);
        HazardAt(block.gameObject, length - 15, 2).duckHazard = true;
        // The death box runs from y 1.1 to 3, so a runner kept below 1.1 passes under it. Its x
        // range matches the hazard's 2 units.
        Death(block.gameObject, new Vector3(length - 15, 1.1f, -Half), new Vector3(length - 13, 3, Half), DeathTrigger.DeathType.DT_DUMMIES);
        return block.gameObject;
    }

    static GameObject PitBlock()
    {
        // The block is 30 long with a gap from 13 to 18. The hazard starts at the gap's edge, and
        // its width of 5 covers the gap exactly.
        WorldBlock block = Block<WorldBlock>("Pit", 30, HazardRecoverType.HRT_JUMP, 13, 18);
        HazardAt(block.gameObject, 13, 5).jumpHazard = true;
        return block.gameObject;
    }

    // A wall on one side (1: right half, the runner goes left; -1: left half): tilt past it.
    static WorldBlock DodgeBlock(string name, int side)
    {
        WorldBlock block = Block<WorldBlock>(name, 30, HazardRecoverType.HRT_DODGE);
        Hazard hazard = HazardAt(block.gameObject, 15, 3);
        hazard.dodgeHazard = true;
        hazard.rightMostBorder = side > 0 ? -1 : 0.5f;
        hazard.leftMostBorder = side > 0 ? -0.5f : 1;
        // The wall spans x 15 to 18, like the hazard, and side scales z. Side 1 gives z -3.5 to
        // 0.3, the right half reaching 0.3 past the middle; side -1 gives z 3.5 to -0.3.
        Death(block.gameObject, new Vector3(15, 0, -Half * side), new Vector3(18, 3, 0.3f * side), DeathTrigger.DeathType.DT_DODGE);
        return block;
    }

    // A pit with two grapple points over it: entering the trigger hooks on to the first (a line, no gravity),
    // a tap before it swings on to the second and over to the ground, no tap drops into the pit.
    static GameObject GrappleBlock()
    {
        // The gap runs from 6 to 19, leaving ground from 0 to 6 and from 19 to 30, with the pit
        // death box below from x 6 on. The second hook is built first because the first needs its
        // object as nextClickHazard.
        WorldBlock block = Block<WorldBlock>("Grapple", 30, HazardRecoverType.HRT_CLICK, 6, 19);
        ClickHazard second = Grapple(block.gameObject, "GrappleHook2", 18, null);
        ClickHazard first = Grapple(block.gameObject, "GrappleHook", 10, second.gameObject);
        first.ignoreGravity = true;
        Hazard hazard = first.gameObject.AddComponent<Hazard>();
        hazard.clickHazard = true;
        hazard.startHazard = first.transform;
        hazard.endHazard = second.transform;
        // The trigger spans x 3 to 6, ending where the gap begins. The hazard itself runs from the
        // first hook at 10 to the second at 18.
        Gate(block.gameObject, "GrappleTrigger", 3).AddComponent<ClickHazardTrigger>().firstClickHazard = first.gameObject;
        return block.gameObject;
    }

    static ClickHazard Grapple(GameObject block, string name, float x, GameObject next)
    {
        GameObject go = Child(block, name, new Vector3(x, 0, 0));
        ClickHazard hook = go.AddComponent<ClickHazard>();
        // The attach and click points are the same child, 3 above the hook. The start-click point
        // lies 4 before it: x 6 for the first hook and 14 for the second.
        hook.attachNode = Child(go, "Attach", new Vector3(0, 3, 0));
        hook.clickNode = hook.attachNode;
        hook.startClickNode = Child(go, "StartClick", new Vector3(-4, 0, 0));
        hook.animationName = "grapple";
        hook.nextClickHazard = next;
        return hook;
    }

    // A corner: ground to the corner's far side, a wall beyond it, and a way on to the left (+z), the right, or both.
    static GameObject TurnBlock(string name, bool left, bool right)
    {
        // TurnWorldBlock is a subclass, so Block adds no straight mh_node. The corner is Half
        // before the end, at x 26.5, the middle of the last 7 units of ground.
        TurnWorldBlock block = Block<TurnWorldBlock>(name, 30, HazardRecoverType.HRT_TURN);
        GameObject go = block.gameObject;
        block.leftTurn = left;
        block.rightTurn = right;
        Vector3 corner = new Vector3(30 - Half, 0, 0);
        Child(go, "mh_turnPoint", corner);
        Child(go, "mh_pivotPoint", corner);
        // The left node sits at the +z edge turned -90° about y, which points its forward along
        // +z. The right node sits at the -z edge turned +90°, with its forward along -z.
        if (left) Child(go, "mh_node_left", corner + new Vector3(0, 0, Half)).transform.rotation = Quaternion.Euler(0, -90, 0);
        if (right) Child(go, "mh_node_right", corner - new Vector3(0, 0, Half)).transform.rotation = Quaternion.Euler(0, 90, 0);
        // The turn trigger covers x 12 to 30 up to height 2. The turn hazard runs from 20 to the
        // corner at 26.5, and the death box at x 30 to 31 is the wall past the corner.
        Box(go, "TurnTrigger", new Vector3(12, 0, -Half), new Vector3(30, 2, Half), true).AddComponent<TurnBlockTrigger>();
        HazardAt(go, 20, corner.x - 20).turnHazard = true;
        Death(go, new Vector3(30, 0, -Half), new Vector3(31, 3, Half), DeathTrigger.DeathType.DT_DUMMIES);
        return go;
    }

    static GameObject Transition(string name, GameObject tileSet)
    {
        // Transition blocks are 20 long and carry the tile set to switch to.
        GameObject go = Block<WorldBlock>(name, 20, HazardRecoverType.HRT_NONE).gameObject;
        go.AddComponent<SwitchTileSet>().newTileSetPrefab = tileSet;
        return go;
    }

    // A tutorial rest block: its trigger shows a hint for a few seconds and marks the spot a death respawns at.
    static GameObject Hint(string name, string key)
    {
        // Hint blocks are 10 long, and the hint image and the respawn spot share the gate span x 2
        // to 5. The hint uses lifeTime 3 and fadeTime 0.5, against 5 and 1 for the start-only HUD
        // buttons.
        GameObject go = Block<WorldBlock>(name, 10, 0).gameObject;
        GameObject hint = Prefab(key);
        Localized(hint, key, key);
        HUDBtnStartOnly shown = hint.AddComponent<HUDBtnStartOnly>();
        shown.lifeTime = 3;
        shown.fadeTime = 0.5f;
        Gate(go, "ShowImage", 2).AddComponent<ShowImageTrigger>().tutorialGUIPrefab = hint;
        Gate(go, "RespawnSpot", 2).AddComponent<RespawnSpotTrigger>();
        return go;
    }

    static GameObject Pickup<T>(string name) where T : Pickup
    {
        GameObject go = Prefab(name);
        T pickup = go.AddComponent<T>();
        // Every pick-up, coins included, uses the same sphere-cast radius of 0.5 and tolerance of
        // 3.
        pickup.sphereCastRadius = 0.5f;
        pickup.sphereCastTolerance = 3;
        return go;
    }

    static GameObject Coin(string name, int score)
    {
        GameObject go = Pickup<PickUpEffectCoin>(name);
        // Coins are the only pick-ups tagged Coin and given DestroyOffScreen.
        go.tag = "Coin";
        go.AddComponent<DestroyOffScreen>();
        go.GetComponent<PickUpEffectCoin>().score = score;
        return go;
    }

    static GameObject Indicator()
    {
        GameObject go = Prefab("ComboIndicator");
        ComboIndicator indicator = go.AddComponent<ComboIndicator>();
        indicator.filled = Child(go, "Filled");
        indicator.filled.AddComponent<UIFilledSprite>();
        indicator.border = Sprite(go, "Border", "gui_combo_border").gameObject;
        indicator.back = Sprite(go, "Back", "gui_combo_back").gameObject;
        return go;
    }

    static GameObject Marker(string name)
    {
        GameObject go = Prefab(name);
        Label(go, "Marker", "");
        return go;
    }

    // The characters: a rigidbody with a solid collider at the feet (tag Player, layer Player) and the controller,
    // the keys of DevPCRunnerInput, and the model with the clips the states play and their footstep sounds.
    static GameObject[] Characters(params string[] names)
    {
        // The effect, shadow, trail and magnet prefabs are each made once, and the same objects go
        // to all characters, as does the clip array.
        GameObject runParticle = Prefab("RunParticle");
        runParticle.AddComponent<ParticleSystem>();
        GameObject landParticle = Particle("LandParticle");
        GameObject reviveParticle = Particle("ReviveParticle");
        GameObject shadow = Prefab("Shadow");
        shadow.AddComponent<PlayerShadow>();
        GameObject trail = Prefab("Trail");
        trail.AddComponent<MeshFilter>();
        trail.AddComponent<Renderer>();
        MyGeomTrail geometry = trail.AddComponent<MyGeomTrail>();
        geometry.numberSegments = 10;
        geometry.segmentLength = 0.5f;
        geometry.width = 0.3f;
        // The trail has 10 segments of 0.5, 5 units in all, and follows an anchor 1 above its
        // origin. The anchor's rigidbody is kinematic, so physics does not move it.
        geometry.objectTrailing = Child(trail, "Anchor", new Vector3(0, 1, 0));
        geometry.objectTrailing.AddComponent<Rigidbody>().isKinematic = true;
        GameObject magnet = Prefab("Magnet");
        magnet.AddComponent<Renderer>();
        AnimationClip[] clips = {
            Clip("run", 0.6f, true), Clip("wall_run_left", 0.6f, true), Clip("wall_run_right", 0.6f, true),
            Clip("jump", 0.3f, false), Clip("fall", 0.5f, true), Clip("land", 0.2f, false),
            Clip("into_roll", 0.15f, false), Clip("roll", 0.5f, true), Clip("outof_roll", 0.15f, false), Clip("grapple", 0.4f, false) };
        GameObject[] characters = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = characters[i] = Prefab(names[i]);
            go.tag = "Player";
            // The body and its model both go on layer 8.
            go.layer = 8;
            go.AddComponent<Rigidbody>();
            BoxCollider feet = go.AddComponent<BoxCollider>();
            // The feet box is 0.5 × 0.2 × 0.5 and centred at y 0.1, so its bottom is at the
            // character's origin.
            feet.size = new Vector3(0.5f, 0.2f, 0.5f);
            feet.center = new Vector3(0, 0.1f, 0);
            RunnerCharacterController runner = go.AddComponent<RunnerCharacterController>();
            // The character field holds the prefab's own name.
            runner.character = names[i];
            runner.runParticlePrefab = runParticle;
            runner.landParticlePrefab = landParticle;
            runner.reviveParticlePrefab = reviveParticle;
            runner.shadowPrefab = shadow;
            runner.trailPrefab = trail;
            runner.magnetPrefab = magnet;
            runner.slowTimeMaterial = new Material { name = "SlowTime" };
            runner.invincibleMaterial = new Material { name = "Invincible" };
            go.AddComponent<DevPCRunnerInput>();
            GameObject model = Child(go, "Model");
            model.layer = 8;
            // Every model gets the same ten clips.
            Animated(model, clips);
            model.AddComponent<SkinnedMeshRenderer>();
            model.AddComponent<Audio_PlayEffectWithAnimation>();
        }
        return characters;
    }

    // A particle effect that goes (back to its pool) when it has played.
    static GameObject Particle(string name)
    {
        GameObject go = Prefab(name);
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        particles.loop = false;
        // The chained assignment sets both the emit duration and the start lifetime to 0.3.
        particles.emitDuration = particles.startLifetime = 0.3f;
        go.AddComponent<ShortLivedParticle>();
        return go;
    }

    static GameObject Btn<T>(GameObject parent, string name, string key) where T : Component
    {
        GameObject go = Button<T>(parent, name, null);
        Localized(go, key, key);
        return go;
    }

    static GameObject HUDScreen()
    {
        GameObject go = Prefab("HUD");
        HUD hud = go.AddComponent<HUD>();
        Animated(go, Clip("HUDHide", 0.5f, false, 0.5f, "Destroy"), Clip("HUDComboTextShow", 1, false));
        GameObject buttons = Child(go, "Buttons");
        hud.PauseButton = Button<HUDBtnPause>(buttons, "HUDBtnPause", null);
        hud.PauseButtonBack = Child(hud.PauseButton, "Back");
        hud.PauseButtonBack.AddComponent<UISlicedSprite>();
        hud.PauseButtonText = Localized(hud.PauseButton, "HUDPause", "HUDPause");
        hud.BoostButton = StartOnly<HUDBtnBoost>(buttons, "HUDBtnBoost", "HUDBoost");
        hud.SuperBoostButton = StartOnly<HUDBtnSuperBoost>(buttons, "HUDBtnSuperBoost", "HUDSuperBoost");
        hud.HardModeButton = StartOnly<HUDBtnHardMode>(buttons, "HUDBtnHardMode", "HUDHardMode");
        // Only the pause button is listed here; the start-only buttons are not.
        hud.CollisionItems = new[] { hud.PauseButton };
        hud.Coins = Label(go, "Coins", "0").gameObject;
        hud.CoinImage = Sprite(go, "CoinImage", "gui_coin").gameObject;
        hud.Score = Label(go, "Score", "0").gameObject;
        hud.ScoreBar = Child(go, "ScoreBar");
        hud.CoinBar = Child(go, "CoinBar");
        hud.ComboBarBack = Sprite(go, "ComboBarBack", "gui_combo_bar").gameObject;
        hud.ComboBarFill = Child(go, "ComboBarFill");
        // The combo bar starts empty.
        hud.ComboBarFill.AddComponent<UIFilledSprite>().fillAmount = 0;
        hud.BoostComboBarBack = Sprite(go, "BoostComboBarBack", "gui_combo_bar_gold").gameObject;
        hud.ComboText = Label(go, "ComboText", "").gameObject;
        hud.Clock = Child(go, "Clock");
        hud.TimerSprite = Child(hud.Clock, "Timer");
        hud.TimerSprite.AddComponent<UIFilledSprite>();
        hud.TimerHand = Sprite(hud.Clock, "TimerHand", "gui_clock_hand").gameObject;
        hud.HardModeIcon = Sprite(go, "HardModeIcon", "gui_hard_mode").gameObject;
        return go;
    }

    // A start-only HUD button: the sprite and the label on the button itself, shown for a few seconds.
    static GameObject StartOnly<T>(GameObject parent, string name, string key) where T : HUDBtnStartOnly
    {
        GameObject go = Button<T>(parent, name, null);
        go.AddComponent<UISlicedSprite>();
        go.AddComponent<UILabel>().text = key;
        go.AddComponent<UILocalize>().key = key;
        // The T component is read back after Button returns, so it must already be on the object.
        // LifeTime 5 and fadeTime 1 apply to all three start-only buttons.
        T button = go.GetComponent<T>();
        button.lifeTime = 5;
        button.fadeTime = 1;
        return go;
    }

    static GameObject PauseScreen()
    {
        GameObject go = Prefab("Pause");
        Pause pause = go.AddComponent<Pause>();
        pause.Score = Label(go, "PauseScore", "").gameObject;
        pause.Distance = Label(go, "PauseDistance", "").gameObject;
        pause.Coins = Label(go, "PauseCoins", "").gameObject;
        GameObject buttons = Child(go, "Buttons");
        // The four pause buttons are listed in the order resume, new game, main menu, objectives.
        pause.CollisionItems = new[] {
            Btn<PauseBtnResume>(buttons, "PauseBtnResume", "PauseResume"), Btn<PauseBtnNewGame>(buttons, "PauseBtnNewGame", "PauseNewGame"),
            Btn<PauseBtnMainMenu>(buttons, "PauseBtnMainMenu", "PauseMainMenu"), Btn<PauseBtnObjectives>(buttons, "PauseBtnObjectives", "PauseObjectives") };
        return go;
    }

    static GameObject CountdownScreen()
    {
        GameObject go = Prefab("Countdown");
        Countdown countdown = go.AddComponent<Countdown>();
        countdown.label = Label(go, "Count", "").gameObject;
        countdown.Go = Localized(go, "Go", "CountdownGo");
        return go;
    }

    static GameObject ReviveScreenPrefab()
    {
        GameObject go = Prefab("ReviveScreen");
        ReviveScreen revive = go.AddComponent<ReviveScreen>();
        revive.ReviveButton = Btn<ReviveBtnYes>(go, "ReviveBtnYes", "ReviveYes");
        // The super revive uses the same button type as the plain one and differs only by
        // useInvincibility.
        revive.DemiReviveButton = Btn<ReviveBtnYes>(go, "ReviveBtnSuper", "ReviveSuper");
        revive.DemiReviveButton.GetComponent<ReviveBtnYes>().useInvincibility = true;
        revive.NoButton = Btn<ReviveBtnNo>(go, "ReviveBtnNo", "ReviveNo");
        return go;
    }

    static GameObject EndScreenPrefab()
    {
        GameObject go = Prefab("EndScreen");
        EndScreen end = go.AddComponent<EndScreen>();
        end.Score = Label(go, "EndScore", "").gameObject;
        end.Distance = Label(go, "EndDistance", "").gameObject;
        end.Coins = Label(go, "EndCoins", "").gameObject;
        GameObject buttons = Child(go, "Buttons");
        end.CollisionItems = new[] {
            Btn<EndScreenBtnTryAgain>(buttons, "EndScreenBtnTryAgain", "EndTryAgain"), Btn<EndScreenBtnMainMenu>(buttons, "EndScreenBtnMainMenu", "EndHome"),
            Btn<EndScreenBtnStore>(buttons, "EndScreenBtnStore", "EndStore") };
        // The Facebook and Twitter buttons are stored in their own fields and left out of
        // CollisionItems.
        end.FacebookButton = Button<EndScreenBtnFacebook>(buttons, "EndScreenBtnFacebook", null);
        end.TwitterButton = Button<EndScreenBtnTwitter>(buttons, "EndScreenBtnTwitter", null);
        return go;
    }

    static GameObject PuzzleUnlockScreen()
    {
        GameObject go = Prefab("NewMysteryUnlock");
        NewMysteryUnlock unlock = go.AddComponent<NewMysteryUnlock>();
        List<AnimationClip> clips = new List<AnimationClip>();
        // The names PuzzleUnlock01 to PuzzleUnlock09 come from putting 0 before a single digit, so
        // this works only up to nine.
        for (int i = 1; i <= 9; i++) clips.Add(Clip("PuzzleUnlock0" + i, 1, false, 1, "AllowContinue"));
        Animated(go, clips.ToArray());
        unlock.CharacterName = Label(go, "CharacterName", "").gameObject;
        unlock.PuzzlePieceName = Label(go, "PuzzlePieceName", "").gameObject;
        GameObject puzzle = Child(go, "Puzzle");
        unlock.PuzzleImages = new GameObject[9];
        // Piece names count from 1 while the array index counts from 0, so PuzzleImages[0] is
        // Piece1.
        for (int i = 0; i < 9; i++) unlock.PuzzleImages[i] = Sprite(puzzle, "Piece" + (i + 1), "").gameObject;
        unlock.Continue = Btn<NewMysteryUnlockBtnOK>(Child(go, "Buttons"), "NewMysteryUnlockBtnOK", "UnlockContinue");
        return go;
    }

    static GameObject ObjectiveUnlockScreen()
    {
        GameObject go = Prefab("ObjectiveUnlock");
        ObjectiveUnlock unlock = go.AddComponent<ObjectiveUnlock>();
        unlock.ScrollGrid = Child(go, "Grid");
        unlock.ScrollGrid.AddComponent<UIGrid>();
        GameObject item = unlock.ListObjectivePrefab = Prefab("ObjectiveItem");
        ObjectiveListItem listItem = item.AddComponent<ObjectiveListItem>();
        listItem.Title = Localized(item, "Title");
        listItem.Description = Localized(item, "Description");
        listItem.Image = Sprite(item, "Image", "gui_objective").gameObject;
        // The OK button is created under Buttons but is not stored on the unlock component.
        Btn<ObjectiveUnlockBtnOK>(Child(go, "Buttons"), "ObjectiveUnlockBtnOK", "UnlockContinue");
        return go;
    }
}
