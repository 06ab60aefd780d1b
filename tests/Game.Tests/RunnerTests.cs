/*
 * Drives the game through the Run, EngineHost and Shell helpers and checks four runtime
 * behaviours: the runner's states during one jump, reuse of a pooled object, combo grading on a
 * hazard, and the choice of power-up blocks. Each test starts its own game, advances simulated
 * time through EngineHost, and ends by asserting that EngineHost recorded no errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J5, J6, J8, J10: the runner's state machine, the pool, a hazard's combo indicator and the power-up spawn rule.
public class RunnerTests
{
    [Fact]
    public void JumpGoesThroughJumpingJumpFallingAndLandingBackToRunning()
    {
        Run.Play("ShowTutorial", 0);
        // Half a second of simulated time lets the runner reach its first state before recording
        // begins.
        EngineHost.Run(0.5f);
        List<string> states = new List<string> { Run.State() };

        Shell.Swipe("up");
        // The predicate appends only on a change of state and always returns false, so Run.Until
        // spends the whole 1.5 seconds and each state shows once however many frames it lasts.
        Run.Until(() => { if (states.Last() != Run.State()) states.Add(Run.State()); return false; }, 1.5f);

        Assert.Equal(new[] { "Running", "Jumping", "JumpFalling", "Landing", "Running" }, states);
        // The single swipe must count as exactly one jump.
        Assert.Equal(1, Run.Player.numJumps);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PooledObjectComesBackWithPoolStartSentAgain()
    {
        Game.Start();
        GameObject prefab = Run.World.comboIndicator;

        GameObject first = ObjectPoolManager.CreateObject(prefab);
        ComboIndicator indicator = first.GetComponent<ComboIndicator>();
        // Dirty state is set on purpose so the later asserts can show that the pool reset it.
        indicator.clearedHazard = true;
        indicator.hazard = new GameObject("Hazard").AddComponent<Hazard>();
        ObjectPoolManager.ObjectDestroyed(first);
        Assert.False(first.active);
        Assert.True(indicator.hazard == null);    // PoolDestroy

        GameObject again = ObjectPoolManager.CreateObject(prefab);
        // Assert.Same proves the pool handed back the very instance it deactivated, not a new copy
        // of the prefab.
        Assert.Same(first, again);
        Assert.True(again.active && indicator.filled.active);
        Assert.False(indicator.clearedHazard);    // PoolStart again
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HazardInputReachesItsIndicatorAndGradesTheCombo()
    {
        Run.Play("ShowTutorial", 0);
        Hazard hazard = null;
        // Waits until lookAhead reports a hazard whose start is less than 5.5 units ahead of the
        // runner, so the jumps below land inside the grading window.
        Run.Until(() => (hazard = Run.Runner.lookAhead.GetCurrentHazard()) != null && hazard.startHazard.position.x - Run.Runner.transform.position.x < 5.5f);
        ComboIndicator indicator = hazard.GetComponentInChildren<ComboIndicator>();
        Assert.Equal(HazardInputType.HIT_JUMP, indicator.inputType);
        // Counters are taken now so the asserts check increments rather than absolute values.
        int greats = Run.Player.greatCount, combo = Run.Runner.combo;

        Run.Runner.gameObject.BroadcastMessage("PlayerJump");    // 5 units before the hazard: great
        // One frame lets the first jump be handled before the second is sent, so the unchanged
        // counters after it show the second one was ignored.
        EngineHost.Frame();
        Run.Runner.gameObject.BroadcastMessage("PlayerJump");    // graded once only

        Assert.True(indicator.clearedHazard);
        Assert.Equal(greats + 1, Run.Player.greatCount);
        Assert.Equal(combo + 1, Run.Runner.combo);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NoPowerUpBlockWhileAPowerUpIsActive()
    {
        Run.Play("ShowTutorial", 0);
        BlockChain chain = BlockChain.chainRegistery[0];
        GameObject powerupBlock = chain.GetCurrentTileSet().powerupBlockPrefab;
        chain.hazardsUntilTilesetSwitch = 1000;    // stays on this tile set

        Powerup powerup = Run.Player.gameObject.AddComponent<Powerup>();    // as a pick-up adds one
        powerup.duration = 100;
        // One frame lets the new Powerup register before any blocks are chosen.
        EngineHost.Frame();
        // Thirty draws in each phase give the later Contains check many chances to meet the
        // power-up block.
        List<Object> whileActive = Enumerable.Range(0, 30).Select(i => chain.GetCurrentTileSet().ChooseBlockTemplate(chain)).ToList();
        Object.Destroy(powerup);
        // A frame after Destroy lets the component's removal take effect before the second
        // sampling.
        EngineHost.Frame();
        List<Object> afterwards = Enumerable.Range(0, 30).Select(i => chain.GetCurrentTileSet().ChooseBlockTemplate(chain)).ToList();

        Assert.DoesNotContain(powerupBlock, whileActive);
        Assert.Contains(powerupBlock, afterwards);
        Assert.Empty(EngineHost.Errors);
    }
}
