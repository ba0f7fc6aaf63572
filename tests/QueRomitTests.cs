using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The dice dungeon (梅罗密室) against the server stand-in: reached from the 秘境探险 group's card, its window shows the room
/// and the dice left (101601), sells a die for count_diamond's price within the VIP row's allowance (100606), enters (101602: the 20 cells, events of each kind its triggers
/// read with the chest last, and the first number), and a throw (101603) moves by that number, pays a die and queues the next
/// number. Room 5's cell 20 leads to room 6 (101606), whose
/// cell 20 opens the finish window with the buff the stand-in gives.
/// </summary>
public class QueRomitTests : TestGame
{
    [Fact]
    public void TheWindowShowsTheDiceAndAThrowMovesByTheNumberGiven()
    {
        Role me = NewRole(occupation: 0);
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKVipDataManager.GetInstance().LoadAllData(null);
        HKCountDiamondModelManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        RunUntil(() => Time.time > 1f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("45").gameObject);
        var city = HKUIManager.GetInstance().GetWindow<HKUIQueRomitCityWindow>(HKUIDefine.WindowType.QueromitCityWindow);
        RunUntil(() => city.DiceNum.Value.text == "40");
        Assert.Equal("1", city.CurrentLevel.Value.text);
        Assert.Equal("40", city.DiceNum.Value.text);

        city.OnBuyDice();
        HKBuySpConfirmUI buy = HKDialogTools.GetInstance().buySpConfirmUI;
        Assert.Contains("是否花费[77e8ef]10[-]钻石购买1个骰子", buy.msgLabel.text);
        Assert.Contains("今日还有[77e8ef]3[-]次", buy.msgLabel.text);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(buy.buyBtn.gameObject);
        RunUntil(() => city.DiceNum.Value.text == "41" && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() == 40);
        Assert.Equal(40, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());

        QueRomitManager dungeon = QueRomitManager.GetInstance();
        city.OnEnterButton();
        RunUntil(() => dungeon.Map.Nodes.Count == 20);
        // The cells hold room_task's events, each read by the trigger QueRomitFactory makes for its kind: more than one kind
        // drawn, the chest (EndBox) last; and each kind the factory makes has a row.
        HKRoomTaskManager.GetInstance().LoadAllData();
        var cells = dungeon.Map.Nodes.Select(n => HKRoomTaskManager.GetInstance().GetQueromitModelById(n.TriggerId)).ToList();
        Assert.All(cells, c => Assert.True(QueRomitFactory.GetQrTrigger((QueRomitDefine.QRLogicTriggerType)c.logic_type).Init(c)));
        Assert.Equal((int)QueRomitDefine.QRLogicTriggerType.EndBox, cells[19].logic_type);
        Assert.True(cells.Take(19).Select(c => c.logic_type).Distinct().Count() > 1);
        var rows = Resources.Load<HKTableRoomTaskModel>("DataBaseTables/room_task").Datas;
        foreach (QueRomitDefine.QRLogicTriggerType kind in System.Enum.GetValues(typeof(QueRomitDefine.QRLogicTriggerType)))
        {
            Assert.Contains(rows, r => r.logic_type == (int)kind && QueRomitFactory.GetQrTrigger(kind).Init(r));
        }
        int first = dungeon.Map.NextNumber;
        dungeon.Map.CurrentIndex += first;
        HKRequestManager.getInstance().reqApplayQueRomitDice(0);
        RunUntil(() => dungeon.Map.CurrentNumber == first);
        Assert.Equal(first, me.QrIndex);
        Assert.Equal(me.QrNext, dungeon.Map.NextNumber);
        Assert.Equal(40, dungeon.Map.RemainingNumber);
        dungeon.Map = null;
        // The dungeon's level load, begun by the map and left unfinished here, would turn the next test's away.
        typeof(HKLoadSceneManager).GetField("IsLoadSceneProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    [Fact]
    public void ADieBoughtBeforeALoginLeavesTheNextPriceAfterIt()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            me.DiamondBought[1] = 1;
        }
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKVipDataManager.GetInstance().LoadAllData(null);
        HKCountDiamondModelManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("45").gameObject);
        var city = HKUIManager.GetInstance().GetWindow<HKUIQueRomitCityWindow>(HKUIDefine.WindowType.QueromitCityWindow);
        RunUntil(() => city.DiceNum.Value.text == "40");

        // The second die of the day: count_diamond's 20, two of the VIP 0 row's three left, and 20 taken.
        city.OnBuyDice();
        HKBuySpConfirmUI buy = HKDialogTools.GetInstance().buySpConfirmUI;
        Assert.Contains("是否花费[77e8ef]20[-]钻石购买1个骰子", buy.msgLabel.text);
        Assert.Contains("今日还有[77e8ef]2[-]次", buy.msgLabel.text);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(buy.buyBtn.gameObject);
        RunUntil(() => city.DiceNum.Value.text == "41" && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() == 30);
        Assert.Equal(30, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
    }

