/*
 * Opens FairyGUI windows through UIManager and checks how they respond to dispatched events,
 * window messages and closing. The C# download window is driven by event ids and message ids. Lua
 * windows load from files written under persistentDataPath, and their script table receives the
 * bridge callbacks; a script that returns no table is logged and nothing fails.
 */
using System.IO;
using EventManager;
using FairyGUI;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class WindowTests
{
    static void WriteData(string relativePath, string text)
    {
        // Parent folders are created first, because WriteAllText does not create them.
        string path = Path.Combine(Application.persistentDataPath, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    [Fact]
    public void DownloadWindowFollowsDownloadEventsAndMessages()
    {
        BaseWindow window = UIManager.Singleton.OpenWindow("CSDownloadWindow");
        GProgressBar bar = window.contentPane.GetChild("DownloadProgress").asProgress;
        Controller reinstall = window.contentPane.GetController("IsNeedReInstall");
        Assert.Equal("UnKnow", reinstall.selectedPage);
        // After event 100 with 100 and 101 with 40 the bar reads 40; event 102 with 0.5|20 then
        // moves it to 50.
        EventDispatcher.Singleton.DispatchEvent(100, "100");
        EventDispatcher.Singleton.DispatchEvent(101, "40");
        Assert.Equal(40, bar.value, 3);
        EventDispatcher.Singleton.DispatchEvent(102, "0.5|20");
        Assert.Equal(50, bar.value, 3);
        // Message 10 selects Yes on the reinstall controller; 11 and then 1 leave it on No and
        // reset the bar to 0.
        UIManager.Singleton.SendWindowMessage("CSDownloadWindow", 10, null);
        Assert.Equal("Yes", reinstall.selectedPage);
        UIManager.Singleton.SendWindowMessage("CSDownloadWindow", 11, null);
        UIManager.Singleton.SendWindowMessage("CSDownloadWindow", 1, null);
        Assert.Equal("No", reinstall.selectedPage);
        Assert.Equal(0, bar.value, 3);
        UIManager.Singleton.CloseWindow("CSDownloadWindow");
        Assert.False(window.isShowing);
    }

    [Fact]
    public void LuaWindowRunsItsScriptThroughTheBridge()
    {
        // The package text declares one component Main holding an OkBtn button, which the Lua
        // OnInit loads and sets as the view.
        WriteData("UI/LuaPkg.txt", "component Main\nbutton OkBtn 10 10 100 40\n");
        WriteData("Lua/LuaWindow.lua", @"
            local window = {}
            function window.OnInit(bridge)
                calls = {'init'}
                CS.UIManager.Singleton:LoadPackage('LuaPkg')
                bridge:SetView('LuaPkg', 'Main')
            end
            function window.OnShown() calls[#calls + 1] = 'shown' end
            function window.OnHide() calls[#calls + 1] = 'hide' end
            function window.HandleMessage(id, para) calls[#calls + 1] = 'msg ' .. id .. ' ' .. para end
            function window.OnClose() calls[#calls + 1] = 'close' end
            return window");
        object[] results = GameFixture.Lua(@"
            local ui = CS.UIManager.Singleton
            local window = ui:OpenWindow('LuaWindow')
            ui:SendWindowMessage('LuaWindow', 5, 'p')
            ui:CloseWindow('LuaWindow')
            return window.contentPane, table.concat(calls, ',')");
        Assert.NotNull(((GComponent)results[0]).GetChild("OkBtn"));
        // The callbacks run in order: init, shown, the message with its id and parameter, hide,
        // then close.
        Assert.Equal("init,shown,msg 5 p,hide,close", results[1]);
    }

    [Fact]
    public void LuaWindowWithoutTableIsLoggedAndNothingFails()
    {
        WriteData("Lua/NoTableWindow.lua", "return 1");
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            BaseWindow window = UIManager.Singleton.OpenWindow("NoTableWindow");
            UIManager.Singleton.SendWindowMessage("NoTableWindow", 3, null);
            UIManager.Singleton.CloseWindow("NoTableWindow");
            // With no table returned the window has no content, yet messaging and closing throw
            // nothing and the window name is logged.
            Assert.Null(window.contentPane);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("NoTableWindow", log.ToString());
    }
}
