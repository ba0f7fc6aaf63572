using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The tests share the game's statics: they run in one order everywhere (by name), not in one that hangs on the path.
[assembly: TestCollectionOrderer("ByName", "Tests")]
[assembly: TestCaseOrderer("ByName", "Tests")]

/// <summary>
/// What the tests share: the server stand-in (stubs/GameServer) started on a free port over the game's data folder,
/// a role signed in and joined as the login path does, and the game's frames run until a condition holds.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected readonly SocketServer server = new SocketServer(0, new World());

    private readonly string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");

    // The client reads its version table and the waiting window's view from the game's data folder.
    protected TestGame()
    {
        Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        EngineLoop.Reset();
        HKMsgPressDefine.getInstance().init();
        // The property table the game's start fills, which an item's magic is read with.
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        server.Start();
    }

    public virtual void Dispose()
    {
        HKNetManager.GetInstance().closeServer();
        server.Stop();
        HKEventSystem.getInstance().init();
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
    }

    internal static string DataRoot([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "UnityData");
    }

    // Runs the test over the game's data folder with web requests sent to a closed local port, where they fail at once;
    // puts both back and resets the loop after it.
    internal static void Offline(Action test)
    {
        string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");
        IWebProxy oldProxy = HttpClient.DefaultProxy;
        Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            test();
        }
        finally
        {
            EngineLoop.Reset();
            EngineLoop.levelLoaded = null;
            HttpClient.DefaultProxy = oldProxy;
            Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
        }
    }

    // The UI roots of the first level; kept across level loads where the first level keeps them.
    internal static void MakeRoots(bool kept = false)
    {
        GameObject root = new GameObject("HKUI Root(2D)");
        root.AddComponent<UIRoot>();
        GameObject[] roots = { root, new GameObject("HKUIPool"), new GameObject("HKDialogUI Root(2D)"), new GameObject("HKUI Root_Front(2D)") };
        if (kept)
        {
            Array.ForEach(roots, made => made.AddComponent<HKDontDestroy>());
        }
    }

    // A role on the server under the account.
    protected Role NewRole(string account = "a", string name = "甲", int occupation = 100)
    {
        Role role;
        lock (server.World)
        {
            server.World.SignIn(account).Roles.Add(role = server.World.NewRole(name, occupation, 0));
        }
        return role;
    }

    // Over the UI roots, account "a" logs in and joins the game with the role (the hero of its occupation, which the
    // role list's choice sets, entered first as the city would have made it), until joined holds and the city's entry
    // (-100005, sent after the role's lists) was handled, so that the level load it starts doesn't come after the test
    // has opened its windows.
    protected void JoinGame(Role me, Func<bool> joined, bool keptRoots = false)
    {
        MakeRoots(keptRoots);
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("a", "secret");
        RunUntil(() => HKAccountData.GetInstance().AccountName == "a");
        HKSpriteManager.selectedHeroOcc = (HKSpriteDefine.HKPlayerState)me.Occupation;
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        HKApplicationDefine.HasEnteredMainCity = false;
        HKRequestManager.getInstance().reqJoinGame(me.Id);
        // The city's entry is waited for past RunUntil's 5 s: a loaded machine can take longer to join.
        PumpUntil(() => HKApplicationDefine.HasEnteredMainCity, 20000, true);
        RunUntil(() => joined() && HKApplicationDefine.HasEnteredMainCity);
    }

    // A new role joined, its hero in, and 变强 (MoreStrong) opened over the common root.
    protected HKMoreStrongWindow OpenMoreStrong()
    {
        HKGuideFunctionDetailsDataManager.GetInstance().LoadAllData(null);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero != null && HKSpriteManager.GetInstance().Hero.Data.level == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        return HKUIManager.GetInstance().OpenWindow<HKMoreStrongWindow>(HKUIDefine.WindowType.MoreStrong);
    }

    // The game's tables loaded at once as its battle scenes do (from fresh copies), the levels filled as the example
    // fills them (a level load that an earlier test began and never finished forgotten), and the role joined as far as
    // the city; with the dispatcher the game's start makes (HKApplicationEvent's init), which a monster's death reads.
    protected void JoinCity(Role me)
    {
        Resources.UnloadUnusedAssets();
        HKSpritePropertyDefine.PropertyType.Clear();
        typeof(HKGameDataInit).GetMethod("LoadGameConfigs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(HKGameDataInit.GetInstance(), null);
        HKSpriteManager.heroId = me.Id;
        typeof(HKLoadSceneManager).GetField("IsLoadSceneProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        var fill = typeof(Levels).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static);
        EngineLoop.levelLoaded = level => fill.Invoke(null, new object[] { level });
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKApplicationEvent.eventDispatcher = HKApplicationEvent.eventDispatcher ?? new jaldatec.events.EventDispatcher();
    }

    // What the game does each frame (HKApplicationEvent.Update), with the engine's frame when asked, until the
    // condition holds or the time passes; with frames, the game's time as well (a loaded machine runs fewer frames in
    // the same time, so the wait goes on until the frames the time holds at 50 a second have run).
    internal static void PumpUntil(Func<bool> done, int ms = 5000, bool frames = false)
    {
        var clock = Stopwatch.StartNew();
        for (int frame = 0; !done() && (clock.ElapsedMilliseconds < ms || frames && frame < ms / 20); frame++)
        {
            HKNetManager.GetInstance().Update();
            if (frames)
            {
                EngineLoop.RunFrame(0.02f);
            }
            Thread.Sleep(10);
        }
    }

    // The game's frames, with the server's replies dispatched, until the condition holds or 5 s pass.
    internal static void RunUntil(Func<bool> done)
    {
        PumpUntil(done, 5000, true);
    }

    // The text typed into the input by the example's type command, at the input's path from its root.
    internal static void Type(UIInput input, string text)
    {
        string path = input.name;
        for (Transform t = input.transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        typeof(Program).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "type " + path + " " + text });
    }

    // The event handlers, to stand in for the login windows' own.
    internal static Dictionary<int, Action<object>> EventHandlers()
    {
        return (Dictionary<int, Action<object>>)typeof(HKEventSystem).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(HKEventSystem.getInstance());
    }
}

public class ByName : ITestCollectionOrderer, ITestCaseOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
    {
        return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
    }

    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
    {
        return cases.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
    }
}
