using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// Skills against the server stand-in: in the skill window a 裂魔's two skills go up a level for gold, the next level,
/// above the hero's, is refused, a skill is put on a key, and the locked one tells the level that opens it.
/// </summary>
public class SkillTests : TestGame
{
    [Fact]
    public void TwoSkillsGoUpALevelAndOneTakesAKey()
    {
        HKSpellNetData spells = HKSpellNetData.GetInstance();
        spells.ClearData();
        HKSpellDataManager.GetInstance().LoadAllSpellData(null);
        HKSkillUpgradeDataManager.GetInstance().LoadAllSkillUpgradeData();
        HKSpellLocalDataManager.GetInstance().LoadAllSpellAllLocalData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        Role me = NewRole(occupation: 0);
        // The roots kept across the city's level load; the tips' first frame drops a tip sent before it.
        JoinGame(me, () => spells.m_spellData.ContainsKey(1006), true);
        RunUntil(() => UnityEngine.Time.time > 1f);

        // The menu's Skill button's window: the list holds the two learnt skills and the locked one, no normal attack.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKSpellLayer layer = HKUIManager.GetInstance().OpenWindow<HKSkillLayerWindowManager>(HKUIDefine.WindowType.SkillWindow)
            .m_SpellLayer.GetComponent<HKSpellLayer>();
        Assert.Equal(new[] { 1004, 1006, 1007 }, layer.m_spellItemDic.Keys.OrderBy(id => id));

        UICamera.Tap(layer.m_upgradeButtton.gameObject);
        RunUntil(() => spells.m_spellData[1004].level == 2);
        UICamera.Tap(layer.m_spellItemDic[1006].gameObject);
        UICamera.Tap(layer.m_upgradeButtton.gameObject);
        RunUntil(() => spells.m_spellData[1006].level == 2);
        Assert.Equal(2, spells.m_spellData[1004].level);
        lock (server.World)
        {
            Assert.Equal(200, me.Gold);
        }

        // Level 3 asks for a hero of level 3.
        System.Func<bool> refused = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>())
            .Any(l => (l.text ?? "").Contains("升级要求角色Lv.3"));
        UICamera.Tap(layer.m_upgradeButtton.gameObject);
        RunUntil(refused);
        Assert.True(refused());

        // 旋风劈 onto C1 (key 5).
        UICamera.Tap(layer.m_inlaySpellButton.gameObject);
        UICamera.Tap(layer.m_fightButtonLayer.m_keyButtons[2]);
        RunUntil(() => spells.SpellaAssembleKey(1006) == 5);
        Assert.Equal(5, spells.SpellaAssembleKey(1006));
        lock (server.World)
        {
            Assert.Equal(new[] { 1006, 2, 5 }, me.Skills.Single(k => k[0] == 1006));
        }

