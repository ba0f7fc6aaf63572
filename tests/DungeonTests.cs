using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The mercenary dungeon against the server stand-in: opened from the menu at the dungeon level the login brings, a
/// mercenary placed in the first room (101237), the dungeon upgraded for 300 gold (101222), and the gold it earned
/// gathered (101241); and another role's dungeon attacked (101225) from the own one: its level (GuanQiaConfig_10000) brings
/// each room's mercenaries in turn (a room with none falls at once), the turned hero kills them (101227), the gold boxes are
/// looted and the result paid (101226), the label left on the defender's report (101242) after an empty choice is refused.
/// </summary>
public class DungeonTests : TestGame
{
    [Fact]
    public void AMercenaryPlacedInARoomEarnsGoldAndTheDungeonIsUpgraded()
    {
        Role me = NewRole(occupation: 0);
        me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        try
        {
            JoinCity(me);
            // The UI root's camera, which places the rooms' buttons, as the first level has it.
            GameObject ui = GameObject.Find("HKUI Root(2D)");
            ui.layer = LayerMask.NameToLayer("UI");
            ui.AddComponent<Camera>();
            ui.AddComponent<HKCamera>();
            HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.Dungeon);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.DungeonWindow));
            var window = HKUIManager.GetInstance().GetWindow<HKDungeonWindowManager>(HKUIDefine.WindowType.DungeonWindow);
            var deploy = window.m_modelDeployObject.GetComponent<HKDragObjectManager>();
            RunUntil(() => deploy.m_roomIconButtonParent.transform.Find("RoomButton_1") != null);

            UICamera.Tap(deploy.m_roomIconButtonParent.transform.Find("RoomButton_1").gameObject);
            UICamera.Tap(deploy.m_advenceListContent.GetItem(0).gameObject);
            RunUntil(() => deploy.m_deployObject.activeSelf);
            UICamera.Tap(deploy.m_deployButton.gameObject);
            RunUntil(() => HKMercenNetData.GetInstance().GetMercenBaseDataById(1).m_roomId == 1);
            Assert.Equal(new long[] { 0, 1, 1 }, me.DungeonModels[0][..3]);

            UICamera.Tap(deploy.m_backCityButton.gameObject);
            UICamera.Tap(window.m_upgradeButtonObject);
            UICamera.Tap(window.m_upgradeObject.GetComponent<HKDungeonUpgradeLayer>().m_dungeonUpgradeItems[1].m_upgradeButton);
            RunUntil(() => HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel == 2);
            Assert.Equal(2, me.DungeonLevel);
            Assert.Equal(700, me.Gold);

            me.DungeonModels[0][5] -= 10000;
            UICamera.Tap(window.m_closeUpgradeLayer);
            UICamera.Tap(window.m_gatherButton);
            RunUntil(() => HKSpriteManager.GetInstance().Hero.Data.gold == 750);
            Assert.Equal(750, me.Gold);
        }
        finally
        {
            HKDungeonNetData.GetInstance().ClearData();
            HKMercenNetData.GetInstance().m_mercenNetData.Clear();
            HKMercenNetData.GetInstance().ClearData();
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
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
        try
        {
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
        finally
        {
            HKDungeonNetData.GetInstance().ClearData();
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void AnEmptyRoomFallsAtOnceAndTheAttackGoesOnToTheNextRoom()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[1][0] = 1;
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 2, 2, 4, 4, 0 });
        try
        {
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
        finally
        {
            HKDungeonNetData.GetInstance().ClearData();
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void TheAttackOffersOnlyTheFormsTheRoleOwns()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[2][0] = 1;
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        other.DungeonModels.Add(new long[] { 0, 1, 1, 4, 4, 0 });
        try
        {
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
        finally
        {
            HKDungeonNetData.GetInstance().ClearData();
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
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
}
