using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The mercenary dungeon against the server stand-in: opened from the menu at the dungeon level the login brings, a
/// mercenary placed in the first room (101237), dragged to another cell (101229), the dungeon upgraded for 300 gold (101222),
/// the gold it earned gathered (101241, by its room 101240, by touching it 101223), a diamond chest it brought taken (101245)
/// and the mercenary taken out (101238); a trap placed from the room's row (101237) and brought back by the login (-101224); the
/// output ranking (101231), the score list (101244), a role found by name (101235) for a 定位令 bought from its shop row
/// (101807); a match offering a role with the label most given to it and its gold boxes' loot (101228); and another role's dungeon attacked (101225) from the own one: its level (GuanQiaConfig_10000) brings
/// each room's mercenaries in turn (a room with none falls at once), the turned hero kills them (101227), the gold boxes are
/// looted and the result paid (101226), the label left on the defender's report (101242) after an empty choice is refused.
/// </summary>
public class DungeonTests : TestGame
{
    // What the dungeon's tests leave: the client's dungeon and mercenary data, the levels the example fills, the tables.
    public override void Dispose()
    {
        HKDungeonNetData.GetInstance().ClearData();
        HKMercenNetData.GetInstance().m_mercenNetData.Clear();
        HKMercenNetData.GetInstance().ClearData();
        EngineLoop.levelLoaded = null;
        Resources.UnloadUnusedAssets();
        HKSpritePropertyDefine.PropertyType.Clear();
        base.Dispose();
    }

    [Fact]
    public void AMercenaryPlacedInARoomIsMovedEarnsGoldGatheredByRoomOrByTouchAndIsTakenOut()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        JoinCity(me);
        var window = OpenDungeon();
        var deploy = window.m_modelDeployObject.GetComponent<HKDragObjectManager>();

        UICamera.Tap(deploy.m_roomIconButtonParent.transform.Find("RoomButton_1").gameObject);
        UICamera.Tap(deploy.m_advenceListContent.GetItem(0).gameObject);
        RunUntil(() => deploy.m_deployObject.activeSelf);
        UICamera.Tap(deploy.m_deployButton.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().GetMercenBaseDataById(1).m_roomId == 1);
        Assert.Equal(new long[] { 0, 1, 1 }, me.DungeonModels[0][..3]);
        // Still chosen, it is dragged from its cell (row 4, column 5) to row 3, column 4 (101229).
        Touch("DragCells/Room1/DragCell_41 DragCells/Room1/DragCell_31", 20);
        RunUntil(() => me.DungeonModels[0][3] == 3);
        Assert.Equal(new long[] { 3, 4 }, me.DungeonModels[0][3..5]);

        UICamera.Tap(deploy.m_backCityButton.gameObject);
        // Room 1's count opens the room's list: the mercenary placed there.
        UICamera.Tap(deploy.m_m_deployNumProButtonDic[1]);
        Assert.Equal("火枪手", window.m_mercenListInfoObject.GetComponent<HKDungeonMercenListInfo>().m_mercenItemList[0].m_mercenNameLabel.text);
        UICamera.Tap(window.m_upgradeButtonObject);
        UICamera.Tap(window.m_upgradeObject.GetComponent<HKDungeonUpgradeLayer>().m_dungeonUpgradeItems[1].m_upgradeButton);
        RunUntil(() => HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel == 2);
        Assert.Equal(2, me.DungeonLevel);
        Assert.Equal(700, me.Gold);