    [Fact]
    public void Room5sLastCellLeadsToRoom6WhoseLastCellOpensTheFinishWindow()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            me.QrRoom = 5;
            me.QrIndex = 17;
        }
        QueRomitManager dungeon = QueRomitManager.GetInstance();
        try
        {
            Enter(me, dungeon);
            // Each die struck (the attack button) once it stands, each cell's grade closed, until the finish window (at most 600 s
            // of the game: the cells' fights run up to 30 s).
            var dice = typeof(QueRomitManager).GetField("currentDice", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int frame = 0; frame < 12000 && !HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.QueRomitFinishWindow); frame++)
            {
                HKNetManager.GetInstance().Update();
                EngineLoop.RunFrame(0.05f);
                Thread.Sleep(1);
                var die = dice.GetValue(dungeon) as HKSpriteL;
                GameObject attack = GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/FightButton(Clone)/Attack");
                if (die != null && !die.IsDead() && attack != null && frame % 10 == 0)
                {
                    UICamera.Tap(attack);
                }
                GameObject grade = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.GradeWindow, false);
                if (grade != null && grade.activeSelf)
                {
                    UICamera.Tap(grade.transform.FindChild("Back").gameObject);
                }
            }
            var finish = HKUIManager.GetInstance().GetWindow<HKUIQueRomitFinishWindow>(HKUIDefine.WindowType.QueRomitFinishWindow);
            Assert.Equal("梅罗密室通关", finish.Des.text);
            Assert.Equal(6, dungeon.Map.CurrentRoomLevel);
            lock (server.World)
            {
                Assert.Equal(6, me.QrRoom);
                Assert.Equal(20, me.QrIndex);
            }
        }
        finally
        {
            dungeon.Map = null;
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    /// <summary>A level-up in the dice scene is shown back in the city: room 2's events give 100 exp each (level 2, then 100
    /// of 400 more), and the level-up window there runs from level 1 to 2 with its stats, its bar ending on the hero's exp.</summary>
    [Fact]
    public void ALevelUpInTheDiceSceneIsShownBackInTheCity()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            me.QrRoom = 2;
        }
        QueRomitManager dungeon = QueRomitManager.GetInstance();
        try
        {
            Enter(me, dungeon);
            // The scene, its piece and its window (up to 40 s of the game).
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.QueRomitWindow), 60000, true);
            // Two cells' events done, as their triggers tell the server (101604).
            HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
            HKRequestManager.getInstance().reqQueRomitTriggerFinish(dungeon.Map.Nodes[0].TriggerId, "");
            RunUntil(() => hero.level == 2);
            HKRequestManager.getInstance().reqQueRomitTriggerFinish(dungeon.Map.Nodes[1].TriggerId, "");
            RunUntil(() => hero.curr_exp == 100);
            Assert.Equal((2, 100L), ((int)hero.level, (long)hero.curr_exp));

            dungeon.QuitScene();
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.PlayerLevelUpgrade), 20000, true);
            var window = HKUIManager.GetInstance().GetWindow<HkPlayerLevelUpgradeWindow>(HKUIDefine.WindowType.PlayerLevelUpgrade);
            // Its bar run through (the tip to click shown).
            PumpUntil(() => window.clickTipLabel.alpha == 1f, 20000, true);
            Assert.Equal(("[5e7479]Lv.[-][77e8ef]2[-]", "经验 100/400"), (window.m_level_now.text, window.expLabel.text));
            Assert.NotEqual("", window.m_Attack.text);
            Assert.NotEqual("", window.m_addAttack.text);
        }
        finally
        {
            dungeon.Map = null;
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    /// <summary>The hero's copy (HeroImage) bans the revive window while it fights; when its time runs out the ban is lifted, so
    /// a later death in the dungeon offers the revive window again.</summary>
    [Fact]
    public void TheCopysTimeRunningOutLiftsTheReviveWindowsBan()
    {
        Role me = NewRole(occupation: 0);
        QueRomitManager dungeon = QueRomitManager.GetInstance();
        try
        {
            Enter(me, dungeon);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.QueRomitWindow), 60000, true);
            HKRoomTaskManager.GetInstance().LoadAllData();
            var row = Resources.Load<HKTableRoomTaskModel>("DataBaseTables/room_task").Datas
                .First(r => r.logic_type == (int)QueRomitDefine.QRLogicTriggerType.HeroImage);
            QueRomitTriggerBase copy = QueRomitFactory.GetQrTrigger(QueRomitDefine.QRLogicTriggerType.HeroImage);
            Assert.True(copy.Init(row));
            copy.Enter();
            Assert.True(HKUIManager.GetInstance().IsBan(HKUIDefine.WindowType.RebornWindow));

            copy.TimeEnd();
            Assert.False(HKUIManager.GetInstance().IsBan(HKUIDefine.WindowType.RebornWindow));
        }
        finally
        {
            dungeon.Map = null;
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The role joined and the dungeon entered from its city window.
    private void Enter(Role me, QueRomitManager dungeon)
    {
        JoinCity(me);
        // The behaviour the experience level's guide gives a new role's hero (HKGuideExperienceHelper.GuideExperience), which
        // the cells' fights read.
        HKSpriteManager.GetInstance().Hero.Behavior = new HKAi_Behavior(HKSpriteManager.GetInstance().Hero);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        dungeon.OnOpenCityWindow();
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.QueromitCityWindow));
        HKUIManager.GetInstance().GetWindow<HKUIQueRomitCityWindow>(HKUIDefine.WindowType.QueromitCityWindow).OnEnterButton();
    }
}
