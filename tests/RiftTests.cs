using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The rift: its window lists the server's rifts with the time left from their opening, a rift's details open from its
/// row, and attacking one that nobody defends is refused. Attacking one whose defender is away (the window opened by
/// the menu's walk to NPC 27): the rift's scene with its crystals, the win that makes the role its defender, the
/// defenders' profit and the buffs bought in the scene, and the menu's walk opening the window again after the way
/// back. Defending with others: an applicant agreed in the leader's scene joins the defenders; a team's leader brings
/// its team, whose members the loading window lists.
/// Hunt-kill against the server stand-in: the window brings the vigor, a match takes it and fills the rooms with
/// robots (the role in room A), room A's guard falling ranks the role first with its honour, and its record lists the
/// match; a second match is refused for want of vigor.
/// </summary>
public class RiftTests : TestGame
{
    [Fact]
    public void HuntKillMatchesFightsAndRefusesWithoutVigor()
    {
        Role me = NewRole(occupation: 0);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        HKHuntKillManager hunt = HKHuntKillManager.GetInstance();

        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HuntKillWindow);
        RunUntil(() => hero.currPVPVigor == 28);
        Assert.Equal("每天 12:00-14:00", HKUIManager.GetInstance().GetWindow<HKUIHuntKillWindow>(HKUIDefine.WindowType.HuntKillWindow).detailWin.labelOpenTime.text);
        hunt.RequestHuntKillMatch();
        RunUntil(() => hunt.huntKillMatchState == HKHuntKillDefine.HuntKillMatchState.MatchSuccess);
        // The match's countdown to the scene stops with the window.
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillWindow);
        Assert.Equal(4, hunt.heroList.Count);
        Assert.Equal(HKHuntKillDefine.HuntKillRoom.A, hunt.GetMyHuntKillRoleModel().room);
        Assert.Equal(8, (int)hero.currPVPVigor);

        hunt.RoomABossDead();
        RunUntil(() => hunt.gradeInfo != null);
        Assert.Equal("1", hunt.gradeInfo.commonValue1);
        Assert.Equal(40, (int)hero.currHonor);

        // The record (its button) lists the match: the role first with its kill and honour, the robots behind.
        HKUIHuntKillWindow window = HKUIManager.GetInstance().OpenWindow<HKUIHuntKillWindow>(HKUIDefine.WindowType.HuntKillWindow);
        UICamera.Tap(window.detailWin.btnRecord.gameObject);
        RunUntil(() => window.recordWin.m_wrap.GetDataLength() == 4);
        var rows = window.recordWin.m_wrap.getItemList().Cast<HKHuntKillItem>().ToList();
        Assert.Equal(("1", "甲", "1", "40"), (rows[0].rankLabel.text, rows[0].labelName.text, rows[0].labelKillNum.text, rows[0].labelHonor.text));
        Assert.Equal(new[] { "2", "3", "4" }, rows.Skip(1).Select(i => i.rankLabel.text));
        Assert.True(window.recordWin.dateItem[0].gameObject.activeSelf && !window.recordWin.dateItem[1].gameObject.activeSelf);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillWindow);
        lock (server.World)
        {
            Assert.Equal(1, me.HuntRanks[0]);
        }

        hunt.RequestHuntKillMatch();
        PumpUntil(() => false, 300, true);
        Assert.Equal(HKHuntKillDefine.HuntKillMatchState.None, hunt.huntKillMatchState);
    }

    [Fact]
    public void TheRiftsAreListedAndAnUndefendedOneCannotBeAttacked()
    {
        HKSpaceCracksModelManager.GetInstance().LoadAllData();
        lock (server.World)
        {
            server.World.RiftOpened -= 10 * 60 * 1000;
        }
        HKUIRiftWindow window = OpenRifts(NewRole(occupation: 0));
        Transform table = window.riftlistWin.table.transform;
        Assert.Equal("二阶裂隙", table.Find("1/Difficulty").GetComponent<UILabel>().text);
        // Opened 10 minutes ago, the rifts have about 20 of their 30 left.
        string left = table.Find("0").GetComponent<HKRiftListItem>().labelLastTime.text;
        Assert.InRange(System.TimeSpan.ParseExact(left, @"mm\:ss", null).TotalSeconds, 1140, 1200);

        UICamera.Tap(table.Find("0").gameObject);
        HKRiftDetailsTips details = window.riftlistWin.riftDetailsTips;
        PumpUntil(() => false, 300, true);
        Assert.Equal(1, details.currModel.id);
        UICamera.Tap(details.btnDekaron.gameObject);
        UILabel tip = GameObject.Find("HKDialogUI Root(2D)/MsgTipsWindow(Clone)/itemMsg(Clone)/bg/msg_lab").GetComponent<UILabel>();
        Assert.Contains("当前裂隙没有防守方", tip.text);
    }

    [Fact]
    public void ARiftsDetailsShowItsDefendersPower()
    {
        HKSpaceCracksModelManager.GetInstance().LoadAllData();
        Role me = NewRole(occupation: 0), away = NewRole("b", "乙");
        lock (server.World)
        {
            server.World.Rifts[1].Add(away.Id);
            server.World.RiftSince[away.Id] = World.Now;
        }
        HKUIRiftWindow window = OpenRifts(me);
        UICamera.Tap(window.riftlistWin.table.transform.Find("0").gameObject);
        HKRiftDetailsTips details = window.riftlistWin.riftDetailsTips;
        RunUntil(() => details.defensePlayers[0].labelName.text == "乙");
        // -104007 gives each side's power, as the guild and team lists do.
        Assert.NotEqual(0, away.Stats.Power);
        Assert.Equal(away.Stats.Power.ToString(), details.defensePlayers[0].labelFightingNum.text);
    }

    // The role joined, the rift window opened from the city's roots with its two rifts listed.
    private HKUIRiftWindow OpenRifts(Role me)
    {
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIRiftWindow window = HKUIManager.GetInstance().OpenWindow<HKUIRiftWindow>(HKUIDefine.WindowType.RiftWindow);
        RunUntil(() => window.riftlistWin.table.transform.childCount == 2);
        return window;
    }

    [Fact]
    public void AnAttackOnAnAbsentDefenderWinsTheRiftInItsScene()
    {
        Role me = NewRole(occupation: 0), away = NewRole("b", "乙");
        lock (server.World)
        {
            server.World.Rifts[1].Add(away.Id);
            server.World.RiftSince[away.Id] = World.Now;
        }
        try
        {
            JoinCity(me);
            // The menu's rift entry walks the hero to NPC 27, whose arrival opens the window and leaves the NPC's
            // dialogue bound, unopened.
            HKEventSystem.getInstance().OnMenuBtnClick((int)HKModuleDefine.moduleType.Rift);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow), 20000, true);
            HKUIRiftWindow window = HKUIManager.GetInstance().GetWindow<HKUIRiftWindow>(HKUIDefine.WindowType.RiftWindow);
            HKNpcDialogueWindow dialogue = HKUIManager.GetInstance().GetWindow<HKNpcDialogueWindow>(HKUIDefine.WindowType.NpcDialogueWindow);
            Assert.Equal(HKApplicationDefine.OpenRiftWinForNPCId, dialogue.currNpc.Data.id);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.NpcDialogueWindow));
            Transform table = window.riftlistWin.table.transform;
            RunUntil(() => table.childCount == 2);
            UICamera.Tap(table.Find("0").gameObject);
            HKRiftDetailsTips details = window.riftlistWin.riftDetailsTips;
            RunUntil(() => details.defensePlayers[0].labelName.text == "乙");
            UICamera.Tap(details.btnDekaron.gameObject);

            // Into the scene (-104002); ready (104013) brings its crystals (-104017) and the two sides (-104007); with
            // the defender away the attack wins (-104010 3).
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 20000, true);
            Assert.Equal("HKScene_ShiKongLieXi", Application.loadedLevelName);
            Assert.Equal(2, HKScene_Rift.crystalDic.Count);
            UILabel result = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow).labelRiftDesc;
            PumpUntil(() => result.text != "", 5000, true);
            Assert.StartsWith("挑战成功", result.text);
            lock (server.World)
            {
                Assert.Equal(new[] { me.Id }, server.World.Rifts[1]);
            }

            HKUIRiftSceneWin scene = HKUIManager.GetInstance().GetWindow<HKUIRiftSceneWin>(HKUIDefine.WindowType.RiftSceneWin);
            UICamera.Tap(scene.btnProfit.gameObject);
            HKRiftProfitTipsWindow profit = HKUIManager.GetInstance().GetWindow<HKRiftProfitTipsWindow>(HKUIDefine.WindowType.RiftProfitTipsWindow);
            PumpUntil(() => profit.items[0].labelName.text == me.Name, 5000, true);
            Assert.Equal(me.Name, profit.items[0].labelName.text);

            // The scene's buff (space_cracks_buff): bought for gold (500 of 1000) it goes on the hero; bought for
            // diamonds (30 of 50) once, a second time refused.
            UICamera.Tap(scene.btnStrengMagic.gameObject);
            var buff = (HKRiftStrengMagicItem)scene.strengMagicTips.m_wrap.getItemList().Single();
            RunUntil(() => buff.btnGoldAdd.onClick.Count > 0);
            Assert.Equal("攻击+10%", buff.labelGoldAdd.text);
            HKSpriteL hero = HKSpriteManager.GetInstance().Hero;
            UICamera.Tap(buff.btnGoldAdd.gameObject);
            RunUntil(() => hero.spriteServerBackBuff.buffList.Count == 1);
            Assert.Equal(500, (int)hero.Data.gold);
            Assert.Equal("裂隙之力", hero.spriteServerBackBuff.buffList[0].data.name_i18n);
            UICamera.Tap(buff.btnDiamondAdd.gameObject);
            RunUntil(() => hero.spriteServerBackBuff.buffList.Count == 2);
            UICamera.Tap(buff.btnDiamondAdd.gameObject);
            RunUntil(() => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("钻石不足")));
            lock (server.World)
            {
                Assert.Equal(20, me.Diamond);
            }

            // Back to the city through the pause (101105), the menu's rift entry walks the hero to NPC 27 again.
            UICamera.Tap(GameObject.Find("HKUI Root(2D)/CommonUI(Clone)/MainHeroInfo(Clone)/TopRight/Pause"));
            UICamera.Tap(GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/PauseWindow(Clone)/ToCity"));
            PumpUntil(() => Application.loadedLevelName != "HKScene_ShiKongLieXi" && HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            HKEventSystem.getInstance().OnMenuBtnClick((int)HKModuleDefine.moduleType.Rift);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow), 20000, true);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow));
        }
        finally
        {
            LeaveScene();
        }
    }

    // Another role applies to join rift 1's defenders: the leader's scene shows the apply button's tip, its list names
    // the applicant, who once agreed is off the list and defends the rift in its scene.
    [Fact]
    public void AnApplicantAgreedInTheLeadersSceneJoinsTheDefenders()
    {
        Role me = NewRole(occupation: 0), b = NewRole("b", "乙", 0);
        try
        {
            Defend(me, 1);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin), 20000, true);
            HKUIRiftSceneWin scene = HKUIManager.GetInstance().GetWindow<HKUIRiftSceneWin>(HKUIDefine.WindowType.RiftSceneWin);
            using (TcpClient other = Online(b, "b"))
            {
                Send(other, new Out(104003).Int(1));
                RunUntil(() => scene.btnTeamApply.GetComponent<HKUIButton>().spriteTips != null);
                Assert.True(scene.btnTeamApply.GetComponent<HKUIButton>().spriteTips.gameObject.activeSelf);
                UICamera.Tap(scene.btnTeamApply.gameObject);
                AdvenceListContent list = scene.teamApplyTips.m_wrap;
                RunUntil(() => list.GetDataLength() == 1);
                var row = (HKRiftTeamApplyItem)list.getItemList()[0];
                Assert.Equal("乙", row.playerItem.labelName.text);
                RunUntil(() => row.btnAgree.onClick.Count > 0);
                UICamera.Tap(row.btnAgree.gameObject);
                RunUntil(() => list.GetDataLength() == 0);
                Assert.True(scene.teamApplyTips.labelNoMess.gameObject.activeSelf);
                lock (server.World)
                {
                    Assert.Equal(new[] { me.Id, b.Id }, server.World.Rifts[1]);
                    Assert.Equal(1, server.World.InRift[b.Id]);
                }
            }
        }
        finally
        {
            LeaveScene();
        }
    }

    // A rift team's leader defends rift 1 with its member: the loading window lists both with their loading states,
    // and once both have loaded the scene opens.
    [Fact]
    public void ATeamEnteringTogetherIsListedWithItsLoadingStates()
    {
        Role me = NewRole(occupation: 0), b = NewRole("b", "乙", 0);
        try
        {
            using (TcpClient other = Online(b, "b"))
            {
                Defend(me, 1, () =>
                {
                    HKRequestManager.getInstance().TeamCreate(3);
                    RunUntil(() => HKTeamListNetData.GetInstance().IsHaveTeam());
                    Send(other, new Out(102802).Str(me.Id.ToString()).Byte(3).Byte(1));
                    RunUntil(() => HKTeamListNetData.GetInstance().guildTeamHeroList.Count == 2);
                });
                HKLordWindow lord = null;
                PumpUntil(() => (lord = HKUIManager.GetInstance().GetWindow<HKLordWindow>(HKUIDefine.WindowType.Lord, false)) != null
                    && lord.teamPlayers[1].labelLoading.text != "", 20000, true);
                Assert.True(lord.teamHeroListObj.activeSelf);
                Assert.Equal(new[] { me.Name, "乙" }, lord.teamPlayers.Take(2).Select(p => p.playerItem.labelName.text));
                Assert.False(lord.teamPlayers[2].gameObject.activeSelf);
                Assert.Equal("[7eadb8]载入中[-]", lord.teamPlayers[1].labelLoading.text);
                Send(other, new Out(104013).Byte(2));
                PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin), 20000, true);
                Assert.Equal("[2fdcd6]已完毕[-]", lord.teamPlayers[1].labelLoading.text);
                lock (server.World)
                {
                    Assert.Equal(new[] { me.Id, b.Id }, server.World.Rifts[1]);
                }
            }
        }
        finally
        {
            LeaveScene();
        }
    }

    // The hero strafing in its rift's scene (as the auto fight's lingering makes it) sends its point (100201) when it
    // starts and then once a second, not every frame.
    [Fact]
    public void AHeroStrafingInTheRiftSendsItsPointOnceASecond()
    {
        Role me = NewRole(occupation: 0);
        int points = 0;
        try
        {
            Defend(me, 1);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin), 20000, true);
            lock (server.World)
            {
                server.Handlers[100201] = (s, m) => points++;
            }
            HKSpriteManager.GetInstance().Hero.RunLeft(1f, true);
            PumpUntil(() => false, 1000, true);
            lock (server.World)
            {
                Assert.InRange(points, 1, 5);
            }
        }
        finally
        {
            LeaveScene();
        }
    }

    // The role joined as far as the city (with what is to be done there first), the rift window opened and the rift's
    // defence button tapped.
    private void Defend(Role me, int rift, System.Action inCity = null)
    {
        JoinCity(me);
        inCity?.Invoke();
        HKUIRiftWindow window = HKUIManager.GetInstance().OpenWindow<HKUIRiftWindow>(HKUIDefine.WindowType.RiftWindow);
        RunUntil(() => window.riftlistWin.table.transform.childCount == 2);
        UICamera.Tap(window.riftlistWin.table.transform.Find((rift - 1).ToString()).gameObject);
        HKRiftDetailsTips details = window.riftlistWin.riftDetailsTips;
        RunUntil(() => details.btnDefense.onClick.Count > 0);
        UICamera.Tap(details.btnDefense.gameObject);
    }

    private static void LeaveScene()
    {
        EngineLoop.levelLoaded = null;
        HKScene_Rift.crystalDic.Clear();
        Resources.UnloadUnusedAssets();
        HKSpritePropertyDefine.PropertyType.Clear();
    }

    // Another role on line: its login and join sent on a socket of its own.
    private TcpClient Online(Role role, string account)
    {
        var client = new TcpClient("127.0.0.1", server.Port);
        Send(client, new Out(100001).Byte(0).Int(1).Str(account).Str("secret"));
        Send(client, new Out(100004).Int(role.Id));
        PumpUntil(() => { lock (server.World) { return server.World.Sessions.Any(s => s.Role == role); } });
        return client;
    }

    private static void Send(TcpClient client, Out message)
    {
        byte[] body = message.ToArray();
        client.GetStream().Write(new byte[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length, 0 });
        client.GetStream().Write(body);
    }

    [Fact]
    public void AHuntKillMatchWhoseWindowClosedIsCancelledAndItsRobotsFinishNoMatch()
    {
        Role me = NewRole(occupation: 0);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKHuntKillManager hunt = HKHuntKillManager.GetInstance();

        // The window closed before the match's reply: the match is cancelled (101362), and the robots' last timer (3 s)
        // neither reopens the window nor finishes the match.
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HuntKillWindow);
        RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 28);
        hunt.RequestHuntKillMatch();
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillWindow);
        PumpUntil(() => false, 4000, true);
        Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow));
        Assert.Equal(HKHuntKillDefine.HuntKillMatchState.None, hunt.huntKillMatchState);
    }
}
