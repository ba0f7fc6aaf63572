using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The mercenaries against the server stand-in: the recruit window (the free common recruit brings one mercenary, the
/// free holy recruit another; the next common one, no longer free, is refused for too little gold), and the
/// mercenary window over the list pushed at login (star up, resonance, set to fight, the level up with exp stones, the halo).
/// </summary>
public class MercenTests : TestGame
{
    // The mercenaries, their fight places and the pending materials stay with the singleton (other tests fill it too):
    // each test starts and ends empty.
    public MercenTests()
    {
        Clear();
    }

    public override void Dispose()
    {
        Clear();
        base.Dispose();
    }

    private static void Clear()
    {
        HKMercenNetData.GetInstance().m_mercenNetData.Clear();
        HKMercenNetData.GetInstance().ClearData();
    }

    [Fact]
    public void TwoFreeRecruitsBringTwoMercenariesAndAPaidOneWithoutTheGoldIsRefused()
    {
        Role me = NewRole();
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKRoleItemManager.GetInstance().getItems().Count > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<HKSmoothFollow>();

        HKMercenRecruitWindow window = HKUIManager.GetInstance().OpenWindow<HKMercenRecruitWindow>(HKUIDefine.WindowType.MercenRecruitWindow);
        RunUntil(() => window.recruitBtns.activeSelf);
        UICamera.Tap(window.m_BtnPuTongRecruit.gameObject);
        UILabel name = window.itemDetail.item.itemShow.nameLabel;
        RunUntil(() => name.text != "" && window.itemDetail.sprite_Close.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("[3fa9ff]火枪手[-]", name.text);
        UICamera.Tap(window.itemDetail.sprite_Close.gameObject);
        UICamera.Tap(window.m_BtnShenShengRecruit.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2);
        Assert.Equal(new[] { 1001, 1002 }, HKMercenNetData.GetInstance().m_mercenNetData.Select(m => m.configId));

        RunUntil(() => name.text.Contains("冰法师") && window.itemDetail.sprite_Close.GetComponent<BoxCollider2D>().enabled);
        UICamera.Tap(window.itemDetail.sprite_Close.gameObject);
        Assert.True(window.recruitBtns.activeSelf);
        UICamera.Tap(window.m_BtnPuTongRecruit.gameObject);
        PumpUntil(() => false, 500, true);
        lock (server.World)
        {
            Assert.Equal(2, me.Mercens.Count);
            Assert.Equal(1000, me.Gold);
        }
        Assert.Equal(2, HKMercenNetData.GetInstance().m_mercenNetData.Count);
    }

    // The list pushed at login opens the mercenary window from the menu, the 冰法师 first; its star up is refused for
    // want of stones (20), the 火枪手's (10) is made, then its resonance fed; the 火枪手 is set to fight, then the 冰法师
    // takes its place.
    [Fact]
    public void TheListStarsUpFeedsAndSetsToFightTwoMercenariesAndAStarUpWithoutStonesIsRefused()
    {
        Role me = NewRole();
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            me.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
            server.World.AddToBag(me, 40001, 10);
            server.World.AddToBag(me, 9567, 1);
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        HKMercenDetailInfo detail = window.detailInfo;
        RunUntil(() => detail.currData != null);
        Assert.Contains("冰", detail.labelMercenName.text);

        UICamera.Tap(detail.jinjieBtn.gameObject);
        UICamera.Tap(window.upStarWin.startBtn.gameObject);
        HKMercenItem[] rows = HKUIManager.GetInstance().GetWindow<HKMercenListWindow>(HKUIDefine.WindowType.MercenListWindow).GetComponentsInChildren<HKMercenItem>();
        System.Func<int, GameObject> row = id => rows.First(i => i.data != null && i.data.id == id).gameObject;
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(row(1));
        UICamera.Tap(detail.jinjieBtn.gameObject);
        Assert.Contains("火", window.upStarWin.mainMercen.nameLabel.text);
        UICamera.Tap(window.upStarWin.startBtn.gameObject);
        RunUntil(() => detail.currData.starServer == 2);
        Assert.Equal(1, HKMercenNetData.GetInstance().GetMercenBaseDataById(2).starServer);

        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.btnResonance.gameObject);
        UICamera.Tap(window.resonanceWin.items[1].btnCulture.gameObject);
        RunUntil(() => detail.currData.resonanceExpServer == 50);
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.fightBtn.gameObject);
        UICamera.Tap(window.fightWin.itemList[0].m_BtnAdd.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().m_indexDic.ContainsValue(1));
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(row(2));
        UICamera.Tap(detail.fightBtn.gameObject);
        UICamera.Tap(window.fightWin.itemList[0].m_ShowMercen);
        RunUntil(() => HKMercenNetData.GetInstance().m_indexDic.ContainsValue(2));
        Assert.Equal(2, HKMercenNetData.GetInstance().m_indexDic[1]);
        lock (server.World)
        {
            Assert.Equal(new[] { 0, 1 }, me.Mercens.Select(m => m[2]));
            Assert.Equal(new[] { 2, 1 }, me.Mercens.Select(m => m[3]));
        }
    }

    // The 冰法师 is fed the exp stones the auto place picks from the five a 漠巫 starts with (two of 40 exp: the hero's level 1
    // caps it below 100), then its halo is raised with its five debris; the next raise, for ten, is refused for want of them and not sent.
    [Fact]
    public void TwoExpStonesLevelTheMercenaryAndAHaloRaiseWithoutDebrisIsRefused()
    {
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            me.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenHaloManager.GetInstance().LoadAllMercenData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2 && HKRoleItemManager.GetInstance().getCountByItemModelId(9451) == 5);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        HKMercenDetailInfo detail = window.detailInfo;
        RunUntil(() => detail.currData != null);
        Assert.Equal(2, detail.currData.id);

        UICamera.Tap(detail.tunshiBtn.gameObject);
        RunUntil(() => window.tunshiWin.autoInlayBtn.onClick.Count > 0);
        UICamera.Tap(window.tunshiWin.autoInlayBtn.gameObject);
        RunUntil(() => window.tunshiWin.startBtn.gameObject.activeSelf);
        UICamera.Tap(window.tunshiWin.startBtn.gameObject);
        RunUntil(() => detail.currData.exp == 80);
        Assert.Equal(3, HKRoleItemManager.GetInstance().getCountByItemModelId(9441));

        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.m_SpriteHalo.gameObject);
        UICamera.Tap(detail.m_mercenHaloDetail.m_btnUpGrade.gameObject);
        RunUntil(() => detail.currData.haloLevel == 2);
        UICamera.Tap(detail.m_mercenHaloDetail.m_btnUpGrade.gameObject);
        PumpUntil(() => false, 300, true);
        lock (server.World)
        {
            Assert.Equal(new[] { 1, 80, 1, 2 }, me.Mercens[1].Skip(6));
            Assert.Equal(0, me.Items.Count(i => i.Model == 9451));
        }
    }
}
