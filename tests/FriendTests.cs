using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Friends against the server stand-in: the login pushes the game parameters and the lists; in the friends window,
/// a request from another player is accepted from the request tab and the player shows in the friends tab.
/// </summary>
public class FriendTests : IDisposable
{
    private readonly SocketServer server = new SocketServer(0, new World());

    private readonly string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");

    public FriendTests()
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

    // The game's frames, with the server's replies dispatched, until the condition holds or 5 s pass.
    private static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            HKNetManager.GetInstance().Update();
            EngineLoop.RunFrame(0.02f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void ARequestAcceptedInTheFriendsWindowMakesBothFriends()
    {
        Role me, asker;
        lock (server.World)
        {
            server.World.SignIn("a").Roles.Add(me = server.World.NewRole("甲", 100, 0));
            server.World.SignIn("b").Roles.Add(asker = server.World.NewRole("乙", 0, 0));
            me.FriendRequests.Add(asker.Id);
        }
        new GameObject("HKUI Root(2D)").AddComponent<UIRoot>();
        new GameObject("HKUIPool");
        new GameObject("HKDialogUI Root(2D)");
        new GameObject("HKUI Root_Front(2D)");
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();

        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("a", "secret");
        RunUntil(() => HKAccountData.GetInstance().AccountName == "a");
        // The hero the city would have made: the role info fills it in, the city root's hero window reads it.
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        HKRequestManager.getInstance().reqJoinGame(me.Id);
        RunUntil(() => friends.makingFriendsDict.Count > 0);
        Assert.Equal(50, HKGameParam.social_friend_limit);
        Assert.Equal("乙", friends.makingFriendsDict[asker.Id].player_name);

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKFriendsListWindow window = HKUIManager.GetInstance().OpenWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow);
        UICamera.Tap(window.makingFriendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1);
        var row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.True(row.acceptBtn.gameObject.activeSelf);
        UICamera.Tap(row.acceptBtn.gameObject);
        RunUntil(() => friends.Exist_Friend(asker.Id));

        UICamera.Tap(window.friendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.Equal("乙", row.nameLabel.text);
        Assert.False(row.voData.onLine);
        Assert.Empty(friends.makingFriendsDict);
        lock (server.World)
        {
            Assert.Contains(me.Id, asker.Friends);
        }
    }
}
