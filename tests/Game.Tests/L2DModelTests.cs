/*
 * Checks L2DModel's Awake loading, motion start, per-frame update and draw, and failure logging,
 * using text assets built in the test, and drives a Facebook example console by its button labels.
 * Private fields are read by reflection through Field, and console output is captured by Logged
 * while an action runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using Facebook.Unity.Example;
using live2d;
using live2d.framework;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class L2DModelTests
{
    /// <summary>
    /// A .moc asset holds 1280 720; every other asset's text is its own name, so its bytes can be
    /// compared after loading.
    /// </summary>
    static TextAsset Asset(string name) => new TextAsset(name.EndsWith(".moc") ? "1280 720" : name) { name = name };
    static T Field<T>(L2DModel m, string name) => (T)typeof(L2DModel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);

    public static string Logged(Action run)
    {
        var log = new StringWriter();
        var old = Console.Out;
        Console.SetOut(log);
        try { run(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    // Fields set on an inactive object, as a scene has them before Awake.
    static L2DModel Model(string moc)
    {
        var go = new GameObject("l2d");
        // Starting inactive holds Awake back until SetActive(true), after every file field has
        // been set.
        go.SetActive(false);
        var m = go.AddComponent<L2DModel>();
        m.mocFile = moc == null ? null : Asset(moc);
        m.textureFiles = new List<Texture2D> { new Texture2D(), new Texture2D() };
        m.poseFiles = Asset("pose.json");
        // The null entry sits between two motions and is skipped; motion keys drop the .mtn
        // ending, while expression keys keep the full file name.
        m.motionsFiles = new List<TextAsset> { Asset("idle.mtn"), null, Asset("tap.mtn") };
        m.expressionsFiles = new List<TextAsset> { Asset("smile.exp.json") };
        m.physicsFile = Asset("physics.json");
        go.SetActive(true);
        return m;
    }

    [Fact]
    public void AwakeLoadsAndStartMotionRunsItAtThatPriority()
    {
        var m = Model("model.moc");
        var model = Field<Live2DModelUnity>(m, "live2DModel");
        Assert.Equal(m.textureFiles, model.textures.Values);
        var motions = Field<Dictionary<string, AMotion>>(m, "motions");
        Assert.Equal(new[] { "idle", "tap", "smile.exp.json" }, motions.Keys.Concat(Field<Dictionary<string, AMotion>>(m, "expressions").Keys));
        Assert.Equal(m.poseFiles.bytes, Field<L2DPose>(m, "pose").data);
        Assert.Equal(m.physicsFile.bytes, Field<L2DPhysics>(m, "physics").data);

        var manager = Field<L2DMotionManager>(m, "mainMotionManager");
        // Starting jump at a higher priority changes nothing, because no jump motion was loaded;
        // idle stays current at priority 2 with a fade-in of 1000.
        m.StartMotion("idle", 2);
        m.StartMotion("jump", 3);
        Assert.Equal((motions["idle"], 2, 1000), (manager.currentMotion, manager.currentPriority, motions["idle"].fadeIn));
    }

    [Fact]
    public void UpdatePlacesAndDrawsInMode1AndRenderObjectDrawsInMode0()
    {
        var m = Model("model.moc");
        var model = Field<Live2DModelUnity>(m, "live2DModel");
        m.StartMotion("tap", 1);
        m.transform.position = new Vector3(3, 4, 0);
        model.setRenderMode(1);
        GameFixture.Frames(1);
        // In render mode 1, Update sets the matrix to the object's translation times an
        // orthographic 1280-wide projection, updates once and draws once; motion, eye blink,
        // physics and pose update the model in that order.
        Assert.Equal((Matrix4x4.Translate(new Vector3(3, 4, 0)) * Matrix4x4.Ortho(0, 1280, 1280, 0, -50, 50)).ToString(), model.matrix.ToString());
        Assert.Equal((1, 1), (model.updates, model.draws));
        Assert.Equal(new[] { "Live2DMotion", "EyeBlinkMotion", "L2DPhysics", "L2DPose" }, model.updatedBy.Select(u => u.GetType().Name));

        // In mode 0 Update no longer draws; the draw comes from OnRenderObject instead.
        model.setRenderMode(0);
        m.gameObject.SendMessage("Update");
        Assert.Equal((2, 1), (model.updates, model.draws));
        m.gameObject.SendMessage("OnRenderObject");
        Assert.Equal(2, model.draws);
    }

    [Fact]
    public void WithoutMocItLogsAndDoesNothing()
    {
        L2DModel m = null;
        // With no moc the model logs a message ending in the object's name and keeps no model;
        // text that is not model data logs a load failure and leaves a Live2D error set.
        Assert.Contains("L2D模型数据为空:l2d", Logged(() => { m = Model(null); GameFixture.Frames(1); }));
        Assert.Null(Field<Live2DModelUnity>(m, "live2DModel"));
        Assert.Contains("Failed to loadModelData", Logged(() => Model("bad")));
        Assert.NotEqual(Live2D.L2D_NO_ERROR, Live2D.getError());
    }

    [Fact]
    public void FacebookConsoleButtonsDoTheirBranch()
    {
        var go = new GameObject("console");
        go.AddComponent(typeof(L2DModel).Assembly.GetType("Test"));
        GameFixture.Frames(1);
        List<FBEvent> Click(string label)
        {
            // Click returns only the Facebook events recorded after its button press and one
            // frame.
            int n = FB.events.Count;
            ConsoleBase.Click(label);
            GameFixture.Frames(1);
            return FB.events.Skip(n).ToList();
        }
        var e = Click("testButton").Single();
        Assert.Equal(("key", 50f, "asd"), (e.name, e.value, e.parameters["data"]));
        var two = Click("LogEvent");
        Assert.Equal(new[] { "this is test FB log Event", "testEvent" }, two.Select(x => x.name));
        Assert.Equal((260f, "testValue", "testData"), (two[1].value, two[1].parameters["testKey"], two[1].parameters["testData"]));
        Assert.Empty(Click("ModifyAppId"));
        e = Click("TestPurchase").Single();
        Assert.Equal((50f, "iap", "mygame_packagename"), (e.value, e.currency, e.parameters["mygame_packagename"]));

        string dir = Directory.CreateTempSubdirectory().FullName, data = Application.dataPath;
        // TestLoadAsset needs a FacebookSettings.asset under Resources of a temporary dataPath;
        // the finally block restores dataPath and destroys the console.
        File.WriteAllText(Directory.CreateDirectory(dir + "/Resources").FullName + "/FacebookSettings.asset", "");
        Application.dataPath = dir;
        try { Assert.Contains("FacebookSettings (Facebook.Unity.Settings.FacebookSettings)", Logged(() => Click("TestLoadAsset"))); }
        finally { Application.dataPath = data; UnityEngine.Object.Destroy(go); }
    }
}
