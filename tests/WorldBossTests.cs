using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The world boss against the server stand-in: the client ready brings the day's boss in; the hero's hurt batches
/// (100920) take its health down, and the batch that fells it brings the result: the role ranked with the whole hurt, shown
/// in the result window, whose Back leads to the city; when another fighter fells it, the role gets the end as well; a
/// leader's entry brings its team in, and the reward is paid times the team's multiplier.
/// </summary>
public class WorldBossTests : TestGame
{
    [Fact]
    public void HurtBatchesRankTheRoleAndFellTheBoss()
    {
        Role me = NewRole(occupation: 0);
        try
        {
            JoinCity(me);
            HKWorldBossManager bossManager = HKWorldBossManager.GetInstance();
            bossManager.ReqNewInfo();
            RunUntil(() => bossManager.IsInit);
            string bossId = bossManager.Data.TodayBossId.ToString();

            // The client ready as the boss's scene tells it (1 the world boss): the boss comes in.
            HKRequestManager.getInstance().clientReadyenterPvpInstance(1);
            RunUntil(() => HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId) != null);
            HKSpriteL boss = HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId);
            int hp = (int)boss.Data.hp;

            Hit(boss, 1);
            RunUntil(() => boss.Data.hp < hp);
            Assert.Equal(hp - me.Stats.Atk, (int)boss.Data.hp);

            Hit(boss, 2);
            RunUntil(() => bossManager.Gradedata != null);
            Assert.True(bossManager.Gradedata.IsSuncess);
            Assert.Equal(hp, bossManager.Gradedata.GradeItems.Single().DamNum);
            Assert.Equal(0, (int)boss.Data.hp);
            Assert.Equal(me.Name, bossManager.Gradedata.GradeItems[0].Name);

            // Five seconds on, the result window over the battle scene's root: the role's row with its whole hurt and the last blow;
            // Back leads to the city (101105 -> -100005).
            const string grade = "HKUI Root(2D)/GuanQiaUI(Clone)/TimeSpaceGradeWindow(Clone)";
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
            PumpUntil(() => GameObject.Find(grade + "/List/0") != null, 10000, true);
            Assert.Equal(me.Name, GameObject.Find(grade + "/List/0/Name").GetComponent<UILabel>().text);
            Assert.Equal("[c7e8ef]" + hp + "([2fdcd6]100%[-])", GameObject.Find(grade + "/List/0/Dam").GetComponent<UILabel>().text);
            Assert.NotNull(GameObject.Find(grade + "/List/0/Killer"));
            HKApplicationDefine.HasEnteredMainCity = false;
            UICamera.Tap(GameObject.Find(grade + "/Back"));
            RunUntil(() => HKApplicationDefine.HasEnteredMainCity);
            Assert.True(HKApplicationDefine.HasEnteredMainCity);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // Two roles fight the boss: the other's client (a socket here) hits it, and the role's client sees the boss's health
    // and the ranking follow that blow; the other lands the last blow, and the role's client gets the end too, each
    // fighter's row in it.
    [Fact]
    public void AnotherFightersLastBlowBringsTheEndToEveryFighter()
    {
        Role me = NewRole(occupation: 0), other = NewRole("b", "乙", 0);
        try
        {
            JoinCity(me);
            HKWorldBossManager bossManager = HKWorldBossManager.GetInstance();
            bossManager.ReqNewInfo();
            RunUntil(() => bossManager.IsInit);
            int bossId = bossManager.Data.TodayBossId;
            HKRequestManager.getInstance().clientReadyenterPvpInstance(1);
            RunUntil(() => HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId + "") != null);
            HKSpriteL boss = HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId + "");
            int hp = (int)boss.Data.hp;
            // The battle scene's root, where the ranking window opens.
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
            Hit(boss, 1);
            RunUntil(() => boss.Data.hp < hp);

            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(other.Id));
                ChatTests.Send(stream, new Out(102901));
                ChatTests.Send(stream, new Out(100904).Int(1));
                ChatTests.Send(stream, new Out(100920).Byte(1).Int(1001).Byte(1).Byte(2).Int(bossId).Byte(1));
                const string ranking = "HKUI Root(2D)/GuanQiaUI(Clone)/SceneRankingWindow(Clone)/Content/";
                RunUntil(() => boss.Data.hp < hp - me.Stats.Atk && GameObject.Find(ranking + "2") != null);
                Assert.Equal(hp - me.Stats.Atk - other.Stats.Atk, (int)boss.Data.hp);
                Assert.Equal(new[] { (me.Name, "[c7e8ef]" + me.Stats.Atk + "([2fdcd6]50%[-])"), ("乙", "[c7e8ef]" + other.Stats.Atk + "([2fdcd6]50%[-])") }.OrderBy(r => r.Item1),
                    new[] { 1, 2 }.Select(i => (GameObject.Find(ranking + i + "/Name").GetComponent<UILabel>().text, GameObject.Find(ranking + i + "/Dam").GetComponent<UILabel>().text)).OrderBy(r => r.Item1));
                ChatTests.Send(stream, new Out(100920).Byte(1).Int(1001).Byte(1).Byte(2).Int(bossId).Byte(hp / other.Stats.Atk + 1));
                RunUntil(() => bossManager.Gradedata != null);
            }
            Assert.True(bossManager.Gradedata.IsSuncess);
            Assert.Equal(0, (int)boss.Data.hp);
            Assert.Equal(new[] { (me.Name, false), ("乙", true) }, bossManager.Gradedata.GradeItems.Select(g => (g.Name, g.IsEndKiller)).OrderBy(g => g.Item2));
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The role is in another's team: the leader's entry (102901) brings the role's client into the boss's scene too, and
    // the boss felled pays the role 500 gold times the two's multiplier (world_boss_add_radion_two, 1.2).
    [Fact]
    public void ALeadersEntryBringsItsTeamInAndTheTeamsMultiplierIsPaid()
    {
        Role me = NewRole(occupation: 0), leader = NewRole("b", "乙", 0);
        lock (server.World)
        {
            server.World.Teams.Add(new Team { Id = leader.Id.ToString(), Type = 1, Members = { leader.Id, me.Id } });
        }
        try
        {
            JoinCity(me);
            HKWorldBossManager bossManager = HKWorldBossManager.GetInstance();
            bossManager.ReqNewInfo();
            RunUntil(() => bossManager.IsInit);
            string bossId = bossManager.Data.TodayBossId.ToString();
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(leader.Id));
                ChatTests.Send(stream, new Out(102901));
                PumpUntil(() => Application.loadedLevelName == "HKScene_WorldBoss02" && HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId) != null, 20000, true);
                HKSpriteL boss = HKSpriteManager.GetInstance().FindSpriteByLocalId(bossId);
                Assert.NotNull(boss);
                Hit(boss, (int)boss.Data.hp / me.Stats.Atk + 1);
                RunUntil(() => bossManager.Gradedata != null);
            }
            Assert.Equal(600, bossManager.Gradedata.GradeItems.Single().Coin);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // One hurt batch of the hero's normal attack: the boss hit the given number of times.
    private static void Hit(HKSpriteL boss, int times)
    {
        var hits = Enumerable.Range(0, times).Select(i => new HKAttackParams { target = boss }).ToList();
        HKRequestManager.getInstance().reqAttackHurtDelaySend(new Dictionary<int, Dictionary<int, List<HKAttackParams>>>
        {
            [1001] = new Dictionary<int, List<HKAttackParams>> { [boss.Data.id] = hits },
        });
    }
}
