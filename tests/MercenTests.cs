using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The mercenaries' recruit window against the server stand-in: the free common recruit brings one mercenary, the
/// free holy recruit another; the next common one, no longer free, is refused for too little gold.
/// </summary>
public class MercenTests : TestGame
{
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
}
