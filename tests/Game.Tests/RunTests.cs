/*
 * Plays runs from a fresh start and checks what the player sees and what is kept. The static Run
 * helper drives the game: Play starts afresh, writes the given preferences, seeds Random and taps
 * Play; Autoplay and Until advance EngineHost one frame at a time, with or without steering input;
 * State reads the runner's state machine; and Pick drops a pick-up in front of the runner. Every
 * timing in the RunTests facts is game time counted in these frames, and each fact ends by
 * asserting that the engine host logged no errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A run as the player makes one: Play on the main menu, then swipes, tilts, keys and taps.
static class Run
{
    /// <summary>
    /// The world is looked up by its tag on every access rather than kept, so it still holds after
    /// a new start; Player sits on the parent of the world's character object.
    /// </summary>
    public static GameWorld World { get { return GameObject.FindWithTag("World").GetComponent<GameWorld>(); } }
    public static RunnerCharacterController Runner { get { return World.characterObj.GetComponent<RunnerCharacterController>(); } }
    public static Player Player { get { return World.characterObj.transform.parent.GetComponent<Player>(); } }

    // A fresh start with these settings (name, value pairs), the same track each time, then Play.
    public static void Play(params object[] settings)
    {
        Game.Start();
        // Settings are read as name and value pairs of string and int, after Game.Start has
        // deleted all preferences and before Play is tapped; a trailing name with no value is
        // ignored. For example, Play("ShowTutorial", 0, "HardMode", 1) writes two ints.
        for (int i = 0; i + 1 < settings.Length; i += 2) PlayerPrefs.SetInt((string)settings[i], (int)settings[i + 1]);
        UnityEngine.Random.seed = 1;
        Game.Click("MainMenuBtnPlay");
    }

    public static string State()
    {
        // currentState is a private field, so it is read by reflection; every "Runner" and "State"
        // is removed from the name of the state's type, so a type named RunnerJumpingState would
        // read as "Jumping".
        FieldInfo current = typeof(StateMachine<RunnerCharacterController>).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance);
        return current.GetValue(Runner.stateMachine).GetType().Name.Replace("Runner", "").Replace("State", "");
    }

    public static string Label(string name) { return Game.Find(name).GetComponent<UILabel>().text; }

    // Plays as a good player does until stop holds (true) or the time is up (false): a swipe up or down 7 before
    // a jump or roll hazard, a tap before a grapple, a tilt past a wall, a swipe the way of a corner.
    public static bool Autoplay(float seconds, Func<bool> stop = null)
    {
        // last and done give each hazard a single action: done is set once a swipe or tap is made
        // and cleared when lookAhead reports a different hazard.
        Hazard last = null;
        bool done = false;
        // t advances by one frame's time, so at most seconds / FrameTime frames are played; the
        // loop also ends, returning false as on a timeout, as soon as the character object no
        // longer exists.
        for (float t = 0; t < seconds && World.characterObj; t += EngineHost.FrameTime)
        {
            // stop is checked before each frame, so a condition that already holds returns true
            // with no frame played.
            if (stop != null && stop()) return true;
            Hazard h = Runner.lookAhead == null ? null : Runner.lookAhead.GetCurrentHazard();
            if (h != last) done = false;   // the next hazard (a block from the pool brings the same one back)
            last = h;
            float tilt = 0;
            if (h != null && !done)
            {
                float dx = h.startHazard.position.x - Runner.transform.position.x;
                // For a hazard to dodge that lies less than 12 ahead, the tilt is 0.075 times the
                // sum of its borders, i.e. 0.15 times their midpoint; borders at 1 and 3 give a
                // tilt of 0.3.
                if (h.dodgeHazard && dx < 12) tilt = (h.leftMostBorder + h.rightMostBorder) * 0.075f;
                // A jump or duck hazard gets its swipe once it is less than 7 away and a click
                // hazard gets a touch under 5, while a turn is swiped as soon as the runner has a
                // turn block, in that block's direction.
                if (dx < 7 && (h.jumpHazard || h.duckHazard)) { done = true; Shell.Swipe(h.jumpHazard ? "up" : "down"); }
                else if (dx < 5 && h.clickHazard) { done = true; EngineHost.SetTouches(new Touch(TouchPhase.Began, Vector2.zero)); }
                else if (h.turnHazard && Runner.turnBlock != null) { done = true; Shell.Swipe(Runner.turnBlock.leftTurn ? "left" : "right"); }
            }
            // The acceleration is set on every frame, so it falls back to (0, 0, -1) whenever
            // there is nothing to dodge.
            EngineHost.SetAcceleration(new Vector3(tilt, -tilt, -1));
            EngineHost.Frame();
        }
        return false;
    }

    // Runs with no input until the condition holds.
    public static bool Until(Func<bool> condition, float seconds = 60)
    {
        // The condition is tested before each frame, and the Frame call sits in the loop's
        // increment, so a condition that holds at the start plays no frame and a false one is
        // tried for at most seconds / FrameTime frames.
        for (float t = 0; t < seconds; t += EngineHost.FrameTime, EngineHost.Frame()) if (condition()) return true;
        return false;
    }

    // One of the power-up block's pick-ups, from the pool onto the last block as the block places it, 4 ahead of
    // the runner (taken at once) or as far as asked.
    public static GameObject Pick(string name, float ahead = 4)
    {
        // The pick-up comes from the pool, made from the prefab of that name in the power-up
        // block's prop set.
        WorldBlock block = World.initialTileset.GetComponent<TileSet>().powerupBlockPrefab.GetComponent<WorldBlock>();
        GameObject pickup = ObjectPoolManager.CreateObject(block.propSet.GetComponent<PropSet>().props.Find(p => p.name == name));
        // Parenting it to the final link of the first chain makes it travel with the track; its
        // world position is set afterwards, 0.5 up, and half a second of play lets the runner
        // reach it at the default of 4 ahead.
        pickup.transform.parent = BlockChain.chainRegistery[0].GetFinalLink().Value.transform;
        pickup.transform.position = Runner.transform.position + new Vector3(ahead, 0.5f, 0);
        Autoplay(0.5f);
        return pickup;
    }
}

public class RunTests
{
    [Fact]
    public void PlayShowsTheHudAndTheTrackComesOnWithDistanceScoreAndSpeedRising()
    {
        Run.Play("ShowTutorial", 0);
        GameWorld world = Run.World;
        Assert.NotNull(GameObject.FindWithTag("UICameraAnchor").GetComponentInChildren<HUD>());
        GameObject last = BlockChain.chainRegistery[0].GetFinalLink().Value;
        float x = last.transform.position.x, distance = world.currentDistance;
        // Right after Play, the track must already reach more than 100 ahead.
        Assert.True(x > 100, "track ahead");

        Run.Autoplay(1);
        // In one second the final block must move back by 19 to 21, a starting speed of about 20 a
        // second.
        Assert.InRange(last.transform.position.x, x - 21, x - 19);
        int score = Run.Player.Score;
        Run.Autoplay(35);

        // Over 35 more seconds the distance must grow by more than 700, i.e. over 20 a second on
        // average, while the score and the speed rise and the track still reaches beyond 100
        // ahead.
        Assert.True(world.currentDistance > distance + 700 && Run.Player.Score > score && world.velocitySpeed > world.MinSpeed);
        Assert.True(BlockChain.chainRegistery[0].GetFinalLink().Value.transform.position.x > 100, "track ahead");
        Assert.Equal(Run.Player.Score.ToString(), Run.Label("Score"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SwipesKeysAndTiltMoveTheRunnerAndACornerTurnsTheWorldAndTheCamera()
    {
        Run.Play("ShowTutorial", 0);
        EngineHost.Run(0.5f);
        // A swipe down takes effect on the next frame, and the roll lasts less than 0.7 s before
        // the runner is Running again.
        Shell.Swipe("down");
        EngineHost.Frame();
        Assert.Equal("StartRolling", Run.State());
        EngineHost.Run(0.7f);
        Assert.Equal("Running", Run.State());
        EngineHost.PressKey(KeyCode.W);
        EngineHost.Run(0.1f);
        Assert.Equal("Jumping", Run.State());
        EngineHost.Run(1);
        EngineHost.PressKey(KeyCode.S);
        EngineHost.Run(0.1f);
        Assert.Equal("StartRolling", Run.State());
        // The swipe down and the S key count two rolls, and the first W key one jump.
        Assert.Equal(1, Run.Player.numJumps);
        Assert.Equal(2, Run.Player.numRolls);
        EngineHost.PressKey(KeyCode.W);   // a jump out of a roll stands the runner up again
        EngineHost.Run(0.1f);
        Assert.Equal("Jumping", Run.State());
        Assert.True(Game.Find("UpperBody").collider.enabled);
        EngineHost.SetAcceleration(new Vector3(-0.15f, 0.15f, -1));
        EngineHost.Run(0.5f);
        Assert.Equal(3, Run.Runner.transform.position.z, 1);   // all the way left

        // Autoplay must stop because the runner reaches a corner, which returns true; running out
        // the 120 s fails the test.
        Assert.True(Run.Autoplay(120, () => Run.Runner.turnBlock != null));
        TurnWorldBlock corner = Run.Runner.turnBlock;
        Transform rig = Camera.main.transform.parent;
        Shell.Swipe(corner.leftTurn ? "left" : "right");
        // The camera rig's yaw must move more than 5 away from 90 within two seconds of the swipe,
        // and the corner block's own yaw shows the way taken: 90 for a left turn, 270 for a right.
        Assert.True(Run.Until(() => Mathf.Abs(rig.eulerAngles.y - 90) > 5, 2), "the camera turns");
        Assert.Equal(corner.leftTurn ? 90 : 270, corner.transform.eulerAngles.y, 0);
        Assert.Equal("Running", Run.State());
        // Until with a condition that never holds simply plays one second of frames.
        Run.Until(() => false, 1);
        Assert.Equal(90, rig.eulerAngles.y, 0);   // and comes round behind the runner again
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CoinsAreCollectedAndGreatTimingRaisesTheCoinTierAndShowsTheComboText()
    {
        Run.Play("ShowTutorial", 0);
        CoinSpawnManager coins = Run.World.GetComponent<CoinSpawnManager>();

        // The run goes on until the coin tier has risen above 0 and the player holds more than
        // three coins.
        Assert.True(Run.Autoplay(120, () => coins.CurrentCoin > 0 && Run.Player.Coins > 3));

        Assert.Equal(Run.Player.Coins.ToString(), Run.Label("Coins"));
        Assert.True(Run.Player.greatCount >= 5 && Run.Runner.combo >= 5);
        // The combo text must be one of two localized strings.
        Assert.Contains(Run.Label("ComboText"), new[] { "太棒了", "不错" });
        // One more frame lets the HUD's combo bar take the current ratio before the exact
        // comparison.
        EngineHost.Frame();
        Assert.Equal(Run.Runner.GetComboRatio(), Game.Find("ComboBarFill").GetComponent<UIFilledSprite>().fillAmount);
        Assert.All(GameObject.FindGameObjectsWithTag("Coin").Where(c => !c.GetComponent<PickUpEffectCoin>().Busy()),
            c => Assert.Equal(2, c.GetComponent<PickUpEffectCoin>().score));   // silver now
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EachPickUpAddsItsPowerUpForItsLevelsDuration()
    {
        // Three power-ups get their levels here, while SlowTime and ComboBoost keep their
        // defaults; the durations in the table go with these levels.
        Run.Play("ShowTutorial", 0, "MagnetLevel", 2, "InvincibleLevel", 3, "BoostLevel", 2);
        var powerUps = new[] {
            ("Boost", typeof(PowerupBoost), 7.5f), ("Magnet", typeof(PowerupMagnet), 15f), ("Invincible", typeof(PowerupInvincible), 20f),
            ("SlowTime", typeof(PowerupSlowtime), 6f), ("ComboBoost", typeof(PowerupComboBoost), 10f) };
        foreach (var (name, type, seconds) in powerUps)
        {
            Run.Pick(name);
            Powerup powerUp = (Powerup)Run.Player.GetComponent(type);
            Assert.NotNull(powerUp);
            // Up to 1.1 s below the table's value is allowed, to cover the play inside Pick after
            // the pick-up is taken.
            Assert.InRange(powerUp.duration, seconds - 1.1f, seconds);
            if (name == "Boost") Assert.True(Run.Runner.aiInput.enabled && Time.timeScale > 1);
            if (name == "Magnet") Assert.Equal(4, Run.Runner.PickupCollision.GetComponent<BoxCollider>().size.x);
            if (name == "ComboBoost") Assert.Equal(2, Run.World.GetComponent<CoinSpawnManager>().CurrentCoin);
            // Each power-up must remove itself within twice its duration plus 4 s, which is 19 s
            // for Boost.
            Assert.True(Run.Autoplay(seconds * 2 + 4, () => Run.Player.GetComponent(type) == null), name + " ends");
        }
        // Once the boost has ended, the AI input must be off again and time back at normal speed.
        Assert.False(Run.Runner.aiInput.enabled);
        Assert.Equal(1, Time.timeScale);
        Run.Pick("SurpriseBox");
        // A surprise box must leave one puzzle piece to unlock; the count is unsigned, hence 1u.
        Assert.Equal(1u, GameObject.FindWithTag("SceneManager").GetComponent<PuzzlePieces>().GetNumPiecesToUnlock());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AComboBoostEndsAndGivesTheComboBackWithNoHudOnScreen()
    {
        Run.Play("ShowTutorial", 0);
        // The HUD is destroyed first, so the combo boost must still end and clear OverrideCombo
        // with no HUD to update.
        UnityEngine.Object.Destroy(GameObject.FindWithTag("UICameraAnchor").GetComponentInChildren<HUD>().gameObject);
        Run.Pick("ComboBoost");
        Assert.True(Run.Runner.OverrideCombo);
        Assert.True(Run.Autoplay(14, () => Run.Player.GetComponent<PowerupComboBoost>() == null));
        Assert.False(Run.Runner.OverrideCombo);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ABobbingPickUpBobsWhereItWasPlaced()
    {
        Run.Play("ShowTutorial", 0);
        // Placed 40 ahead, so that the runner does not take it during Pick's half second or the
        // 0.3 s below.
        Pickup magnet = Run.Pick("Magnet", 40).GetComponent<Pickup>();
        // Bobbing is switched on after placement and must change only the height: local x stays
        // the same to 3 decimals, and the world height stays within 0 to 1 around the placement at
        // 0.5.
        magnet.bobs = true;
        magnet.positionYRange = 1;
        magnet.deltaPositionSpeed = 2;
        Vector3 placed = magnet.transform.localPosition;
        EngineHost.Run(0.3f);
        Assert.Equal(placed.x, magnet.transform.localPosition.x, 3);
        Assert.InRange(magnet.transform.position.y, 0, 1);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ACoinPathOnAChainThatACornerTakesAwayIsDropped()
    {
        Run.Play("ShowTutorial", 0);
        UnityEngine.Random.seed = 5;   // a track where that happens early
        CoinSpawnManager coins = Run.World.GetComponent<CoinSpawnManager>();
        bool onPath = false;
        // onPath keeps the previous frame's answer, so the stop fires on the first frame where the
        // spawner chain is gone after a frame in which a chain with a coin path was active.
        Assert.True(Run.Autoplay(60, () =>
        {
            bool gone = onPath && coins.GetSpawnerChain() == null;
            onPath = coins.GetSpawnerChain() != null && coins.GetStartCoinPath() != -1;
            return gone;
        }));
        // A new spawner chain must appear within 5 s.
        Assert.True(Run.Until(() => coins.GetSpawnerChain() != null, 5));
        Assert.Equal(-1, coins.GetStartCoinPath());   // no coins until a new path starts after the wait
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AtSpeedTheComboMeterEmptiesOnceTheRunnerIsPastTheBestPoint()
    {
        Run.Play("ShowTutorial", 0, "HardMode", 1);
        Game.Click("HUDBtnHardMode");   // the speed rises from 15 s on
        // The 25 s cover the first 15 s at a steady speed and 10 s of rising speed.
        Run.Autoplay(25);
        Assert.True(Run.World.velocitySpeed > 40);   // the meter's distances twice as long or more
        List<float> fills = new List<float>();
        Run.Autoplay(5, () =>
        {
            // Only indicators whose hazard has not been cleared count, and their fill is sampled
            // while they are between 6 and 10 from the runner; the stop always returns false, so
            // all 5 s are played.
            foreach (ComboIndicator indicator in EngineHost.SceneObjects().Select(g => g.GetComponent<ComboIndicator>()).Where(c => c != null && c.hazard != null && !c.clearedHazard))
            {
                float distance = Vector3.Distance(indicator.transform.position, Run.Runner.transform.position);
                if (distance > 6 && distance < 10) fills.Add(indicator.filled.GetComponent<UIFilledSprite>().fillAmount);
            }
            return false;
        });
        Assert.NotEmpty(fills);
        Assert.All(fills, fill => Assert.InRange(fill, 0, 0.9f));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StartOnlyButtonsSpendTheirStockAndTakeEffect()
    {
        Run.Play("ShowTutorial", 0, "StartBoost", 1, "SuperStart", 1, "HardMode", 1);
        // Assert.Subset takes the superset first, so all three start-only buttons must be among
        // those shown.
        Assert.Subset(Shell.Buttons().Select(b => b.name).ToHashSet(), new HashSet<string> { "HUDBtnBoost", "HUDBtnSuperBoost", "HUDBtnHardMode" });
        Game.Click("HUDBtnHardMode");
        // The tap spends the single hard-mode stock at once.
        Assert.Equal(0, PlayerInfo.Instance.HardMode);
        Assert.True(Run.Player.inHardMode && Game.Find("HardModeIcon").GetComponent<UISprite>().enabled);
        Assert.DoesNotContain("HUDBtnBoost", Shell.Buttons().Select(b => b.name));   // one a run

        Game.Click("HUDBtnPause");
        Game.Click("PauseBtnNewGame");
        Assert.DoesNotContain("HUDBtnHardMode", Shell.Buttons().Select(b => b.name));   // no stock left
        Game.Click("HUDBtnSuperBoost");
        Assert.Equal(0, PlayerInfo.Instance.SuperStart);
        Assert.NotNull(Run.Player.GetComponent<PowerupStartSuperBoost>());
        // The super boost must hand the steering to the AI input and double the time scale.
        Assert.True(Run.Runner.aiInput.enabled && Time.timeScale == 2);

        Game.Click("HUDBtnPause");
        Game.Click("PauseBtnNewGame");
        Game.Click("HUDBtnBoost");
        Assert.Equal(0, PlayerInfo.Instance.StartBoost);
        Assert.NotNull(Run.Player.GetComponent<PowerupStartBoost>());
        // Six seconds later, no start-only button may be left.
        EngineHost.Run(6);
        Assert.DoesNotContain(Shell.Buttons(), b => b.GetComponent<HUDBtnStartOnly>() != null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PauseShowsTheRunsFiguresAndResumeCountsDownBeforeTheRunGoesOn()
    {
        Run.Play("ShowTutorial", 0);
        Run.Autoplay(2);
        Player player = Run.Player;
        // The figures are gathered before the pause, with the distance cut to an int, so that the
        // three pause labels can be compared as one string.
        string figures = player.Score + " " + (int)player.Distance + " " + player.Coins;
        Game.Click("HUDBtnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(figures, Run.Label("PauseScore") + " " + Run.Label("PauseDistance") + " " + Run.Label("PauseCoins"));
        float distance = Run.World.currentDistance;

        Game.Click("PauseBtnResume");
        List<string> shown = new List<string>();
        Run.Until(() =>
        {
            // Each frame records what the countdown shows, the Count label's digit or "Go" when
            // the Go screen shows its text, keeping each value once in the order it first appears,
            // until the time scale is back at 1.
            string now = Shell.Screen().Contains("Count: ") ? Run.Label("Count") : Shell.Screen().Contains("Go: 开始！") ? "Go" : null;
            if (now != null && !shown.Contains(now)) shown.Add(now);
            return Time.timeScale == 1;
        }, 5);
        Assert.Equal(new[] { "3", "2", "1", "Go" }, shown);
        // The world must not move during the countdown.
        Assert.Equal(distance, Run.World.currentDistance);
        Assert.Contains("HUDBtnPause", Shell.Buttons().Select(b => b.name));
        Run.Autoplay(1);
        Assert.True(Run.World.currentDistance > distance + 15);

        Game.Click("HUDBtnPause");
        Game.Click("PauseBtnNewGame");
        // A new game from the pause menu starts over, with a distance under 3 and time at normal
        // speed.
        Assert.True(Run.World.currentDistance < 3 && Time.timeScale == 1);
        Game.Click("HUDBtnPause");
        Game.Click("PauseBtnMainMenu");
        EngineHost.Run(1);
        Assert.StartsWith("MainMenu:", Shell.Screen());
        // Going back to the main menu must leave no block chain registered.
        Assert.Empty(BlockChain.chainRegistery);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DeathOffersTheReviveThatSpendsOneAndRecoversAndNoEndsTheRun()
    {
        Run.Play("ShowTutorial", 0, "Revive", 1, "SuperRevive", 1);
        // With no input, the run must reach the revive screen within Until's default of 60 s.
        Assert.True(Run.Until(() => Shell.Screen().Contains("ReviveScreen")));
        EngineHost.Frame();
        Assert.Equal(0, Time.timeScale);
        Game.Click("ReviveBtnYes");
        Assert.Equal(0, PlayerInfo.Instance.Revive);
        // Recovered means Running again, at normal time and back on the ground below a height of
        // 0.05, all within 10 s.
        Assert.True(Run.Until(() => Run.State() == "Running" && Time.timeScale == 1 && Run.Runner.transform.position.y < 0.05f, 10));

        Assert.True(Run.Until(() => Shell.Screen().Contains("ReviveScreen")));
        Assert.DoesNotContain("ReviveBtnYes", Shell.Buttons().Select(b => b.name));   // used this run
        Game.Click("ReviveBtnNo");
        Assert.Contains("EndScreen", Shell.Screen());
        // Declining spends nothing, so the super revive stock is still 1.
        Assert.Equal(1, PlayerInfo.Instance.SuperRevive);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheEndBanksTheRunThenShowsThePieceAndTheObjectivesAndTryAgainStoreAndHomeWork()
    {
        string file = Path.GetTempFileName();
        // The preferences file lets the test check what the end of the run saved.
        Environment.SetEnvironmentVariable("GAME_PREFS_FILE", file);
        try
        {
            Run.Play("ShowTutorial", 0);
            Run.Pick("SurpriseBox");
            // The runner is steered past a distance of 1000 so that the distance objective is met,
            // then given no input until the run ends.
            Run.Autoplay(120, () => Run.Player.Distance > 1000);
            Player player = Run.Player;
            Assert.True(Run.Until(() => Shell.Screen().StartsWith("EndScreen")));
            Assert.Equal(player.Score.ToString(), Run.Label("EndScore"));
            Assert.Equal(((int)player.Distance).ToString(), Run.Label("EndDistance"));
            Assert.Equal(player.Coins.ToString(), Run.Label("EndCoins"));
            Assert.True(player.Coins > 0 && player.Distance > 1000);
            // Game.Start cleared all preferences, so this is the first run counted and the banked
            // coin total equals this run's coins.
            Assert.Equal(1, PlayerInfo.Instance.NumberOfRuns);
            // Each saved line is a key, a tab and a value; the file must include the coins and the
            // best distance cut to an int.
            Assert.Subset(File.ReadAllLines(file).ToHashSet(), new HashSet<string> { "CurrentCoins\t" + player.Coins, "BestDistance\t" + (int)player.Distance });

            Assert.DoesNotContain("NewMysteryUnlockBtnOK", Shell.Buttons().Select(b => b.name));   // until the piece's clip allows going on
            EngineHost.Run(1);
            // One second later, the piece's OK must be the only button.
            Assert.Equal(new[] { "NewMysteryUnlockBtnOK" }, Shell.Buttons().Select(b => b.name));
            Assert.StartsWith("Puzzle Piece ", Run.Label("PuzzlePieceName"));
            Game.Click("NewMysteryUnlockBtnOK");
            // The objective screen must list the 1000 distance objective among its localization
            // keys.
            Assert.Contains("ObjectiveNameDistance1000", Game.Find("ObjectiveUnlock(Clone)").GetComponentsInChildren<UILocalize>().Select(l => l.key));
            Game.Click("ObjectiveUnlockBtnOK");
            Assert.StartsWith("EndScreen:", Shell.Screen());
            Game.Click("EndScreenBtnTryAgain");
            // Try again starts a new run at once, which ends on the end screen again when left
            // without input.
            Assert.StartsWith("HUD:", Shell.Screen());
            Assert.True(Run.Until(() => Shell.Screen().StartsWith("EndScreen")));
            Game.Click("EndScreenBtnStore");
            Assert.StartsWith("Store:", Shell.Screen());
            Game.Click("StoreBtnBack");   // and back into a new run
            Assert.StartsWith("HUD:", Shell.Screen());
            Assert.True(Run.Until(() => Shell.Screen().StartsWith("EndScreen")));
            Game.Click("EndScreenBtnMainMenu");
            EngineHost.Run(1);
            Assert.StartsWith("MainMenu:", Shell.Screen());
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_PREFS_FILE", null);
            File.Delete(file);
            PlayerPrefs.Reload();
        }
    }

    [Fact]
    public void TheTutorialShowsItsHintsRespawnsAtTheLastSpotAndItsEndTurnsItOff()
    {
        // Play with no settings leaves ShowTutorial at its default, so the run starts with the
        // tutorial.
        Run.Play();
        Assert.True(Run.Until(() => Shell.Screen().Contains("TutorialJump: 向上滑动跳跃")));
        Assert.Equal(0, Run.World.currentDistance);   // no time in the tutorial
        // With no input, the runner must die at the tutorial's jump barrier and come back with
        // that barrier as the first link of the chain.
        Assert.True(Run.Until(() => Run.World.tutorialRespawnSpot >= 0 && BlockChain.chainRegistery[0].GetFirstLink().Value.name.StartsWith("TutorialJumpBarrier")));
        Assert.Equal(0, BlockChain.chainRegistery[0].GetFirstLink().Value.transform.position.x, 0);   // died and came back before the hazard
        Assert.Equal("Running", Run.State());

        Assert.True(Run.Autoplay(60, () => PlayerInfo.Instance.ShowTutorial == 0));
        Assert.True(Run.Player.Coins > 0, "the forced coins");
        Assert.Equal(6, Run.Runner.combo);   // filled by the tutorial's two hazards
        Run.Autoplay(2);
        Assert.Equal(0, Run.Runner.combo);   // and reset at its end
        // Once the tutorial is over, the distance counts and the coin spawner is enabled.
        Assert.True(Run.World.currentDistance > 30 && Run.World.GetComponent<CoinSpawnManager>().enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ATutorialTickedAgainInOptionsEndsAgain()
    {
        Run.Play();
        Assert.True(Run.Autoplay(60, () => PlayerInfo.Instance.ShowTutorial == 0));
        Game.Click("HUDBtnPause");
        Game.Click("PauseBtnMainMenu");
        EngineHost.Run(1);
        Game.Click("MainMenuBtnOption");
        Game.Click("TutorialCheckBox");
        Game.Click("OptionsBtnBack");
        // The logged events are cleared so that the check below sees only the second play-through.
        FlurryAndroid.loggedEvents.Clear();
        Game.Click("MainMenuBtnPlay");
        Assert.True(Run.Until(() => Shell.Screen().Contains("TutorialJump: ")));
        Assert.True(Run.Autoplay(60, () => PlayerInfo.Instance.ShowTutorial == 0));
        Assert.Contains("Played Through Tutorial", FlurryAndroid.loggedEvents);
        // Left without input after the tutorial, the run must end.
        Assert.True(Run.Until(() => Shell.Screen().StartsWith("EndScreen")));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void YouIsMarkedAtTheBestDistanceAndCameraTriggersMoveTheCamera()
    {
        // A best distance of 150 puts the "You" marker on the track at that mark.
        Run.Play("ShowTutorial", 0, "BestDistance", 150);
        UILabel you = Game.Find("Marker").GetComponent<UILabel>();
        Assert.Equal("You", you.text);
        Assert.Equal(148 - Run.World.currentDistance, you.transform.position.x, 0);   // 2 before the mark

        Transform camera = Camera.main.transform;
        // The checks compare exact values, so they pass only once a camera trigger has set the
        // camera's local height to 5.3 and later back to 3.4.
        Assert.True(Run.Autoplay(120, () => camera.localPosition.y == 5.3f), "top layer");
        Assert.True(Run.Autoplay(5, () => camera.localPosition.y == 3.4f), "back to the middle");
        Assert.Empty(EngineHost.Errors);
    }
}
