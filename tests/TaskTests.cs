using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A task against the server stand-in: the pushed main-line task is accepted, done and handed in through
/// HKRequestManager, HKTaskManager follows the server's answers, and the next task, a level task, is refused
/// below its level.
/// </summary>
public class TaskTests : TestGame
{
    public override void Dispose()
    {
        HKTaskManager.GetInstance().ClearData();
        HKModuleOpenDataManager.GetInstance().lockModuleList.Clear();
        HKModuleOpenDataManager.GetInstance().waitShowEffectList.Clear();
        HKLiveNessNetData.GetInstance().m_currentLiveNessValue = 0;
        HKLiveNessNetData.GetInstance().UpdateBoxRewardData("");
        HKTaskDailyDataManager.GetInstance().taskDailyData = null;
        HKActivityDataManager.GetInstance().Carnival_ToDay = 0;
        HKTaskTargetDataManager.GetInstance().m_showTaskTarget = HKTaskTargetDataManager.GetInstance().m_canGetReward = false;
        base.Dispose();
    }

    private static HKTaskDefine.HKTaskState? State(int id)
    {
        HKTaskObjective task;
        return HKTaskManager.GetInstance().m_taskDic.TryGetValue(id, out task) ? task.m_taskState : (HKTaskDefine.HKTaskState?)null;
    }

    [Fact]
    public void APushedTaskIsAcceptedDoneAndHandedInForTheNext()
    {
        var handlers = EventHandlers();
        HKHeroData created = null;
        handlers[(int)HkEvents.ReceiveRoleList] = roles => { };
        handlers[(int)HkEvents.CreatRoleSucess] = role => created = (HKHeroData)role;
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("tasker", "secret");
        HKRequestManager.getInstance().reqCreateRole("行者", 0, 0);
        PumpUntil(() => created != null);
        HKRequestManager.getInstance().reqJoinGame(created.id);
        PumpUntil(() => State(1001) != null);
        Assert.Equal(HKTaskDefine.HKTaskState.CanAccept, State(1001));

        HKRequestManager.getInstance().TaskAccept(1001);
        PumpUntil(() => State(1001) == HKTaskDefine.HKTaskState.UNFINISHED);
        HKRequestManager.getInstance().TaskProgressSubmit(1001);
        PumpUntil(() => State(1001) == HKTaskDefine.HKTaskState.NoSubmit);
        Assert.Equal(HKTaskDefine.HKTaskState.NoSubmit, State(1001));
        HKRequestManager.getInstance().TaskFinishSubmit(1001);
        PumpUntil(() => State(1002) != null);
        Assert.Null(State(1001));
        Assert.Equal(HKTaskDefine.HKTaskState.CanAccept, State(1002));

        // Task 1002 asks for level 3: at level 1 its progress is sent back unchanged.
        HKRequestManager.getInstance().TaskAccept(1002);
        PumpUntil(() => State(1002) == HKTaskDefine.HKTaskState.UNFINISHED);
        HKRequestManager.getInstance().TaskProgressSubmit(1002);
        HKRequestManager.getInstance().TaskFinishSubmit(1002);
        PumpUntil(() => false, 500);
        Assert.Equal(HKTaskDefine.HKTaskState.UNFINISHED, State(1002));
    }

    // A new role joined before task 1001, at the NPC it starts at (军需商).
    private HKNpcL JoinAtTheQuartermaster()
    {
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        HKNpcDataManager.GetInstance().LoadAllData(null);
        HKPlotDialogManager.GetInstance().LoadPlotDialogAllModel(null);
        JoinGame(NewRole(), () => State(1001) == HKTaskDefine.HKTaskState.CanAccept);
        HKNpcL npc = new GameObject("军需商").AddComponent<HKNpcL>();
        npc.Data = HKNpcDataManager.GetInstance().GetNpcDataById(1001);
        HKSpriteManager.GetInstance().npcL = npc;
        return npc;
    }

    // Joined at the quartermaster with task 1001 current, his dialogue begun and its first line shown.
    private Func<HKPlotDialogWindow> StartTheTasksDialogue()
    {
        JoinAtTheQuartermaster();
        HKTaskManager.GetInstance().m_currentTaskId = 1001;
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);

