/*
 * Exercises ResHelper's loading, instancing, caching and destruction, mostly through Lua calls on
 * CS.ResHelper, and reads refCount and ResState on the asset managers to see when an instance
 * holds an asset and when ClearAllCache unloads it. The constructor and Dispose bracket each
 * test's temporary dataPath.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;
using Xunit;

/// <summary>
/// Each test loads its own files from a temp dataPath (Resources/ under it), restored afterwards.
/// </summary>
[Collection("Game")]
public class ResHelperTests : IDisposable
{
    private readonly string oldDataPath = Application.dataPath;
    /// <summary>
    /// A GUID name keeps each test's folder unique.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));

    public ResHelperTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "Resources"));
        Application.dataPath = root;
    }

    public void Dispose()
    {
        Application.dataPath = oldDataPath;
        Directory.Delete(root, true);
    }

    /// <summary>
    /// Empty files are enough, since the tests only need a file with the right name under
    /// Resources.
    /// </summary>
    private void Res(string file) => File.WriteAllText(Path.Combine(root, "Resources", file), "");

    [Fact]
    public void ModelInstancesHoldTheirAssetUntilDestroyed()
    {
        Res("hero.prefab");
        // The names differ only in case, yet both instances count on the one asset that
        // Load('HERO') returns.
        GameFixture.Lua("heroA = CS.ResHelper.InstantiateModel('Hero') heroB = CS.ResHelper.InstantiateModel('hero')");
        Asset asset = ModelAssetManager.Singleton.Load("HERO");
        Assert.Equal(2, asset.refCount);
        // DestroyGameObject returns nil for Lua to store, but the count drops only after the next
        // frame.
        Assert.Equal(true, GameFixture.Lua("heroA = CS.ResHelper.DestroyGameObject(heroA) return heroA == nil")[0]);
        Assert.Equal(2, asset.refCount);
        GameFixture.Frames(1);
        Assert.Equal(1, asset.refCount);
        // ClearAllCache keeps an asset loaded while it still has a live instance; once heroB is
        // destroyed with delay false, the next clear brings the count to 0 and the state to none.
        GameFixture.Lua("CS.ResHelper.ClearAllCache()");
        Assert.Equal(ResLoadingState.LOADSTATE_LOADED, asset.ResState);
        GameFixture.Lua("CS.ResHelper.DestroyGameObject(heroB, false) CS.ResHelper.ClearAllCache()");
        Assert.Equal((0, ResLoadingState.LOADSTATE_NONE), (asset.refCount, asset.ResState));
    }

    [Fact]
    public void CachedEffectComesBackFromInstantiateEffect()
    {
        Res("fx.prefab");
        ResHelper.LoadEffect("fx").AddComponent<EffectSetting>();
        // An effect prefab with EffectSetting is cached rather than destroyed: it is deactivated
        // under CacheParent, and the next InstantiateEffect hands back that same object, active
        // and unparented, with the asset still counted once.
        object[] r = GameFixture.Lua(@"
            CS.ResHelper.LoadCommon()
            local a = CS.ResHelper.InstantiateEffect('fx')
            CS.ResHelper.DestroyGameObject(a)
            local cached = not a.activeSelf and a.transform.parent == CS.ResHelper.CacheParent
            return a, CS.ResHelper.InstantiateEffect('fx'), cached");
        var a = (GameObject)r[0];
        Assert.Same(a, r[1]);
        Assert.Equal(true, r[2]);
        Assert.True(a.activeSelf && a.transform.parent is null);
        Assert.Equal(1, ModelAssetManager.Singleton.Load("fx").refCount);
    }

    [Fact]
    public void ClearAllCacheDestroysCachedCopiesAndUnloadsTheirAsset()
    {
        Res("spark.prefab");
        ResHelper.LoadEffect("spark").AddComponent<EffectSetting>();
        ResHelper.LoadCommon();
        GameObject go = ResHelper.InstantiateEffect("spark");
        // DestroyGameObjectNoRef caches the copy while the asset keeps count 1; ClearAllCache then
        // destroys the cached copy and unloads the asset.
        ResHelper.DestroyGameObjectNoRef(go);
        Asset asset = ModelAssetManager.Singleton.Load("spark");
        Assert.Equal(1, asset.refCount);
        ResHelper.ClearAllCache();
        Assert.True(ResHelper.IsNull(go));
        Assert.Equal(ResLoadingState.LOADSTATE_NONE, asset.ResState);
    }

    [Fact]
    public void EffectThatCannotCacheIsDestroyed()
    {
        Res("smoke.prefab");
        // With CanCache false the destroyed instance is gone at once, and the next call builds a
        // new object.
        ResHelper.LoadEffect("smoke").AddComponent<EffectSetting>().CanCache = false;
        ResHelper.LoadCommon();
        GameObject a = ResHelper.InstantiateEffect("smoke");
        ResHelper.DestroyGameObjectNoRef(a, false);
        Assert.True(ResHelper.IsNull(a));
        Assert.NotSame(a, ResHelper.InstantiateEffect("smoke"));
    }

    [Fact]
    public void AsyncInstantiateModelAsksCheckFirst()
    {
        Res("tree.prefab");
        // The check callback returning false drops that request; only the true one adds a tree,
        // one frame later, active and holding one count.
        GameFixture.Lua(@"
            trees = {}
            local function add(go) table.insert(trees, go) end
            CS.ResHelper.AsyncInstantiateModel('tree', function() return false end, add)
            CS.ResHelper.AsyncInstantiateModel('tree', function() return true end, add)");
        Assert.Equal(0L, GameFixture.Lua("return #trees")[0]);
        GameFixture.Frames(1);
        object[] r = GameFixture.Lua("return #trees, trees[1]");
        Assert.Equal(1L, r[0]);
        Assert.True(((GameObject)r[1]).activeInHierarchy);
        Assert.Equal(1, ModelAssetManager.Singleton.Load("tree").refCount);
    }

    [Fact]
    public void LoadSceneReportsRisingProgressThenCompletesAndReloads()
    {
        File.WriteAllText(Path.Combine(root, "Level1.unity"), "");
        // loadLevel records the last progress, logs fell for any report that does not rise, and on
        // completion logs tag:last.
        GameFixture.Lua(@"
            sceneLog = {}
            function loadLevel(tag, mode)
                local last = -1
                CS.ResHelper.LoadScene('Level1', function(p)
                    if p > last then last = p else table.insert(sceneLog, 'fell') end
                end, function() table.insert(sceneLog, tag .. ':' .. last) end, mode)
            end
            loadLevel('first', CS.UnityEngine.SceneManagement.LoadSceneMode.Additive)");
        string Log() => (string)GameFixture.Lua("return table.concat(sceneLog, ',')")[0];
        // Three frames give no completion; the fourth does, with final progress 1.0 and no falling
        // report, and a Single reload of the same scene also ends with Level1 loaded.
        GameFixture.Frames(3);
        Assert.Equal("", Log());
        GameFixture.Frames(1);
        Assert.Equal("first:1.0", Log());
        Assert.True(SceneManager.GetSceneByName("Level1").isLoaded);
        GameFixture.Lua("loadLevel('second', CS.UnityEngine.SceneManagement.LoadSceneMode.Single)");
        GameFixture.Frames(4);
        Assert.Equal("first:1.0,second:1.0", Log());
        Assert.True(SceneManager.GetSceneByName("Level1").isLoaded);
    }

    [Fact]
    public void BgmReplacesThenStopsAndMissingSoundIsLogged()
    {
        Res("bgm1.mp3");
        Res("bgm2.mp3");
        var log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try
        {
            // Two PlayBGM calls leave bgm2 looping on the one static bgmSource, and a missing
            // sound is only logged.
            GameFixture.Lua("CS.ResHelper.PlayBGM('bgm1') CS.ResHelper.PlayBGM('bgm2') CS.ResHelper.PlaySound('nope')");
        }
        finally
        {
            Console.SetOut(old);
        }
        Assert.Contains("Sound not found: nope", log.ToString());
        var bgm = (AudioSource)typeof(ResHelper).GetField("bgmSource", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(("bgm2", true, true), (bgm.clip.name, bgm.loop, bgm.isPlaying));
        GameFixture.Lua("CS.ResHelper.StopBGM()");
        Assert.False(bgm.isPlaying);
    }

    [Fact]
    public void WrapRejectsConstructorAndNonBooleanDelay()
    {
        Res("rock.prefab");
        var e = Assert.Throws<LuaException>(() => GameFixture.Lua("CS.ResHelper()"));
        Assert.Contains("ResHelper does not have a constructor!", e.Message);
        // A number where the delay flag should be a boolean is rejected by the Lua wrapper with an
        // invalid-arguments error.
        e = Assert.Throws<LuaException>(() => GameFixture.Lua("CS.ResHelper.DestroyGameObject(CS.ResHelper.InstantiateModel('rock'), 1)"));
        Assert.Contains("invalid arguments to ResHelper.DestroyGameObject!", e.Message);
    }

    [Fact]
    public void UIImageHolderHoldsItsAssetWhileItsObjectLives()
    {
        Res("icon.png");
        Res("panel.prefab");
        Asset icon = TextureAssetManager.Singleton.Load("icon");
        // UIImageHolder on the prefab ties icon's count to each live instance: 1 while the panel
        // exists and 0 once it is destroyed without delay.
        ResHelper.LoadModel("panel").AddComponent<UIImageHolder>().resourceRef = icon;
        GameFixture.Lua("panel = CS.ResHelper.InstantiateModel('panel')");
        Assert.Equal(1, icon.refCount);
        GameFixture.Lua("CS.ResHelper.DestroyGameObject(panel, false)");
        Assert.Equal(0, icon.refCount);
    }
}
