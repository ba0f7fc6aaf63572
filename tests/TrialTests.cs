using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The branch instances (末日征伐) against the server stand-in: reached from the 秘境探险 group's card, the window shows the
/// normal and hard instance with the entries the server counted (-101103), refuses the quick clear below VIP 1 and at VIP 1
/// clears it for diamonds (101114), and its Enter button asks the server for the instance (101101). The trial (试炼之地) from the same group: the window shows the
/// level the hero's level picks and the free entries the login state (-101515) leaves; another level is refused with its
/// level range, entering without mercenaries is refused, and an empty place opens the window that sets them; with its
/// mercenary on a place (-101515) and the day's free entries used, a fourth is bought for 20 diamonds (100606), the enter
/// (101502) takes it and 5 energy and loads the trial, where the first wave (101505 -> -101505) brings two wolves and the
/// second three from the pool, fought to the grade; back in the city a fifth's 40 diamonds are refused. In the trial, its skill
/// 神罚 (101510) fells a wave and in its cool-down is offered for diamonds; its skip (101504) jumps to the best wave. The soul forms (灵魂双生) from the menu: a form chosen for an
/// open column (105003 -> -105004), levelled by the upgrade (105002), refused above the hero's level; the six forms paged through.
/// </summary>
public class TrialTests : TestGame
{
    [Fact]
    public void TheBranchWindowShowsTheEntriesLeftAndEntersTheInstance()
    {
        Role me = NewRole(occupation: 0);
        me.Entries[4101] = 1;
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKInstanceModelManager.GetInstance().LoadAllData(null);
        HKInstanceConfigManager.GetInstance().LoadAllData(null);
        HKVipDataManager.GetInstance().LoadAllData(null);
        HKCountDiamondModelManager.GetInstance().LoadAllData(null);
        HKSpriteManager.heroId = me.Id;
        // The roots kept across the city's level load; the tips' first frame drops a tip sent before it.
        JoinGame(me, () => HKBranchInstanceManager.GetInstance().Datas.Count == 2, true);
        RunUntil(() => Time.time > 1f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("46").gameObject);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.BranchInstanceWindow));
        var branch = HKUIManager.GetInstance().GetWindow<HKBranchInstanceWindow>(HKUIDefine.WindowType.BranchInstanceWindow);
        Assert.Equal("[C7E8EF]2[2FDCD6] / [-]3", branch.Cards[0].Infos[0].Value.text);
        Assert.Equal("[C7E8EF]3[2FDCD6] / [-]3", branch.Cards[1].Infos[0].Value.text);
        UICamera.Tap(branch.Cards[0].QuickAttackButton.gameObject);
        System.Func<bool> refused = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("Vip1[-]开启快速通关功能"));
        RunUntil(refused);
        Assert.True(refused());
        // At VIP 1 (a recharge the test pays) the quick clear's 10 diamonds (count_diamond's first doom price) are paid on the
        // confirm (101114 → -101114): the award shows the win's 200 gold and 80 exp, and the card one entry fewer.
        ShopHandlers.Paid = true;
        try
        {
            HKRechargeManager.GetInstance().OnBuy("1");
            RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.VipLevel == 1);
        }
        finally
        {
            ShopHandlers.Paid = false;
        }
        UICamera.Tap(branch.Cards[0].QuickAttackButton.gameObject);
        var confirm = (HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow));
        Assert.Contains("是否消耗[C7E8EF]10[-]钻石快速通关", confirm.txt.text);
        UICamera.Tap(confirm.confirmBtn.transform.parent.gameObject);
        RunUntil(() => branch.branchQuiackAttackAward.gameObject.activeSelf && branch.branchQuiackAttackAward.m_coinLabel.text != "");
        Assert.Equal(("200", "80"), (branch.branchQuiackAttackAward.m_coinLabel.text, branch.branchQuiackAttackAward.m_currentExpLabel.text));
        Assert.Equal("[C7E8EF]1[2FDCD6] / [-]3", branch.Cards[0].Infos[0].Value.text);
        Assert.Equal(50 + 60 - 10, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
        Assert.Equal(1, me.QuickClears[4101]);
        UICamera.Tap(branch.Cards[0].EnterButton.gameObject);
        PumpUntil(() => me.Instance == 4101);
        Assert.Equal(4101, me.Instance);
    }

    [Fact]
    public void TheTrialWindowShowsItsLevelAndRefusesAnEntryWithoutMercenaries()
    {
        Role me = NewRole(occupation: 0);
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKShiLianModelManager.GetInstance().LoadAllData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKGameParam.shilian_day_free_Enter_count > 0 && HKMercenNetData.GetInstance().m_shilianIndexDic.Count == 3, true);
        RunUntil(() => Time.time > 1f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("55").gameObject);
        var trial = HKUIManager.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow);
        Assert.Equal("【普通】", trial.LvTitle.text);
        Assert.Equal("3", trial.EnterTimesUILabel.text);
        UICamera.Tap(trial.LvToggles[1].gameObject);
        Assert.Equal("[7eadb8]仅限 Lv. [c7e8ef]30[-] - Lv. [c7e8ef]59[-] 玩家进入", trial.levelLimitsTips.labelLevelLimitsDesc.text);
        UICamera.Tap(trial.btnGoFight.gameObject);
        System.Func<bool> refused = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("您没有佣兵，请先招募佣兵"));
        RunUntil(refused);
        Assert.True(refused());
        // An empty place opens the window that sets the trial's mercenaries, its three places empty; its Back returns.
        UICamera.Tap(trial.MercensInfo[1].gameObject);
        var places = HKUIManager.GetInstance().GetWindow<HKMercenSetGoFightWindow>(HKUIDefine.WindowType.MercenSetGoFight);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MercenSetGoFight));
        Assert.All(places.itemList, place => Assert.True(place.m_HideMercen.activeSelf));
        UICamera.Tap(places.m_backButton.gameObject);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.ShiLianZhiDiWindow));
    }

    [Fact]
    public void TheTrialEntersWithItsMercenaryAndFightsItsWavesToTheGrade()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1002, 1, 1, 0, 0, 1, 0, 1, 1 });
        me.TrialEntries = 3;
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().BanWindows.Clear();
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
            var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
            UICamera.Tap(group.CardRoot.transform.FindChild("55").gameObject);
            var trial = HKUIManager.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow);
            Assert.Equal("[d34bff]冰法师[-]", trial.MercensInfo[0].nameLabel.text);
            // The day's free entries used: Enter offers a fourth for count_diamond's first trial price, bought (100606 b 2).
            UICamera.Tap(trial.btnGoFight.gameObject);
            var buy = (HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow));
            Assert.Contains("是否花费[77e8ef]20[-]钻石", buy.txt.text);
            UICamera.Tap(buy.confirmBtn.transform.parent.gameObject);
            RunUntil(() => trial.EnterTimesUILabel.text == "1");
            Assert.Equal(30, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
            UICamera.Tap(trial.btnGoFight.gameObject);
            PumpUntil(() => HKShiLianManager.GetInstance().addNum == 2, 20000, true);
            var progress = HKUIManager.GetInstance().GetWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow);
            Assert.Equal("[7eadb8]当前第[c7e8ef]1[-]波", progress.label_CurrGroupName.text);
            Assert.Equal("[d34bff]冰法师[-]", progress.mercenItemList[0].nameLabel.text);
            // The mercenary fighting in the trial: its head label in the friendly colour with its level.
            Assert.Equal("[1AFFA1]冰法师Lv.1", Assert.Single(Object.FindObjectsOfType<HKMercenL>()).ui.nameLabel.text);
            Assert.Equal(3, me.TrialEntries);
            Assert.Equal(95, me.Energy);
            // Read a while, the first wave's wolves gone back to the pool, then closed: the second wave's three come from it
            // and each runs at the rune; one that reaches it stands there (none has a spell) until the mercenary fells it.
            var ran = new System.Collections.Generic.HashSet<string>();
            var reached = new System.Collections.Generic.HashSet<string>();
            bool ranOn = false;
            System.Func<bool> watch = () =>
            {
                HKSpriteL rune = HKScene_ShiLianZhiDi.shenfu;
                foreach (HKSpriteMonsterL wolf in HKSpriteManager.GetInstance().monsters.Values.Where(m => m != rune && !m.IsDead()))
                {
                    Vector3 apart = wolf.HKTransform.position - rune.HKTransform.position;
                    apart.y = 0;
                    ranOn |= reached.Contains(wolf.LocalId) && wolf.IsRun() && apart.magnitude <= wolf.Data.attack_radius;
                    if (apart.magnitude <= wolf.Data.attack_radius)
                    {
                        reached.Add(wolf.LocalId);
                    }
                    if (wolf.IsRun())
                    {
                        ran.Add(wolf.LocalId);
                    }
                }
                return false;
            };
            PumpUntil(() => watch() || progress.fightLog.gameObject.activeInHierarchy && HKSpriteManager.GetInstance().monsters.Count == 1, 60000, true);
            ran.Clear();
            UICamera.Tap(progress.fightLog.closeObj);
            PumpUntil(() => watch() || HKShiLianManager.GetInstance().deadNum == 3 && progress.fightLog.gameObject.activeInHierarchy, 60000, true);
            Assert.Equal(3, ran.Count);
            UICamera.Tap(progress.fightLog.closeObj);
            PumpUntil(() => watch() || HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 30000, true);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow));
            Assert.False(ranOn);
            // Back in the city, a fifth entry's 40 diamonds are more than the 30 left: refused, none taken.
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow).m_backMainCityButton);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
            group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
            UICamera.Tap(group.CardRoot.transform.FindChild("55").gameObject);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow).btnGoFight.gameObject);
            UICamera.Tap(((HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow))).confirmBtn.transform.parent.gameObject);
            System.Func<bool> refused = () => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("钻石不足"));
            RunUntil(refused);
            Assert.True(refused());
            Assert.Equal(30, me.Diamond);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The skill's button (its row of shilian_skill) fells the first wave; pressed again in its cool-down on the second, it
    // is offered for its first price, 20 diamonds, which the server takes and sends with the result.
    [Fact]
    public void TheTrialSkillFellsAWaveAndInItsCoolDownCostsDiamonds()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1002, 1, 1, 0, 0, 1, 0, 1, 1 });
        try
        {
            HKShiLianProgressWindow progress = EnterTrial(me);
            var skill = HKUIManager.GetInstance().GetWindow<HKUIShilianSkillControlWindow>(HKUIDefine.WindowType.ShiLianFightButton).skillsObject[0];
            UICamera.Tap(skill.gameObject);
            PumpUntil(() => progress.fightLog.gameObject.activeInHierarchy, 20000, true);
            Assert.Equal(2, HKShiLianManager.GetInstance().deadNum);
            UICamera.Tap(progress.fightLog.closeObj);
            PumpUntil(() => Alive() == 4, 20000, true);
            UICamera.Tap(skill.gameObject);
            var pay = (HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow));
            Assert.Contains("是否消耗 [2fdcd6]20[-] 钻石释放 [2fdcd6]神罚[-] 技能", pay.txt.text);
            UICamera.Tap(pay.confirmBtn.transform.parent.gameObject);
            PumpUntil(() => progress.fightLog.gameObject.activeInHierarchy, 20000, true);
            Assert.Equal(3, HKShiLianManager.GetInstance().deadNum);
            UICamera.Tap(progress.fightLog.closeObj);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 20000, true);
            Assert.Equal(30, me.Diamond);
            Assert.Equal(30, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // With the best wave 2, the skip jumps there from the first wave: the wolves fall and the log counts the waves
    // skipped with their exp; back in the trial's window the skip's cool-down counts down.
    [Fact]
    public void TheTrialSkipJumpsToTheBestWave()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1002, 1, 1, 0, 0, 1, 0, 1, 1 });
        me.TrialBest[0] = 2;
        try
        {
            HKShiLianProgressWindow progress = EnterTrial(me);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKUIShilianSkillControlWindow>(HKUIDefine.WindowType.ShiLianFightButton).skipBtn.gameObject);
            PumpUntil(() => progress.fightLog.gameObject.activeInHierarchy, 20000, true);
            Assert.Equal("[c7e8ef]跳过波数: [2fdcd6]2", progress.fightLog.labelTitle.text);
            Assert.Equal("200", progress.fightLog.labelRewardExp.text);
            Assert.Equal(1, Alive());
            UICamera.Tap(progress.fightLog.closeObj);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 20000, true);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow).m_backMainCityButton);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow).CardRoot.transform.FindChild("55").gameObject);
            var trial = HKUIManager.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow);
            RunUntil(() => trial.label_SkipLastCDTime.text.StartsWith("09:"));
            Assert.StartsWith("09:", trial.label_SkipLastCDTime.text);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The role in the city, the trial entered from its card with its mercenary, until the first wave's two wolves are in.
    private HKShiLianProgressWindow EnterTrial(Role me)
    {
        JoinCity(me);
        HKUIManager.GetInstance().BanWindows.Clear();
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("55").gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow).btnGoFight.gameObject);
        PumpUntil(() => Alive() == 3, 20000, true);
        return HKUIManager.GetInstance().GetWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow);
    }

    // The monsters standing: the rune and the wave's wolves.
    private static int Alive() => HKSpriteManager.GetInstance().monsters.Values.Count(m => !m.IsDead());

    [Fact]
    public void TheSoulFormWindowUnlocksAFormAndLevelsItUntilTheRoleLevelStopsIt()
    {
        Role me = NewRole(occupation: 0);
        me.Level = 2;
        HKSpriteBaseModelManager.GetInstance().LoadAllTurnedData(null);
        HKSpellDataManager.GetInstance().LoadAllSpellData(null);
        HKSkillUpgradeDataManager.GetInstance().LoadAllSkillUpgradeData();
        HKSpellLocalDataManager.GetInstance().LoadAllSpellAllLocalData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKTurnManager.GetInstance().data.UnLockColumn == 2, true);
        RunUntil(() => Time.time > 1f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.ShuangSheng);
        var window = HKUIManager.GetInstance().GetWindow<HKUITurnedWindow>(HKUIDefine.WindowType.TrunedWindow);
        // Right/Lock/Next pages through the six forms, each with its name and its bonuses, back to the one drawn.
        var names = new HashSet<string>();
        for (int i = 0; i < 6; i++)
        {
            UICamera.Tap(window.SetStateButton.transform.parent.Find("Next").gameObject);
            EngineLoop.RunFrame(0.02f);
            names.Add(window.ModelName.text);
            Assert.NotEqual(0, window.LockWindow.PowerItemsRoot.transform.childCount);
        }
        Assert.Equal(6, names.Count);
        while (!window.ModelName.text.StartsWith("炎魔"))
        {
            UICamera.Tap(window.SetStateButton.transform.parent.Find("Next").gameObject);
            EngineLoop.RunFrame(0.02f);
        }
        UICamera.Tap(window.SetStateButton);
        UICamera.Tap(((HKCommonDialogWindow)UnityEngine.Object.FindObjectOfType(typeof(HKCommonDialogWindow))).confirmBtn.transform.parent.gameObject);
        RunUntil(() => HKTurnManager.GetInstance().data.UnLockState == 1);
        Assert.Equal(1, me.Forms.Values.Count(f => f[0] == 1));
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.ShuangSheng);
        UICamera.Tap(window.StateButtons[1].gameObject);
        UICamera.Tap(window.StateButtons[0].gameObject);
        UICamera.Tap(window.RedButtons[0].gameObject);
        RunUntil(() => window.zhufuLabel.text.StartsWith("50"));
        UICamera.Tap(window.RedButtons[0].gameObject);
        RunUntil(() => window.StateLv[0].text == "Lv.2");
        Assert.EndsWith("二星", window.ModelName.text);
        UICamera.Tap(window.RedButtons[0].gameObject);
        System.Func<bool> refused = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("需要到3级才能升级"));
        RunUntil(refused);
        Assert.True(refused());
        // The fire form's skill from its panel, once shown unlocked (at once, or by the unlock show when the panel held it
        // locked: the form drawn first): a level (105005) for its next skill_upgrade row's 400 gold.
        RunUntil(() => window.SkillButtons[3].Lv.enabled);
        UICamera.Tap(window.SkillButtons[3].gameObject);
        UICamera.Tap(window.SkillUpgradeWindows[2].transform.Find("Upgrade").gameObject);
        RunUntil(() => window.SkillUpgradelaLabels[1].text == "Lv.2");
        Assert.Equal(("Lv.2", 600L), (window.SkillUpgradelaLabels[1].text, me.Gold));
    }
}
