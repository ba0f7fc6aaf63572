using System.Net.Sockets;
using GameServer;
using UnityEngine;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The login against the server stand-in (stubs/GameServer), started here on a free port: the client's requests go out
/// through HKRequestManager and HKNetManager, and its handlers read the replies. In the city, another role's client
/// (a socket here) is seen coming, moving and leaving; in a ladder fight it is not seen.
/// </summary>
public class ServerTests : TestGame
{
    [Fact]
    public void ARoleCreatedAfterLoginComesBackInTheRoleList()
    {
        // The role list and the created role, as the client's handlers broadcast them (in place of the login windows).
        var handlers = EventHandlers();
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

        // The role chosen in the login level as the select-role window does, with an element chosen before: the hero made
        // there has its ui when the starting state (-100604) gives it the element, and reads on past it.
        lock (server.World)
        {
            server.World.Roles.First(r => r.Id == created.id).Element = 3;
        }
        typeof(Levels).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "HKScene_Login" });
        HKSpriteManager.heroId = created.id;
        HKSpriteManager.selectedHeroOcc = (HKSpriteDefine.HKPlayerState)role.occupation;
        HKApplicationDefine.HasEnteredMainCity = false;
        HKRequestManager.getInstance().reqJoinGame(created.id);
        PumpUntil(() => HKApplicationDefine.HasEnteredMainCity);
        Assert.NotNull(HKSpriteManager.GetInstance().Hero.ui);
        Assert.Equal(3, (int)HKSpriteManager.GetInstance().Hero.Data.m_element);
        // That ui keeps the ui root it was made in for the run, so the next level's head displays come there too, under
        // UI Root (3D)(Clone)/SpriteUIList as in the levels that load it.
        EngineLoop.levelLoaded = null;
        Application.LoadLevel("HKScene_Loading");
        EngineLoop.RunFrame(0.02f);
        Assert.Same(GameObject.Find("UI Root (3D)(Clone)/SpriteUIList"), HKSpriteManager.GetInstance().Hero.ui.transform.parent.gameObject);
    }

    /// <summary>Another role entering the city comes into view where it stands, walks to where it moved and goes when it leaves.</summary>
    [Fact]
    public void AnotherRoleInTheCityIsSeenToComeMoveAndLeave()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        JoinCity(me);
        var players = HKSpriteManager.GetInstance().otherPlayers;
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            ChatTests.Send(stream, new Out(100004).Int(other.Id));
            ChatTests.Send(stream, new Out(100010).Byte(2));
            RunUntil(() => players.ContainsKey(other.Id + ""));
            Transform seen = players[other.Id + ""].transform;
            Assert.Equal(198.9f, seen.position.z, 1);
            ChatTests.Send(stream, new Out(100202).Float(283.5f).Float(103.1218f).Float(204.9f));
            // It walks there and stops within its arrival distance (half a unit).
            RunUntil(() => seen.position.z >= 204.3f);
            Assert.InRange(seen.position.z, 204.3f, 204.9f);
        }
        RunUntil(() => !players.ContainsKey(other.Id + ""));
        Assert.False(players.ContainsKey(other.Id + ""));
    }

    /// <summary>A role in a ladder fight does not see another role come into the city and move there.</summary>
    [Fact]
    public void AnotherRoleEnteringTheCityIsNotSeenInALadderFight()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole(), other = NewRole("c", "丙", 0);
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKLadderWindow window = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
            RunUntil(() => window.rankingList[0].data != null && window.rankingList[0].fightBtn.gameObject.activeSelf);
            UICamera.Tap(window.rankingList[0].fightBtn.gameObject);
            PumpUntil(() => HKLadderManager.isStart, 20000, true);
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("c").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(other.Id));
                ChatTests.Send(stream, new Out(100010).Byte(2));
                ChatTests.Send(stream, new Out(100202).Float(283.5f).Float(103.1218f).Float(204.9f));
                PumpUntil(() => HKSpriteManager.GetInstance().otherPlayers.ContainsKey(other.Id + ""), 2000, true);
            }
            Assert.False(HKSpriteManager.GetInstance().otherPlayers.ContainsKey(other.Id + ""));
        }
        finally
        {
            HKAi_Behavior.MonsterAi = true;
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
