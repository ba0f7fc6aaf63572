using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The rift: its window lists the server's rifts, a rift's details open from its row, and attacking one that nobody
/// defends is refused. Attacking one whose defender is away (the window opened by the menu's walk to NPC 27): the rift's
/// scene with its crystals, the win that makes the role its defender, and the defenders' profit in the scene.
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
        RunUntil(() => hero.currPVPVigor == 20);
        Assert.Equal("每天 12:00-14:00", HKUIManager.GetInstance().GetWindow<HKUIHuntKillWindow>(HKUIDefine.WindowType.HuntKillWindow).detailWin.labelOpenTime.text);
        hunt.RequestHuntKillMatch();
        RunUntil(() => hunt.huntKillMatchState == HKHuntKillDefine.HuntKillMatchState.MatchSuccess);
        // The match's countdown to the scene stops with the window.
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillWindow);
        Assert.Equal(4, hunt.heroList.Count);
        Assert.Equal(HKHuntKillDefine.HuntKillRoom.A, hunt.GetMyHuntKillRoleModel().room);
        Assert.Equal(0, (int)hero.currPVPVigor);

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
        HKUIRiftWindow window = OpenRifts(NewRole(occupation: 0));
        Transform table = window.riftlistWin.table.transform;
        Assert.Equal("二阶裂隙", table.Find("1/Difficulty").GetComponent<UILabel>().text);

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
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            HKScene_Rift.crystalDic.Clear();
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
