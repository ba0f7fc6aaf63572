using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The login against the server stand-in (stubs/GameServer), started here on a free port: the client's requests go out
/// through HKRequestManager and HKNetManager, and its handlers read the replies.
/// </summary>
public class ServerTests : IDisposable
{
    private readonly SocketServer server = new SocketServer(0, new World());

    private readonly string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");

    // The client reads its version table and the waiting window's view from the game's data folder.
    public ServerTests()
    {
        Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        EngineLoop.Reset();
        HKMsgPressDefine.getInstance().init();
        server.Start();
    }

    private static string DataRoot([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "UnityData");
    }

    public void Dispose()
    {
        HKNetManager.GetInstance().closeServer();
        server.Stop();
        HKEventSystem.getInstance().init();
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
    }

    // What the game does each frame (HKApplicationEvent.Update), until the condition holds or 5 s pass.
    private static void PumpUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            HKNetManager.GetInstance().Update();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void ARoleCreatedAfterLoginComesBackInTheRoleList()
    {
        // The role list and the created role, as the client's handlers broadcast them (in place of the login windows).
        var handlers = (Dictionary<int, Action<object>>)typeof(HKEventSystem).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(HKEventSystem.getInstance());
        HKHeroData[] list = null;
        HKHeroData created = null;
        handlers[(int)HkEvents.ReceiveRoleList] = roles => list = (HKHeroData[])roles;
        handlers[(int)HkEvents.CreatRoleSucess] = role => created = (HKHeroData)role;
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));

        HKRequestManager.getInstance().reqLoginAccount("tester", "secret");
        // On the login reply the client asks for its roles itself.
        PumpUntil(() => list != null);
        Assert.Equal("tester", HKAccountData.GetInstance().AccountName);
        Assert.Empty(list);

        HKRequestManager.getInstance().reqCreateRole("勇者", 100, 0);
        PumpUntil(() => created != null);
        list = null;
        HKRequestManager.getInstance().reqRoleList();
        PumpUntil(() => list != null);

        HKHeroData role = Assert.Single(list);
        Assert.Equal(created.id, role.id);
        Assert.Equal("勇者", role.m_name_i18n);
        Assert.Equal(100, role.occupation);
        Assert.Equal((int)created.level, (int)role.level);
        Assert.Equal((int)created.hp_max, (int)role.hp_max);
        Assert.True((int)role.hp_max > 0);
    }
}