        HKTaskManager.GetInstance().NpcDialogue(1);
        Func<HKPlotDialogWindow> plot = () => HKUIManager.GetInstance().GetWindow<HKPlotDialogWindow>(HKUIDefine.WindowType.PlotDialogWindow);
        RunUntil(() => plot() != null && plot().TextUiLabel.text == "勇士，欢迎来到新迦德城。");
        return plot;
    }

    // At the task's NPC the dialogue loads the task's plot level: its lines play, the second one's trap accepts the task;
    // the next dialogue's line reports its progress.
    [Fact]
    public void TheNpcDialogueAcceptsATaskAndReportsItsProgress()
    {
        Func<HKPlotDialogWindow> plot = StartTheTasksDialogue();
        plot().NextLine();
        RunUntil(() => State(1001) == HKTaskDefine.HKTaskState.UNFINISHED);
        Assert.Equal(HKTaskDefine.HKTaskState.UNFINISHED, State(1001));
        plot().NextLine();
        HKTaskManager.GetInstance().NpcDialogue(1);
        RunUntil(() => State(1001) == HKTaskDefine.HKTaskState.NoSubmit);
        Assert.Equal(HKTaskDefine.HKTaskState.NoSubmit, State(1001));
        HKSpriteManager.GetInstance().npcL = null;
    }

    // The dialogue's trap accepts the task the dialogue began with, even when the current task changes while it plays
    // (as entering the main city clears it).
    [Fact]
    public void TheNpcDialogueAcceptsItsOwnTaskWhenTheCurrentOneChanges()
    {
        Func<HKPlotDialogWindow> plot = StartTheTasksDialogue();
        HKTaskManager.GetInstance().m_currentTaskId = 0;
        plot().NextLine();
        RunUntil(() => State(1001) == HKTaskDefine.HKTaskState.UNFINISHED);
        Assert.Equal(HKTaskDefine.HKTaskState.UNFINISHED, State(1001));
        HKSpriteManager.GetInstance().npcL = null;
    }

    // Tapped, the NPC a task starts at lists it among his options by its name; the option plays the task's dialogue.
    [Fact]
    public void TheNpcDialogueListsTheTaskThatStartsThere()
    {
        HKNpcL npc = JoinAtTheQuartermaster();
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKNpcDialogueWindow dialogue = HKUIManager.GetInstance().OpenWindow<HKNpcDialogueWindow>(HKUIDefine.WindowType.NpcDialogueWindow);
        dialogue.setNpcData(npc);

        Transform option = dialogue.functionGrid.transform.Find("101");
        Assert.Equal("初到主城", option.Find("Name").GetComponent<UILabel>().text);
        UICamera.Tap(option.gameObject);
        Func<HKPlotDialogWindow> plot = () => HKUIManager.GetInstance().GetWindow<HKPlotDialogWindow>(HKUIDefine.WindowType.PlotDialogWindow);
        RunUntil(() => plot() != null && plot().TextUiLabel.text == "勇士，欢迎来到新迦德城。");
        Assert.Equal("勇士，欢迎来到新迦德城。", plot().TextUiLabel.text);
        HKSpriteManager.GetInstance().npcL = null;
    }

    // The module held back below level 2 is locked at the start, the menu's other entries named; the task's exp raises
    // the level and the server opens it.
    [Fact]
    public void AModuleLockedBelowItsLevelOpensWhenTheLevelRises()
    {
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKModuleOpenDataManager modules = HKModuleOpenDataManager.GetInstance();
        JoinGame(NewRole(), () => modules.lockModuleList.Count > 0 && State(1001) != null);
        Assert.False(modules.IsOpen(HKModuleDefine.moduleType.LiveNess));
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CityUI);
        HKMenuWindow menu = HKUIManager.GetInstance().OpenWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow);
        Assert.DoesNotContain(menu.GetComponentsInChildren<HKMenuButtonControl>(true), b => b.isOpen && b.nameLabel.text == "");

        HKRequestManager.getInstance().TaskAccept(1001);
        HKRequestManager.getInstance().TaskProgressSubmit(1001);
        HKRequestManager.getInstance().TaskFinishSubmit(1001);
        RunUntil(() => modules.IsOpen(HKModuleDefine.moduleType.LiveNess));
        Assert.True(modules.IsOpen(HKModuleDefine.moduleType.LiveNess));
        Assert.Contains(HKModuleDefine.moduleType.LiveNess, modules.waitShowEffectList);
    }

    // The task's exp raises a 暗影 to level 2, which opens 暗刃风暴 and 幽影突刺: the role learns them and the skill window's
    // rows show them at Lv.1, no longer 「Lv.2解锁」.
    [Fact]
    public void ALevelATaskReachesOpensItsSkills()
    {
        HKSpellNetData spells = HKSpellNetData.GetInstance();
        spells.ClearData();
        HKSpellDataManager.GetInstance().LoadAllSpellData(null);
        HKSpellLocalDataManager.GetInstance().LoadAllSpellAllLocalData(null);
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        Role me = NewRole();
        JoinGame(me, () => spells.m_spellData.ContainsKey(2010) && State(1001) != null);

        HKRequestManager.getInstance().TaskAccept(1001);
        HKRequestManager.getInstance().TaskProgressSubmit(1001);
        HKRequestManager.getInstance().TaskFinishSubmit(1001);
        RunUntil(() => me.Level == 2 && spells.m_spellData.ContainsKey(2012));
        lock (server.World)
        {
            Assert.Equal(new[] { 2011, 2012 }, me.Skills.Select(k => k[0]).Where(id => id > 2010));
        }
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKSpellLayer layer = HKUIManager.GetInstance().OpenWindow<HKSkillLayerWindowManager>(HKUIDefine.WindowType.SkillWindow)
            .m_SpellLayer.GetComponent<HKSpellLayer>();
        Assert.Equal("[C7E8EF]暗刃风暴[-][5E7479]Lv.[-][C7E8EF]1[-]", layer.m_spellItemDic[2011].m_nameLabel.text);
        Assert.Equal("[C7E8EF]幽影突刺[-][5E7479]Lv.[-][C7E8EF]1[-]", layer.m_spellItemDic[2012].m_nameLabel.text);
        spells.ClearData();
    }

    // A finished task adds its liveness; the box those points reach is taken once, with its goods (liveness_box.json).
    [Fact]
    public void AFinishedTasksLivenessOpensABoxTakenOnce()
    {
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        HKLiveNessBoxDataManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKLiveNessNetData liveness = HKLiveNessNetData.GetInstance();
        JoinGame(NewRole(), () => State(1001) != null);
        Assert.Equal(-1, liveness.WhetherGetRewardById(1));

        HKRequestManager.getInstance().TaskAccept(1001);
        HKRequestManager.getInstance().TaskProgressSubmit(1001);
        HKRequestManager.getInstance().TaskFinishSubmit(1001);
        RunUntil(() => liveness.m_currentLiveNessValue == 20);
        Assert.Equal(1, liveness.WhetherGetRewardById(1));
        int potions = HKRoleItemManager.GetInstance().getCountByItemModelId(30001);
        HKRequestManager.getInstance().LiveNessGetReward(1);
        RunUntil(() => liveness.WhetherGetRewardById(1) == 0);
        Assert.Equal(0, liveness.WhetherGetRewardById(1));
        Assert.Equal(potions + 1, HKRoleItemManager.GetInstance().getCountByItemModelId(30001));
        Assert.Equal(-1, liveness.WhetherGetRewardById(2));
    }

    // Two mall buys, a guild altar donation and a world boss entry count their liveness rows (商城购物, 公会祭坛, 世界Boss)
    // and add their points, each row once, as its done count in liveness.json; a relogin keeps the rows' counts.
    [Fact]
    public void AMallBuyAnAltarDonationAndAWorldBossEntryCountTheirLivenessOnce()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKLiveNessNetData liveness = HKLiveNessNetData.GetInstance();
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => HKGuildNetData.GetInstance().guildId > 0);

        HKRequestManager.getInstance().BuyShopItem(101, 1);
        HKRequestManager.getInstance().BuyShopItem(101, 1);
        HKRequestManager.getInstance().GuildDonation(1);
        HKRequestManager.getInstance().reqApplayEnterWorldBossScene();
        RunUntil(() => liveness.GetActiveDoneCountById(2) == 1 && liveness.m_currentLiveNessValue == 40);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 2, 3, 4 }.Select(liveness.GetActiveDoneCountById));
        Assert.Equal(40, liveness.m_currentLiveNessValue);

        // Logged in again, the liveness data cleared as the game's relogin clears it: the login brings the rows' counts back.
        HKNetManager.GetInstance().closeServer();
        liveness.ClearData();
        JoinGame(me, () => liveness.GetActiveDoneCountById(2) == 1);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 2, 3, 4 }.Select(liveness.GetActiveDoneCountById));
        HKGuildNetData.GetInstance().ResetGuildInfo();
    }

    // The carnival's first day: both of its login tasks' rewards are taken; the second day's is refused on day 1.
    [Fact]
    public void CarnivalRewardsOfTheDayAreTakenALaterDaysRefused()
    {
        HKTaskDailyManager.GetInstance().LoadAllData(null);
        Role me = NewRole();
        JoinGame(me, () => HKTaskManager.GetInstance().m_taskDic.Count > 0);
        HKRequestManager.getInstance().reqOpenOrCloseView(true);
        RunUntil(() => HKActivityDataManager.GetInstance().Carnival_ToDay == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKCarnivalWindow window = HKUIManager.GetInstance().OpenWindow<HKCarnivalWindow>(HKUIDefine.WindowType.CarnivalWindow);
        Assert.Equal(9001, window.item1.Data.taskId);
        UICamera.Tap(window.item1.getBtn.gameObject);
        UICamera.Tap(window.item2.getBtn.gameObject);
        RunUntil(() => me.CarnivalTaken.Count == 2 && window.item2.yetGO.activeSelf);
        Assert.True(window.item1.yetGO.activeSelf && window.item2.yetGO.activeSelf);

        UICamera.Tap(window.cacheMainTabList[1].gameObject);
        Assert.Equal(9003, window.item1.Data.taskId);
        UICamera.Tap(window.item1.getBtn.gameObject);
        PumpUntil(() => false, 300, true);
        Assert.False(window.item1.Data.taskDailyData.isComplete);
        Assert.Equal(2, me.CarnivalTaken.Count);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.CarnivalWindow, true);
    }

    // The daily task (task_daily.json's 商城购物, listed for the task window's 日常 tab) is counted by a mall buy; its reward
    // taken gives its 500 gold, and no daily task is left listed.
    [Fact]
    public void AMallBuyCountsTheDailyTaskWhoseRewardIsTaken()
    {
        HKTaskDailyManager.GetInstance().LoadAllData(null);
        HKTaskDailyDataManager daily = HKTaskDailyDataManager.GetInstance();
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKTaskManager.GetInstance().m_taskDic.Count > 0);
        HKRequestManager.getInstance().reqOpenOrCloseView(true);
        RunUntil(() => daily.taskDailyData != null && daily.GetTaskDailyList(0, 0).Count == 1);
        Assert.Equal("商城购物", daily.GetTaskDailyList(0, 0)[0].name);

        HKRequestManager.getInstance().BuyShopItem(101, 1);
        RunUntil(() => daily.HasFinished(0));
        var hero = HKSpriteManager.GetInstance().Hero.Data;
        int gold = hero.gold;
        HKRequestManager.getInstance().reqGetTaskDailyReward(9101);
        RunUntil(() => daily.GetTaskDailyList(0, 0).Count == 0);
        Assert.Equal(gold + 500, (int)hero.gold);
        Assert.Empty(daily.GetTaskDailyList(0, 0));
    }

    // The task target reached is taken from its window, the next one is shown; its button, before its level, closes the window.
    [Fact]
    public void ATaskTargetIsTakenAndTheNextOneWaitsForItsLevel()
    {
        HKTaskTargetDataManager target = HKTaskTargetDataManager.GetInstance();
        Role me = NewRole();
        HKTaskTargetWindow window = OpenTaskTarget(me);
        Assert.Equal("进入新迦德城(1/1)", window.m_taskDes.text);
        UICamera.Tap(window.OkBtn.gameObject);
        RunUntil(() => me.Target == 1 && window.m_taskDes.text == "等级达到3级(1/3)");
        Assert.Equal("等级达到3级(1/3)", window.m_taskDes.text);
        Assert.False(target.m_canGetReward);

        UICamera.Tap(window.OkBtn.gameObject);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(1, me.Target);
    }

    // At level 3 the first target's progress stops at the level it asks; the last one taken closes the window, and its
    // reward's answer (-100852) is handled without an error.
    [Fact]
    public void TheLastTaskTargetTakenClosesTheWindow()
    {
        Role me = NewRole();
        me.Level = 3;
        HKTaskTargetWindow window = OpenTaskTarget(me);
        Assert.Equal("进入新迦德城(1/1)", window.m_taskDes.text);
        UICamera.Tap(window.OkBtn.gameObject);
        RunUntil(() => window.m_taskDes.text == "等级达到3级(3/3)");
        TextWriter stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        try
        {
            UICamera.Tap(window.OkBtn.gameObject);
            RunUntil(() => !window.gameObject.activeSelf);
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(2, me.Target);
        Assert.DoesNotContain("-100852", errors.ToString());
    }

    // A task's step (-100802) lets the client mark the novice task 18 done (100833) once no daily task is listed (the day's
    // one done and taken); the city's guide entry opens the guide window, whose row's 领取 (100832) gives the row's 500 gold
    // and 10 diamonds and ends the list.
    [Fact]
    public void ANoviceTaskMarkedDoneIsClaimedFromTheGuideWindow()
    {
        Role me = NewRole();
        try
        {
            JoinCity(me);
            // The day's sign-in window, which the city opens first, closed: the city comes back.
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.SignInWindow));
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.SignInWindow);
            Table_TaskNovice task = HKTaskNoviceDataManager.GetInstance().GeTaskNoviceModelById(18);
            Assert.Equal(Table_TaskNovice.TaskNoviceState.ToDo, task.m_taskState);
            // The day's daily task done (a mall buy) and its reward taken: none is left listed.
            HKRequestManager.getInstance().BuyShopItem(101, 1);
            RunUntil(() => HKTaskDailyDataManager.GetInstance().HasFinished(0));
            HKRequestManager.getInstance().reqGetTaskDailyReward(9101);
            RunUntil(() => HKTaskDailyDataManager.GetInstance().GetTaskDailyList(0, 0).Count == 0);
            HKRequestManager.getInstance().TaskAccept(1001);
            RunUntil(() => task.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward);

            var city = HKUIManager.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity);
            UICamera.Tap(city.m_quickTaskOfGuideObject);
            var window = HKUIManager.GetInstance().GetWindow<HKTaskGuideWindowManager>(HKUIDefine.WindowType.GuideTaskWindow);
            HKTaskGuideLayer list = window.m_taskGuideObject.GetComponent<HKTaskGuideLayer>();
            HKTaskGuideListItem row = list.m_grid.GetComponentInChildren<HKTaskGuideListItem>();
            RunUntil(() => row.m_getRewardButton.onClick.Count > 0);
            var hero = HKSpriteManager.GetInstance().Hero.Data;
            int gold = hero.gold;
            int diamonds = hero.GetAllDiamond();
            UICamera.Tap(row.m_getRewardButton.gameObject);
            RunUntil(() => list.m_nullDataTip.activeSelf);
            Assert.Equal(Table_TaskNovice.TaskNoviceState.Finish, task.m_taskState);
            Assert.Equal((gold + 500, diamonds + 10), ((int)hero.gold, hero.GetAllDiamond()));
            Assert.True(list.m_nullDataTip.activeSelf);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // In the city the 初到主城 hand-in's popups (the award, the level-up window, the module level 2 opens, then its skills,
    // which close themselves) come one at a time; once the last is closed the joystick is back, and the hero walks under it.
    [Fact]
    public void TheJoystickIsBackOnceTheAwardsWindowsAreClosed()
    {
        Role me = NewRole();
        HKUIManager ui = HKUIManager.GetInstance();
        try
        {
            JoinCity(me);
            RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.SignInWindow));
            ui.CloseWindow(HKUIDefine.WindowType.SignInWindow);
            HKRequestManager.getInstance().TaskAccept(1001);
            HKRequestManager.getInstance().TaskProgressSubmit(1001);
            TapUntilClosed(HKUIDefine.WindowType.TaskAwardWindow, () => ui.GetWindow<HKTaskAwardWindow>(HKUIDefine.WindowType.TaskAwardWindow).m_getAwardButton);
            TapUntilClosed(HKUIDefine.WindowType.PlayerLevelUpgrade, () => ui.GetWindow<HkPlayerLevelUpgradeWindow>(HKUIDefine.WindowType.PlayerLevelUpgrade).m_bgSp.gameObject);
            TapUntilClosed(HKUIDefine.WindowType.ModuleOpenWindow, () => ui.GetWindow<HKModuleOpenWindow>(HKUIDefine.WindowType.ModuleOpenWindow).mask_sp.gameObject);
            PumpUntil(() => HKJoystickManager.GetInstance().isOpen(), 10000, true);
            Assert.True(HKJoystickManager.GetInstance().isOpen());

            Transform hero = HKSpriteManager.GetInstance().Hero.HKTransform;
            float z = hero.position.z;
            ((EasyJoystick)UnityEngine.Object.FindObjectOfType(typeof(EasyJoystick))).Drag(new Vector2(0, -1), 10);
            PumpUntil(() => false, 400, true);
            Assert.True(hero.position.z < z - 1f);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // A 漠巫's 经验丹 (150 exp each) raise it to level 2, then in the same session to level 5: its 自动战斗 unlock window
    // shows first, as 活跃度's did at level 2; once it and the level-up window are closed, the joystick is back.
    [Fact]
    public void ALaterLevelsModuleWindowShowsAndTheJoystickIsBackAfterIt()
    {
        Role me = NewRole(occupation: 101);
        HKUIManager ui = HKUIManager.GetInstance();
        try
        {
            JoinCity(me);
            RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.SignInWindow));
            ui.CloseWindow(HKUIDefine.WindowType.SignInWindow);
            short pills = HKRoleItemManager.GetInstance().getItemDataLById(30201)[0].postion;
            foreach (var (count, module) in new[] { ((short)1, "活跃度"), ((short)19, "自动战斗") })
            {
                HKRoleItemManager.GetInstance().reqUseItem(pills, count);
                RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.ModuleOpenWindow));
                Assert.True(ui.IsOpen(HKUIDefine.WindowType.ModuleOpenWindow));
                HKModuleOpenWindow open = ui.GetWindow<HKModuleOpenWindow>(HKUIDefine.WindowType.ModuleOpenWindow);
                Assert.Equal("[5e7479]恭喜您,开启了[77e8ef]" + module + "[-][-]", open.funLabel1.text);
                TapUntilClosed(HKUIDefine.WindowType.ModuleOpenWindow, () => open.mask_sp.gameObject);
                TapUntilClosed(HKUIDefine.WindowType.PlayerLevelUpgrade, () => ui.GetWindow<HkPlayerLevelUpgradeWindow>(HKUIDefine.WindowType.PlayerLevelUpgrade).m_bgSp.gameObject);
                PumpUntil(() => HKJoystickManager.GetInstance().isOpen(), 10000, true);
                Assert.True(HKJoystickManager.GetInstance().isOpen());
            }
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The popup tapped as a user taps it, until it closes (the award's button once its window has started, the level-up
    // window's once its bar has filled).
    private static void TapUntilClosed(HKUIDefine.WindowType type, Func<GameObject> button)
    {
        RunUntil(() => HKUIManager.GetInstance().IsOpen(type));
        PumpUntil(() => { UICamera.Tap(button()); return !HKUIManager.GetInstance().IsOpen(type); }, 10000, true);
    }

    // The role joined and the task target's window opened over the common root.
    private HKTaskTargetWindow OpenTaskTarget(Role me)
    {
        JoinGame(me, () => HKTaskTargetDataManager.GetInstance().m_showTaskTarget);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKTaskTargetWindow window = HKUIManager.GetInstance().OpenWindow<HKTaskTargetWindow>(HKUIDefine.WindowType.Task_TargetWindow);
        RunUntil(() => window.OkBtn.onClick.Count > 0);
        return window;
    }
}
