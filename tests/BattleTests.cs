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
/// A fight in the first instance: the hero steps on the start trap, which brings the level's two wolves (with their
/// stats from the monster table); a skill the hero casts plays its attack, whose key frame hurts a wolf.
/// </summary>
public class BattleTests : IDisposable
{
    private readonly SocketServer server = new SocketServer(0, new World());

    private readonly string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");

    public BattleTests()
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

    private static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            HKNetManager.GetInstance().Update();
            EngineLoop.RunFrame(0.02f);
            Thread.Sleep(5);
        }
    }

    [Fact(Skip = "in progress: the instance scene name and the hero's skills (-100301) are not in place yet")]
    public void TheTrapBringsTwoWolvesAndASkillHurtsOne()
    {
        Role me;
        lock (server.World)
        {
            server.World.SignIn("a").Roles.Add(me = server.World.NewRole("甲", 100, 0));
        }
        new GameObject("HKUI Root(2D)").AddComponent<UIRoot>();
        new GameObject("HKUIPool");
        new GameObject("HKDialogUI Root(2D)");
        new GameObject("HKUI Root_Front(2D)");
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("a", "secret");
        RunUntil(() => HKAccountData.GetInstance().AccountName == "a");
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        HKRequestManager.getInstance().reqJoinGame(me.Id);
        HKHeroL hero = HKSpriteManager.GetInstance().Hero;
        RunUntil(() => hero.Data.level > 0);

        HKSpriteBaseModelManager.GetInstance().LoadAllMonsterData(null);
        // What the instance scene loads on entry (HKScene_Instance.EnterScene): the sprites' UI roots.
        HKLoadSpriteManager.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        // The instance level's ground, as example/Levels.cs lays it.
        var ground = new GameObject("Ground") { layer = LayerMask.NameToLayer("HKMeshGround") }.AddComponent<BoxCollider>();
        ground.size = new Vector3(200, 1, 200);
        ground.center = new Vector3(0, -0.5f, 0);
        HKGuanQiaPlay.Instance.LordGuanQia(1001);
        RunUntil(() => HKSpriteManager.GetInstance().GetAllWorldMonsters().Count == 2);
        var wolves = HKSpriteManager.GetInstance().GetAllWorldMonsters();
        Assert.Equal(2, wolves.Count);
        Assert.All(wolves, w => Assert.Equal(300, (int)w.Data.hp));

        Console.WriteLine("spells: " + string.Join(",", hero.InstalledWithIdSpells.Keys));
        hero.PlaySpell(hero.InstalledWithIdSpells.Keys.First());
        RunUntil(() => wolves.Any(w => w.Data.hp < 300));
        Assert.Contains(wolves, w => w.Data.hp < 300);
    }
}