        // 怒焰冲击, which level 2 opens: its row says so, with no Upgrade.
        UICamera.Tap(layer.m_spellItemDic[1007].gameObject);
        Assert.Equal("[7eadb8]此主动技能在角色Lv.[C7E8EF]2[-]后解锁[-]", layer.m_currentLevel.text);
        Assert.False(layer.m_upgradeButtton.gameObject.activeSelf);
        spells.ClearData();
    }

    /// <summary>The skill window's passive tab: a 漠巫's 漠巫之魂 is refused its level 2 below the hero's level 4 (the tip),
    /// then raised for its 2000 gold, its top level, where Upgrade is gone.</summary>
    [Fact]
    public void APassiveSkillGoesUpALevel()
    {
        HKSpellNetData spells = HKSpellNetData.GetInstance();
        HKSpellDataManager.GetInstance().LoadAllSpellData(null);
        HKSpellLocalDataManager.GetInstance().LoadAllSpellAllLocalData(null);
        HKSpellPassiveDataManager.GetInstance().LoadAllSpellData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKTipMsgDataManager.GetInstance().LoadAllData(null);
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Gold = 2000;
        }
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => spells.m_passiveData.ContainsKey(3901), true);
        RunUntil(() => UnityEngine.Time.time > 1f);

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKSkillLayerWindowManager window = HKUIManager.GetInstance().OpenWindow<HKSkillLayerWindowManager>(HKUIDefine.WindowType.SkillWindow);
        UICamera.Tap(window.m_menuLit[1]);
        HKSpellPassiveLayer layer = window.m_PassiveLayer.GetComponent<HKSpellPassiveLayer>();
        Assert.Equal("[C7E8EF]漠巫之魂[-]", layer.m_nameLabel.text);
        Assert.Equal("[7eadb8]Lv.[-][C7E8EF]1[-]", layer.m_currentLevel.text);

        System.Func<bool> refused = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>())
            .Any(l => (l.text ?? "").Contains("升级要求角色Lv.4"));
        UICamera.Tap(layer.m_updateButton.gameObject);
        RunUntil(refused);
        Assert.True(refused());

        lock (server.World)
        {
            me.Level = 4;
        }
        UICamera.Tap(layer.m_updateButton.gameObject);
        RunUntil(() => layer.m_currentLevel.text == "[7eadb8]Lv.[-][C7E8EF]2[-]");
        Assert.Equal("[7eadb8]Lv.[-][C7E8EF]2[-]", layer.m_currentLevel.text);
        Assert.Equal("[7eadb8]已达到最大等级[-]", layer.m_nextLevelDataLabel.text);
        Assert.False(layer.m_updateButton.gameObject.activeSelf);
        lock (server.World)
        {
            Assert.Equal(0, me.Gold);
        }
    }

    /// <summary>变强: the menu lists the guide entries; one above the hero's level has no way in; an entry's button opens its window.</summary>
    [Fact]
    public void TheMoreStrongEntriesOpenTheirWindows()
    {
        HKUIManager ui = HKUIManager.GetInstance();
        HKMoreStrongWindow window = OpenMoreStrong();
        UnityEngine.EngineLoop.RunFrame(0.02f);
        UICamera.Tap(window.m_leftLayer.GetComponentInChildren<HKMoreStrongMenuItem>().gameObject);
        HKMoreStrongMenuDetailsItem[] entries = window.m_rightLayer.GetComponentsInChildren<HKMoreStrongMenuDetailsItem>();
        Assert.Equal(new[] { "技能升级", "战力排行", "精英副本" }, entries.Select(e => e.m_nameLabel.text));
        Assert.False(entries[2].m_gotoButton.gameObject.activeSelf);
        UnityEngine.EngineLoop.RunFrame(0.02f);
        UICamera.Tap(entries[1].m_gotoButton.gameObject);
        RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.RankingListWindow));
        Assert.True(ui.IsOpen(HKUIDefine.WindowType.RankingListWindow));
    }

    /// <summary>A mercenary's element described (ElementDesWindow from the mercenary window): a click before its opening is
    /// done leaves it open, one after closes it; the other mercenary shows its own.</summary>
    [Fact]
    public void TheMercenariesElementsAreDescribed()
    {
        HKMercenNetData mercens = HKMercenNetData.GetInstance();
        mercens.m_mercenNetData.Clear();
        mercens.ClearData();
        Role me = NewRole();
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            me.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteInfoDataManger.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => mercens.m_mercenNetData.Count == 2 && HKRoleItemManager.GetInstance().getCountByItemModelId(30001) > 0);
        HKUIManager ui = HKUIManager.GetInstance();
        ui.OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenDetailInfo detail = ui.GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow).detailInfo;
        RunUntil(() => detail.currData != null);

        UICamera.Tap(detail.btnElement.gameObject);
        HKUIElementDesWindow des = ui.GetWindow<HKUIElementDesWindow>(HKUIDefine.WindowType.ElementDesWindow);
        Assert.Equal("冰法师", des.SpriteName.text);
        UICamera.Tap(des.gameObject);
        PumpUntil(() => false, 700, true);
        Assert.True(ui.IsOpen(HKUIDefine.WindowType.ElementDesWindow));
        UICamera.Tap(des.gameObject);
        RunUntil(() => !ui.IsOpen(HKUIDefine.WindowType.ElementDesWindow));

        UICamera.Tap(ui.GetWindow<HKMercenListWindow>(HKUIDefine.WindowType.MercenListWindow).GetComponentsInChildren<HKMercenItem>().First(i => i.data != null && i.data.id == 1).gameObject);
        RunUntil(() => detail.currData.model.id == 1001);
        UICamera.Tap(detail.btnElement.gameObject);
        Assert.Equal("火枪手", ui.GetWindow<HKUIElementDesWindow>(HKUIDefine.WindowType.ElementDesWindow).SpriteName.text);
        mercens.m_mercenNetData.Clear();
        mercens.ClearData();
    }
}
