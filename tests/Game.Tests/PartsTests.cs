/*
 * Each fact builds its own world: the first plays runs from a fresh start, while the second builds
 * a spline on a new GameObject after only EngineHost.Reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The small parts as the scene uses them, and the coin paths' splines as their editing calls shape them.
public class PartsTests
{
    [Fact]
    public void TheSmallPartsRunWithTheScene()
    {
        // A stock of one start boost puts the HUD's boost button on screen, so that it can be
        // tapped straight away.
        Run.Play("ShowTutorial", 0, "StartBoost", 1);
        Game.Click("HUDBtnBoost");
        EngineHost.Run(1);
        RunnerCharacterController runner = Run.Runner;
        // The trail mesh must hold exactly 20 vertices after a second of boosting.
        Assert.Equal(20, runner.trail.GetComponent<MeshFilter>().mesh.vertices.Length);
        Run.Autoplay(3);

        Transform shadow = EngineHost.SceneObjects().Single(g => g.GetComponent<PlayerShadow>() != null).transform;
        // The shadow must follow the runner along x to within 3 decimal places.
        Assert.Equal(runner.transform.position.x, shadow.position.x, 3);
        Assert.Contains(Game.Find("EffectPlayer").GetComponents<AudioSource>().First().lastClipPlayed.name, new[] { "leftFoot", "rightFoot", "jump", "land" });
        List<GameObject> props = EngineHost.SceneObjects().Where(g => g.name == "Props").ToList();
        Assert.NotEmpty(props);
        Assert.All(props, p => Assert.Equal(1, p.transform.childCount));

        int[] steps = new int[2];   // a run's steps, then the next run's: the same, not twice as many
        for (int run = 0; run < 2; run++)
        {
            Game.Click("HUDBtnPause");
            Game.Click("PauseBtnNewGame");
            EngineHost.Run(0.5f);
            // The counter is added to the object that carries the runner's Animation, so the
            // RightFootSound calls made on that object during the next second are counted.
            Steps counter = Run.Runner.GetComponentInChildren<Animation>().gameObject.AddComponent<Steps>();
            EngineHost.Run(1);
            steps[run] = counter.count;
        }
        Assert.True(steps[0] > 0);
        Assert.Equal(steps[0], steps[1]);
        Assert.Empty(EngineHost.Errors);
    }

    class Steps : MonoBehaviour
    {
        public int count;
        void RightFootSound() { count++; }
    }

    [Fact]
    public void ASplineIsEditedStraightenedAndEvaluated()
    {
        EngineHost.Reset();
        CHSpline spline = new GameObject("path").AddComponent<CHSpline>();
        spline.MakeEditable();
        spline.AddPointAt(0);
        spline.AddPointAt(5);
        spline.AddPointAt(5);
        spline.AddPointAt(1);
        Assert.Equal(new Vector3(0.5f, 0, 0), spline.GetLocalNodePosition(1));
        spline.RemovePointAt(1);
        // The spline's nodes are its child objects, three of them once one has been removed.
        Assert.Equal(3, spline.transform.childCount);
        spline.MakeStraightAndEven();
        // The curve at parameter 0.5 must lie within 0.05 of (1, 0, 0) after straightening.
        Assert.True((spline.GetLocalPosition(0.5f) - new Vector3(1, 0, 0)).magnitude < 0.05f);

        CHSplineEditorNode node = spline.hermiteNodes[1].editorObject.GetComponent<CHSplineEditorNode>();
        // With both the angle and the distance locked, moving the start handle to (0, 1, 0) must
        // mirror the end tangent to (0, -1, 0): the opposite direction at the same length.
        node.lockHandleAngles = node.lockHandleDistance = true;
        node.GetStartHandle().transform.localPosition = new Vector3(0, 1, 0);
        node.EnforceHandleConstraints(node.GetStartHandle());
        Assert.Equal(new Vector3(0, -1, 0), spline.hermiteNodes[1].endTangent);
        Assert.Empty(EngineHost.Errors);
    }
}
