/*
 * Runs the whole game in-process for tests. Each instance gets its own save folder and starts the
 * game server and engine on it. Tests get commands to click, tap and type, to step the engine
 * until a condition holds, and to read or change the server's account for the fixed device. Server
 * state and the log are read from disk on each access. Console output from every start of one
 * instance collects in the same writer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TaurusXAdSdk.Api;
using UnityEngine;
using Xunit;

// The game and its singletons are global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a new save folder, with a fixed device id and board.
/// </summary>
public class TestGame : IDisposable
{
    public const string DEVICE = "test-device";

    public string dir;
    public GameServer server;
    public StringWriter output = new StringWriter();

    public TestGame(Action<GameServer.Account> account = null, int seed = 1)
    {
        dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The device id written here is the key under which the account is stored and read back in
        // server state.
        File.WriteAllText(Path.Combine(dir, "android_id"), DEVICE);
        if (account != null)
        {
            GameServer.Account user = new GameServer.Account();
            account(user);
            GameServer.State state = new GameServer.State();
            state.users[DEVICE] = user;
            // server.json is written ahead of start only when a test shapes the account, and it
            // holds just this device's user.
            File.WriteAllText(Path.Combine(dir, "server.json"), LitJson.JsonMapper.ToJson(state));
        }
        start(seed);
    }

    public void start(int seed = 1)
    {
        server?.stop();
        // Clears the static singletons so the next start builds them afresh instead of keeping
        // state from the previous start or test.
        typeof(DataManager).GetField("sInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(AdSceneManager).GetField("_sceneManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        TaurusXAds.testFailLoads = false;
        TaurusXAds.testCloseBeforeReward = false;
        UnityEngine.Random.InitState(seed);
        Console.SetOut(output);
        // Program.start returns the running server, which the next start or Dispose stops.
        server = Program.start(dir);
    }

    public void edit(Action<GameServer.Account> change)
    {
        GameServer.State state = server.load();
        change(state.users[DEVICE]);
        server.save(state);
    }

    public GameServer.Account account
    {
        // Each read loads the stored state afresh and returns a snapshot. Changing it saves
        // nothing; edit does the load, change and save.
        get { return server.load().users[DEVICE]; }
    }

    public string run(string command)
    {
        string output = Commands.execute(command);
        // Steps the engine 0.02 s so the command's effects have landed before the caller looks.
        Engine.step(0.02f);
        return output;
    }

    public string show()
    {
        return Commands.show();
    }

    public void until(Func<bool> condition, float seconds = 30f)
    {
        // Fails with the current screen in the message if the condition is not met in time, then
        // steps one more 0.02 s frame.
        Assert.True(Engine.runUntil(condition, seconds), "timed out; screen:\n" + show());
        Engine.step(0.02f);
    }

    public void untilShown(string text, float seconds = 30f)
    {
        until(() => show().Contains(text), seconds);
    }

    public void wait(float seconds)
    {
        Engine.runFor(seconds);
    }

    /// <summary>
    /// Start-up on a new install: the fight window with level 1 and the daily packet over it.
    /// </summary>
    public void toGameScreen()
    {
        untilShown("dialog: DailyRedbagInfoDialog");
    }

    public T find<T>() where T : Component
    {
        // Returns the first active object carrying T, or null if there is none.
        return Engine.sceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public string log
    {
        get { return File.ReadAllText(Path.Combine(dir, "game.log")); }
    }

    public void Dispose()
    {
        // Any exception the engine caught fails the test even when its assertions passed. A folder
        // still in use is left behind rather than failing the test.
        Assert.Empty(Engine.exceptions);
        server.stop();
        try
        {
            Directory.Delete(dir, true);
        }
        catch (IOException)
        {
        }
    }
}
