using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class joins this collection: the Player's launch scene starts once per run, as
/// BigNumber.Init and the Lua state allow only one start.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }

public class GameFixture
{
    public GameFixture()
    {
        Program.StartScene();
        Engine.Frame();
    }

    /// <summary>Runs Lua code in the game's own Lua state and returns its results.</summary>
    public static object[] Lua(string code)
    {
        return ScriptManager.Singleton.luaEnv.DoString(code);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
