/*
 * Drives the game's component helpers through engine frames and messages: the Animation and
 * Animator play extensions, body switching by move direction, keyed child lookup, the collision
 * and trigger callback agents, and PathAgent's walk to a target. Each test changes state by moving
 * a transform or sending a message, then advances the engine with GameFixture.Frames so per-frame
 * logic has reacted before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Game")]
public class ComponentTests
{
    [Fact]
    public void AnimationPlaysWithSpeedAndCrossfades()
    {
        var go = new GameObject("anim");
        var ani = go.AddComponent<Animation>();
        ani.AddClip(new AnimationClip(), "run");
        ani.AddClip(new AnimationClip(), "idle");
        ani.Play("idle");
        // Playing run stops idle and writes the given speed, wrap mode and normalized time into
        // run's state.
        ani.PlayWithSpeed("run", speed: 2, wrapMode: WrapMode.Loop, normalizedTime: 0.5f);
        Assert.False(ani.IsPlaying("idle"));
        var run = ani["run"];
        Assert.Equal((2f, WrapMode.Loop, 0.5f), (run.speed, run.wrapMode, run.normalizedTime));

        // A crossfade keeps run playing alongside idle while idle fades in.
        go.PlayAnimationWithSpeed("idle", isCrossFade: true, crossFadeTime: 0.1f);
        Assert.True(ani.IsPlaying("run") && ani.IsPlaying("idle"));
        // Only run's speed becomes 3; idle keeps 1.
        ani.SetCurAniSpeed(3);
        Assert.Equal((3f, 1f), (run.speed, ani["idle"].speed));
        // Ten frames later the fade has finished and run has stopped.
        GameFixture.Frames(10);
        Assert.False(ani.IsPlaying("run"));
    }

    [Fact]
    public void PlayAniamtorOnAnimatorAndGameObject()
    {
        var go = new GameObject("animator");
        var an = go.AddComponent<Animator>();
        // On the GameObject the arguments map to state name, layer, speed and normalized time; on
        // the Animator with only a name the defaults are layer -1, time 0 and speed 1.
        go.PlayAniamtor("jump", 0, 2, 0.25f);
        Assert.Equal(("jump", 0, 0.25f, 2f), (an.stateName, an.layer, an.normalizedTime, an.speed));
        an.PlayAniamtor("walk");
        Assert.Equal(("walk", -1, 0f, 1f), (an.stateName, an.layer, an.normalizedTime, an.speed));
    }

    [Fact]
    public void MovingActivatesOnlyThatDirectionsBody()
    {
        var go = new GameObject("mover");
        var c = go.AddComponent<ChangeBodyByMoveDir>();
        c.leftDir = new Vector3(-1, 0, 0);
        c.rightDir = new Vector3(1, 0, 0);
        c.frontDir = new Vector3(0, 0, 1);
        c.backDir = new Vector3(0, 0, -1);
        var bodies = new[] { c.leftBody = new GameObject("L"), c.rightBody = new GameObject("R"), c.frontBody = new GameObject("F") };
        GameFixture.Frames(1);
        string Move(float x, float z)
        {
            go.transform.position += new Vector3(x, 0, z);
            GameFixture.Frames(1);
            return string.Concat(System.Array.ConvertAll(bodies, b => b.activeSelf ? b.name : "-"));
        }
        // A still frame keeps the last body, a diagonal move picks left over front, and moving
        // back, with no back body set, leaves every body inactive.
        Assert.Equal("-R-", Move(1, 0));
        Assert.Equal("-R-", Move(0, 0));
        Assert.Equal("L--", Move(-1, 1));
        Assert.Equal("--F", Move(0, 1));
        Assert.Equal("---", Move(0, -1));
    }

    [Fact]
    public void ChildTransformsFindsTheFirstWithAKey()
    {
        var ct = new GameObject("ct").AddComponent<ChildTransforms>();
        Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
        ct.transforms.Add(new ChildTransforms.TransformPiar { key = "fx", transform = a });
        ct.transforms.Add(new ChildTransforms.TransformPiar { key = "fx", transform = b });
        // Both pairs share the key fx; the first one added wins, and an unknown key gives null.
        Assert.Same(a, ct.GetTransform("fx"));
        Assert.Null(ct.GetTransform("none"));
    }

    [Fact]
    public void CollisionMessagesReachTheCallbacksUntilDestroy()
    {
        var go = new GameObject("hit");
        var got = new List<string>();
        var hit = new Collision();
        go.AddComponent<CollisionAgent>().Init((g, c) => got.Add("enter " + g.name + (c == hit)), exitACT: (g, c) => got.Add("exit " + g.name));
        // With no stay callback given, stay adds nothing; exit fires, the enter callback gets the
        // very Collision sent, and an enter after OnDestroy reaches no callback.
        foreach (var m in new[] { "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit", "OnDestroy", "OnCollisionEnter" })
            go.SendMessage(m, hit);
        Assert.Equal(new[] { "enter hitTrue", "exit hit" }, got);
    }

    [Fact]
    public void TriggerMessagesReachTheCallbacksUntilDestroy()
    {
        var go = new GameObject("trigger");
        var got = new List<string>();
        var other = new GameObject("other").AddComponent<Collider>();
        go.AddComponent<TriggerAgent>().Init(stayACT: c => got.Add("stay " + c.name), exitACT: c => got.Add("exit " + c.name));
        // Only stay and exit are given here, so enter adds nothing, and the exit sent after
        // OnDestroy is not reported.
        foreach (var m in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnDestroy", "OnTriggerExit" })
            go.SendMessage(m, other);
        Assert.Equal(new[] { "stay other", "exit other" }, got);
    }

    [Fact]
    public void PathAgentWalksToTheTargetAndCallsBackOnce()
    {
        var go = new GameObject("walker");
        go.AddComponent<NavMeshAgent>();
        var pa = go.AddComponent<PathAgent>();
        var calls = new List<int>();
        pa.SetTarget(new Vector3(2, 0, 0), 7, (g, id) => calls.Add(id));
        Assert.InRange(pa.agent.speed, 2.69f, 4.31f);
        // Ninety frames let the agent reach x = 2 exactly; the callback fires once with the id 7
        // passed to SetTarget.
        GameFixture.Frames(90);
        Assert.Equal(new Vector3(2, 0, 0), go.transform.position);
        Assert.Equal(new[] { 7 }, calls);

        // A target above the ground ends at the nearest reachable point.
        pa.SetTarget(new Vector3(2, 1, 1), 8, (g, id) => calls.Add(id));
        GameFixture.Frames(30);
        Assert.Equal(new[] { 7, 8 }, calls);
    }
}
