/*
 * Runs the standalone Player in a child dotnet process against a temporary data folder and checks
 * its console output and exit code. The other tests run Lua inside the shared fixture state to
 * check Launch's lifecycle callbacks, the Escape key, and Lua access to statics, methods and
 * delegates.
 */
using System;
using System.Diagnostics;
using System.IO;
using EventManager;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
    /// <summary>Runs the Player on a data folder holding only the given main.lua; returns its output.</summary>
    static string RunPlayer(string mainLua, int frames)
    {
        string data = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(data, "StreamingAssets", "Lua"));
        File.WriteAllText(Path.Combine(data, "StreamingAssets", "Lua", "main.lua"), mainLua);
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        // The arguments are the Player assembly beside the test binaries, the data folder and the
        // frame count, and ArgumentList quotes each one.
        foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), data, frames.ToString() })
        {
            start.ArgumentList.Add(arg);
        }
        using (Process player = Process.Start(start))
        {
            // Both streams are read to the end before WaitForExit and then joined; a 60-second
            // timeout or a nonzero exit code fails the test.
            string output = player.StandardOutput.ReadToEnd() + player.StandardError.ReadToEnd();
            Assert.True(player.WaitForExit(60000));
            Assert.Equal(0, player.ExitCode);
            return output;
        }
    }

    [Fact]
    public void PlayerRunsMainLuaFrameFunctionsEachFrame()
    {
        string output = RunPlayer(@"
            local u, f, l = 0, 0, 0
            function Update() u = u + 1 end
            function FixedUpdate() f = f + 1 end
            function LateUpdate() l = l + 1 end
            CS.Launch.Singleton:RegisterApplicationQuitAct(function()
                CS.UnityEngine.Debug.Log('counted ' .. u .. ' ' .. f .. ' ' .. l)
            end)", 12);
        // Launch starts in the first frame and adds LuaUpdateManager, which runs from the second.
        Assert.Contains("counted 11 11 11", output);
    }

    [Fact]
    public void LuaErrorInMainIsLoggedAndTheGameRunsOn()
    {
        // An error in main.lua must appear in the output, while the Player still exits with code 0
        // after its frames.
        string output = RunPlayer("error('main failed here')", 3);
        Assert.Contains("main failed here", output);
    }

    [Fact]
    public void LifecycleCallbacksFromLuaFollowHostMessagesAndBackKey()
    {
        GameFixture.Lua(@"
            calls = {}
            focus = function(b) calls[#calls + 1] = 'focus ' .. tostring(b) end
            local launch = CS.Launch.Singleton
            launch:RegisterApplicationFocusAct(focus)
            launch:RegisterApplicationPauseAct(function(p) calls[#calls + 1] = 'pause ' .. tostring(p) end)
            launch:RegisterApplicationQuitAct(function() calls[#calls + 1] = 'quit' end)");
        // Focus false and pause true reach Lua; focus true is lost after unregistering, and Escape
        // triggers the quit callback within one frame.
        Engine.Send("OnApplicationFocus", false);
        Engine.Send("OnApplicationPause", true);
        GameFixture.Lua("CS.Launch.Singleton:UnRegisterApplicationFocusAct(focus)");
        Engine.Send("OnApplicationFocus", true);
        Engine.PressKey(KeyCode.Escape);
        GameFixture.Frames(1);
        Assert.Equal("focus false,pause true,quit", GameFixture.Lua("return table.concat(calls, ',')")[0]);
    }

    [Fact]
    public void LuaReachesStaticsMethodsAndGivesDelegates()
    {
        // Lua registers a listener for 7, and the C# dispatch then calls that Lua function, which
        // builds got as 7x; the launched game is expected to report targetFrameRate 45 and the
        // platform android.
        object[] results = GameFixture.Lua(@"
            CS.EventManager.EventDispatcher.Singleton:AddListener(7, function(id, para) got = id .. para end)
            return CS.UnityEngine.Application.targetFrameRate, CS.Launch.Singleton:GetPlatform()");
        EventDispatcher.Singleton.DispatchEvent(7, "x");
        Assert.Equal(45L, Convert.ToInt64(results[0]));
        Assert.Equal("android", results[1]);
        Assert.Equal("7x", GameFixture.Lua("return got")[0]);
    }
}