        // Placed 90 s ago, it earned its row's 300 a quarter hour (the 1200 / 小时 its windows show) for 90 s: 30 gold.
        me.DungeonModels[0][5] = World.Now - 90000;
        UICamera.Tap(window.m_closeUpgradeLayer);
        UICamera.Tap(window.m_gatherButton);
        RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.gold == 730);
        Assert.Equal(730, me.Gold);

        // What it earned (its 1000 at most) comes with the reports (101230): room 1's gather button pays the room (101240).
        HKDungeonModelBaseData placed = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(0, 1);
        me.DungeonModels[0][5] -= 10000000;
        UICamera.Tap(window.m_battleInfoButton.gameObject);
        RunUntil(() => deploy.m_gatherButtonOfRoomDic[1].activeSelf);
        UICamera.Tap(deploy.m_gatherButtonOfRoomDic[1]);
        RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.gold == 1730);
        Assert.Equal(1730, me.Gold);

        // While it earns, a heartbeat brings a diamond chest (-101246) 10 s after the last; a tap takes it (101245): its 10
        // diamonds, and it is gone.
        me.DungeonChestAt -= 10000;
        PumpUntil(() => deploy.m_getDiamondSurpriseButtons.Any(b => b.activeSelf), 10000, true);
        GameObject chest = Assert.Single(deploy.m_getDiamondSurpriseButtons);
        int diamonds = me.Diamond;
        UICamera.Tap(chest);
        RunUntil(() => !chest.activeSelf);
        Assert.Equal(diamonds + 10, me.Diamond);
        Assert.Equal(diamonds + 10, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());

        // In the room, where the drag left it, a touch chooses it and pays what it earned (101223; a first touch clears the
        // choice the drag left); taken out (101238), it is free again.
        me.DungeonModels[0][5] -= 10000000;
        UICamera.Tap(window.m_battleInfoButton.gameObject);
        RunUntil(() => placed.m_gold == 1000);
        UICamera.Tap(deploy.m_roomIconButtonParent.transform.Find("RoomButton_1").gameObject);
        Touch("DragCells/Room1/DragCell_31", 3);
        RunUntil(() => deploy.m_dragCellItemManager.m_dragModelObject == null);
        Touch("DragCells/Room1/DragCell_31", 3);
        RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.gold == 2730 && deploy.m_checkObject.activeSelf);
        Assert.Equal(2730, me.Gold);
        UICamera.Tap(deploy.m_removeModeInDungeonButton.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().GetMercenBaseDataById(1).m_roomId == 0);
        Assert.Empty(me.DungeonModels);
    }

    [Fact]
    public void ATrapChosenFromTheRoomsTrapRowIsPlacedWithItsOwnId()
    {
        Role me = NewRole(occupation: 0);
        JoinCity(me);
        var window = OpenDungeon();
        var deploy = window.m_modelDeployObject.GetComponent<HKDragObjectManager>();
        // Room 1's trap row (dungeon_trap's rows but the gold box), open beside the room's gold box: 齿轮 chosen and placed
        // (101237) with an id of its own after the boxes' 1 and 2.
        UICamera.Tap(deploy.m_roomIconButtonParent.transform.Find("RoomButton_1").gameObject);
        Assert.Equal(new[] { "ChiLun", "DiCi", "JiGuan" }, deploy.m_trapButtonGrid.GetComponentsInChildren<BoxCollider2D>().Select(b => b.name));
        Assert.True(deploy.m_trapButtonGrid.transform.Find("ChiLun").GetComponent<BoxCollider2D>().enabled);
        UICamera.Tap(deploy.m_trapButtonGrid.transform.Find("ChiLun").gameObject);
        RunUntil(() => deploy.m_deployObject.activeSelf);
        UICamera.Tap(deploy.m_deployButton.gameObject);
        var models = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
        RunUntil(() => models.GetModelBaseDataByTrapType(1, HKDungeonNetData.TrapType.ChiLun) != null);
        Assert.Equal(new long[] { 1, 3, 1 }, me.DungeonModels.Single()[..3]);
        Assert.Equal(2, me.DungeonModels.Single()[6]);
        Assert.NotNull(models.GetModelBaseData(1, 3).m_modelObject);
    }

    /// <summary>A room with no model stored yet (no gold box brought for it) takes its first mercenary on a cell, and the
    /// one waiting to be placed there may be dragged to another.</summary>
    [Fact]
    public void ARoomWithNoModelYetTakesItsFirst()
    {
        HKDungeonModelData models = new HKDungeonModelData();
        Assert.True(models.CanDeployModelObjectInCell(1, 4, 5, HKDungeonNetData.TrapType.None));
        Assert.True(models.CanDragModelObjectInCell(1, 4, 5, 3, 4));
    }

    [Fact]
    public void ATrapPlacedBeforeTheLoginIsInItsRoomAfterIt()
    {
        Role me = NewRole(occupation: 0);
        me.DungeonModels.Add(new long[] { 1, 3, 2, 4, 4, World.Now, 3 });
        // The login's traps (-101224) bring it with the rooms' gold boxes.
        JoinCity(me);
        HKDungeonModelBaseData trap = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(1, 3);
        Assert.Equal((2, 4, 4, HKDungeonNetData.TrapType.DiCi), (trap.m_roomId, trap.m_indexH, trap.m_indexV, trap.m_trapType));
    }

    [Fact]
    public void AMercenaryPlacedBeforeTheLoginIsInItsRoomAfterIt()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        me.DungeonModels.Add(new long[] { 0, 1, 1, 4, 5, World.Now - 10000000 });
        // The login's mercenary list (-101207) brings its place and what it earned.
        JoinCity(me);
        HKDungeonModelBaseData placed = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(0, 1);
        Assert.Equal(1, HKMercenNetData.GetInstance().GetMercenBaseDataById(1).m_roomId);
        Assert.Equal((1, 4, 5, 1000), (placed.m_roomId, placed.m_indexH, placed.m_indexV, placed.m_gold));
    }

    [Fact]
    public void TheOutputRankingListsTheRolesAtTheOwnDungeonLevelByTheGoldTheirDungeonsHold()
    {
        Role me = NewRole(occupation: 0);
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 1, 1, 4, 4, 0 });
        NewRole("c", "丙", 0).DungeonLevel = 2;
        JoinCity(me);
        var window = OpenDungeon();
        var sort = window.m_rankListObject.GetComponent<HKDungeonSortLayer>();
        UICamera.Tap(window.m_rankListInfoButton);
        RunUntil(() => sort.m_advenList.GetDataLength() > 0);
        // 青铜, the own level (101231): 乙 first with the 1000 its mercenary holds, then the own row, which offers no attack;
        // 丙's 白银 dungeon is not listed.
        var rows = sort.m_advenList.getItemList().Cast<HKDungeonSortItem>().ToList();
        Assert.Equal(new[] { ("乙", "1000", true), ("甲", "0", false) },
            rows.Select(row => (row.m_playerName.text, row.m_outputCount.text, row.m_attackButton.gameObject.activeSelf)));
        Assert.Contains("我的排名 [C7E8EF]2[-]", sort.m_desLabel.text);

        // 黄金 holds no role: the client's tip.
        UICamera.Tap(sort.m_menuButtonList[2]);
        System.Func<bool> none = () => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("此等级地牢暂无数据"));
        RunUntil(none);
        Assert.True(none());
    }

    [Fact]
    public void ADungeonFoundByItsOwnersNameIsAttackedForATicketBoughtFromItsShopRow()
    {
        Role me = NewRole(occupation: 0);
        NewRole("b", "乙", 0);
        JoinCity(me);
        var window = OpenDungeon();
        // The search asks for the shop's row of the 定位令 (101807); without one, its buy tips open with that row, and one
        // is bought for 100 gold.
        UICamera.Tap(window.Button_FindPlayerByName);
        RunUntil(() => HKShopManager.GetInstance().GetSingleShopItemModel(9406) != null);
        Type(window.m_input, "乙");
        UICamera.Tap(window.m_attackPlayerByNameButton);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.ShopBuyItemTips));
        var tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips);
        Assert.Equal("定位令", tips.m_LabelName.text);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => window.m_dingweiLingNumLabel.text == "1");
        Assert.Equal(900, me.Gold);

        // A name no other role has is refused with the client's tip; 乙's finds its dungeon (101235), offered for an attack
        // without a rematch, and the attack (101225) takes the 定位令.
        Type(window.m_input, "乙乙");
        UICamera.Tap(window.m_attackPlayerByNameButton);
        System.Func<bool> refused = () => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("角色不存在"));
        RunUntil(refused);
        Assert.True(refused());
        Assert.False(window.m_matchPlayerObject.activeSelf);
        Type(window.m_input, "乙");
        UICamera.Tap(window.m_attackPlayerByNameButton);
        RunUntil(() => window.m_matchPlayerObject.activeSelf);
        var match = window.m_matchPlayerObject.GetComponent<HKDungeonAttackLayer>();
        Assert.Equal("乙", match.m_enemyName.text);
        Assert.False(match.m_matchButton.gameObject.activeSelf);
        UICamera.Tap(match.m_attackButton.gameObject);
        RunUntil(() => HKRoleItemManager.GetInstance().getCountByItemModelId(9406) == 0);
        Assert.DoesNotContain(me.Bag, i => i.Model == 9406);
    }

    [Fact]
    public void TheScoreListRanksTheRolesThatFoughtByTheirScore()
    {
        Role me = NewRole(occupation: 0);
        Role other = NewRole("b", "乙", 0);
        other.Gold = 1000;
        NewRole("c", "丙", 0);
        // The own attack on 乙 won: 5 to the attacker, -3 to the defender; 丙 never fought.
        me.DungeonReports.Add(new[] { 1, 0, other.Id, 1, 100, 0 });
        other.DungeonReports.Add(new[] { 1, 1, me.Id, 1, 100, 0 });
        JoinCity(me);
        var window = OpenDungeon();
        var score = window.m_scoreListObject.GetComponent<HKDungeonScoreLayer>();
        UICamera.Tap(window.m_scoreListButton);
        RunUntil(() => score.m_advenList.GetDataLength() > 0);
        var rows = score.m_advenList.getItemList().Cast<HKDungeonScoreItem>().ToList();
        Assert.Equal(new[] { ("甲", "5", false), ("乙", "-3", true) },
            rows.Select(row => (row.m_playerName.text, row.m_scoreLabel.text, row.m_attackButton.gameObject.activeSelf)));
        Assert.Contains("当前积分[C7E8EF]5[-]", score.m_myselfScoreRankLabel.text);
        Assert.Contains("我的排名[C7E8EF]1[-]", score.m_myselfScoreRankLabel.text);
        // 乙's gold to loot, which its row's attack shows: its two gold boxes, as a match gives it.
        Assert.Equal(190, HKDungeonNetData.GetInstance().GetScoreDataByPlayerId(other.Id).CanLootGoldCont);
    }

    [Fact]
    public void TheMatchShowsTheLabelMostGivenToTheRoleAndTheGoldItsBoxesGive()
    {
        Role me = NewRole(occupation: 0);
        Role other = NewRole("b", "乙", 0);
        other.Gold = 1000;
        // Three defences lost by 乙: two labelled 承让承让 (2), one 不堪一击 (1).
        other.DungeonReports.Add(new[] { 1, 1, me.Id, 1, 0, 2 });
        other.DungeonReports.Add(new[] { 2, 1, me.Id, 1, 0, 1 });
        other.DungeonReports.Add(new[] { 3, 1, me.Id, 1, 0, 2 });
        JoinCity(me);
        HKDungeonLabelDataManager.GetInstance().LoadAllData();
        var window = OpenDungeon();
        UICamera.Tap(window.m_matchButton.gameObject);
        var dialog = (HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow));
        UICamera.Tap(dialog.confirmBtn.transform.parent.gameObject);
        RunUntil(() => window.m_matchPlayerObject.activeSelf);
        // 乙's impression (101228): 承让承让, twice; its gold to loot: its two gold boxes, 100 of its 1000, then 90 of the 900 left.
        var match = window.m_matchPlayerObject.GetComponent<HKDungeonAttackLayer>();
        Assert.Equal(("[ff8948]承让承让[-]", "[C7E8EF]x2[-]"), (match.m_messageLabel.text, match.m_messageNumLabel.text));
        Assert.Equal("190", match.m_coinCountLabel.text);
    }

    [Fact]
    public void TheAttackKillsTheDefendersMercenariesRoomByRoomAndLootsItsGold()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[1][0] = 1;
        Role other = NewRole("b", "乙", 0);
        other.Gold = 1000;
        other.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 2, 0, 0, 0 });
        other.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 1, 1, 4, 4, 0 });
        other.DungeonModels.Add(new long[] { 0, 2, 2, 4, 4, 0 });
        JoinCity(me);
        // The labels' table, which the game's start loads with the others (HKGameDataInit's list with arguments).
        HKDungeonLabelDataManager.GetInstance().LoadAllData();
        long gold = me.Gold;
        AttackFromOwnDungeon(other, () =>
        {
            // Room 1's mercenary once: the own dungeon's trap that its level load destroys brings none (the attack's does);
            // with its stats as the defender's mercenary list has them (mercen 1001 at level 2: twice its row's).
            HKMercenL mercen = Assert.Single(Object.FindObjectsOfType<HKMercenL>());
            Assert.Equal(new[] { 1000, 100, 40 }, new[] { (int)mercen.Data.hp_max, (int)mercen.Data.attack, (int)mercen.Data.defence });
            // Its head label in the enemy colour with that level.
            Assert.Equal("[AA1236]火枪手Lv.2", mercen.ui.nameLabel.text);
        });
        // Each room's mercenary (the 1000 gold it earned at most) then its gold box (a tenth of the defender's gold) looted: 2190 in all,
        // paid with the result (101226), which both roles keep.
        PumpUntil(() => HKSpriteManager.GetInstance().Hero.Data.gold == gold + 2190, 5000, true);
        Assert.Equal(gold + 2190, me.Gold);
        Assert.Equal(810, other.Gold);
        Assert.Equal(new[] { 1, me.Id, 1, 2190, 0 }, other.DungeonReports.Single()[1..]);
        Assert.Equal("2/2", HKUIManager.GetInstance().GetWindow<HKDungeonAttackProgressWindow>(HKUIDefine.WindowType.DungeonAttackProgressWindow).m_attackProgress.text);

        // The grade's back opens the label window: confirming with no label is refused (it stays, nothing is sent), the
        // first label is left on the defender's report (101242), and the own dungeon loads.
        var grade = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow);
        PumpUntil(() =>
        {
            UICamera.Tap(grade.m_backMainCityButton);
            return HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonMessageWindow);
        }, 10000, true);
        var message = HKUIManager.GetInstance().GetWindow<HKDungeonMessageWindowManager>(HKUIDefine.WindowType.DungeonMessageWindow);
        UICamera.Tap(message.m_confirmButton);
        PumpUntil(() => false, 1000, true);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonMessageWindow));
        Assert.Equal(0, other.DungeonReports[0][5]);
        UICamera.Tap(message.m_toggleLabelList[0]);
        UICamera.Tap(message.m_confirmButton);
        PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonWindow), 20000, true);
        Assert.Equal(1, other.DungeonReports[0][5]);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonWindow));
    }

    [Fact]
    public void AnEmptyRoomFallsAtOnceAndTheAttackGoesOnToTheNextRoom()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[1][0] = 1;
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 2, 2, 4, 4, 0 });
        JoinCity(me);
        // Room 1 holds only its gold box: it falls as the hero enters, the camera shows the box, and room 2 comes; the
        // level's header names the dungeon, and its load found the level's scene config (without it, 无法获取场景配置信息
        // stops the load's resources step, which leaves isResourceLoad set).
        AttackFromOwnDungeon(other, () => { });
        Assert.Equal("2/2", HKUIManager.GetInstance().GetWindow<HKDungeonAttackProgressWindow>(HKUIDefine.WindowType.DungeonAttackProgressWindow).m_attackProgress.text);
        Assert.Equal(new[] { 1, me.Id, 1 }, other.DungeonReports.Single()[1..4]);
        Assert.Equal("暗影地牢", HKUIManager.GetInstance().GetWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo).sceneNameLabel.text);
        Assert.False(HKLoadSceneManager.GetInstance().isResourceLoad);
    }

    [Fact]
    public void TheAttackOffersOnlyTheFormsTheRoleOwns()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[2][0] = 1;
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 1, 1, 4, 4, 0 });
        JoinCity(me);
        // Only the thunder form is the role's: the window shows the fire form's button locked (it takes no tap), and the
        // thunder one turns the hero.
        var turn = Attack(other);
        string forms = UIDisplay.Show("HKUI Root(2D)/GuanQiaUI(Clone)/BianShenControlWindow(Clone)/SelectElment");
        Assert.DoesNotContain("SelectElment/Fire  [click]", forms);
        Assert.Contains("SelectElment/Thunder  [click]", forms);
        PumpUntil(() =>
        {
            UICamera.Tap(turn.SelectElmentWindow.transform.Find("Thunder").gameObject);
            return HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.FightButton);
        }, 10000, true);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.FightButton));
    }

    // The attack as the dungeon window starts it, by a role entered from the role list (JoinCity): the forms offered (Attack),
    // the check once the first mercenary is in, the fire form chosen, then the normal attack at a live mercenary now and then
    // until the grade opens.
    private static void AttackFromOwnDungeon(Role other, System.Action firstMercen)
    {
        var turn = Attack(other);
        firstMercen();
        PumpUntil(() =>
        {
            UICamera.Tap(turn.SelectElmentWindow.transform.Find("Fire").gameObject);
            return HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.FightButton);
        }, 10000, true);
        var buttons = HKUIManager.GetInstance().GetWindow<HKUISkillControlWindow>(HKUIDefine.WindowType.FightButton);
        int frame = 0;
        PumpUntil(() =>
        {
            var mercen = HKSpriteManager.GetInstance().OthermerMercenLs.Values.FirstOrDefault(m => m.Data.hp > 0);
            if (frame++ % 50 == 0 && mercen != null)
            {
                // Each room's mercenary fought shows its head display (room 2's too): its name in the enemy colour with its level.
                Assert.True(mercen.ui.nameLabel.gameObject.activeInHierarchy, mercen.ui.nameLabel.text);
                Assert.Matches(@"^\[AA1236\].+Lv\.\d+$", mercen.ui.nameLabel.text);
                HKSpriteManager.GetInstance().Hero.HKTransform.LookAt(mercen.HKTransform);
                UICamera.Tap(buttons.skillsObject.First(b => b.getSkillGroup() == HKSpellDefine.SpellShortKey.NormalAttack).gameObject);
            }
            return HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow);
        }, 90000, true);
        Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow));
    }

    // The own dungeon opened from the menu and the other role attacked (101225) until a mercenary is in and the forms are offered.
    private static HKUIBianShenControlWindow Attack(Role other)
    {
        GameObject ui = GameObject.Find("HKUI Root(2D)");
        ui.layer = LayerMask.NameToLayer("UI");
        ui.AddComponent<Camera>();
        ui.AddComponent<HKCamera>();
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.Dungeon);
        // Until the own dungeon has put the hero aside (0.6 s after its level).
        PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonWindow)
            && HKSpriteManager.GetInstance().Hero.HKTransform.position == new Vector3(113f, -13f, 103f), 20000, true);
        HKDungeonNetData.GetInstance().DungeonAttack(other.Id, 0);
        PumpUntil(() => HKSpriteManager.GetInstance().OthermerMercenLs.Count > 0 && HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.BianShenControlWindow), 20000, true);
        return HKUIManager.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow);
    }

    // The own dungeon opened from the menu, with the UI root's camera that places the rooms' buttons, as the first level has it,
    // until the rooms' buttons are placed (a second after the window).
    private static HKDungeonWindowManager OpenDungeon()
    {
        GameObject ui = GameObject.Find("HKUI Root(2D)");
        ui.layer = LayerMask.NameToLayer("UI");
        ui.AddComponent<Camera>();
        ui.AddComponent<HKCamera>();
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.Dungeon);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonWindow));
        var window = HKUIManager.GetInstance().GetWindow<HKDungeonWindowManager>(HKUIDefine.WindowType.DungeonWindow);
        RunUntil(() => window.m_modelDeployObject.GetComponent<HKDragObjectManager>().m_roomIconButtonParent.transform.Find("RoomButton_1") != null);
        return window;
    }

    // A finger on the dungeon's cells as the example's touch command puts it, for the frames given (sliding to a second cell).
    private static void Touch(string cells, int frames)
    {
        typeof(Program).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "touch " + cells + " " + frames });
    }
}
