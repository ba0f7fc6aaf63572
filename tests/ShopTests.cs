using System.Diagnostics;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop against the server stand-in: the shop window lists the first page, an item is bought twice over in the
/// buy tips and another three times over by the typed count, the gold is taken and the items come into the bag; a buy
/// past the gold left is refused by the tips.
/// </summary>
public class ShopTests : TestGame
{
    // A role on the server (a new one unless given), signed in and in the game, with what the game's data load does first.
    private Role EnterGame(Role me = null)
    {
        me = me ?? NewRole();
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKRoleItemManager.GetInstance().getItems().Count > 0);

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        return me;
    }

    [Fact]
    public void TwoPotionsBoughtForGoldComeIntoTheBagAndTooLittleGoldIsRefused()
    {
        Role me = EnterGame();
        HKShopWindow shop = HKUIManager.GetInstance().OpenWindow<HKShopWindow>(HKUIDefine.WindowType.ShopWindow);
        RunUntil(() => shop.sourceList != null);
        HKShopItem[] items = shop.grids[0].GetComponentsInChildren<HKShopItem>();
        Assert.Equal(new[] { "小生命药水", "中生命药水" }, items.Select(i => i.m_LabelName.text));
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        Assert.Equal(1000, (int)hero.gold);

        UICamera.Tap(items[1].m_BtnBuy.gameObject);
        HKShopBuyItemTips tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(tips.m_BtnAdd.gameObject);
        Assert.EndsWith("600", tips.m_LabelGoldPrice.text);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => (int)hero.gold == 400);
        Assert.Equal(400, (int)hero.gold);
        Assert.Equal(2, HKRoleItemManager.GetInstance().getCountByItemModelId(30002));

        // Three 小生命药水 typed into the count, ended as the keyboard's Done ends it.
        int small = HKRoleItemManager.GetInstance().getCountByItemModelId(30001);
        UICamera.Tap(items[0].m_BtnBuy.gameObject);
        Type(tips.inputBuyNum, "3");
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => (int)hero.gold == 100);
        Assert.Equal(small + 3, HKRoleItemManager.GetInstance().getCountByItemModelId(30001));

        UICamera.Tap(items[1].m_BtnBuy.gameObject);
        UICamera.Tap(tips.m_BtnAdd.gameObject);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        Assert.True(tips.IsOpen);
        Assert.StartsWith("[ff0000]", tips.m_LabelGoldPrice.text);
        lock (server.World)
        {
            Assert.Equal(100, me.Gold);
            Assert.Equal(2, me.Bag.Where(i => i.Model == 30002).Sum(i => i.Count));
        }
    }

    [Fact]
    public void ARechargeCreditsNothingUntilThePaymentIsPaid()
    {
        Role me = EnterGame();
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Recharge);
        HKUIRechargeMenuWindow window = null;
        RunUntil(() => (window = HKUIManager.GetInstance().GetWindow<HKUIRechargeMenuWindow>(HKUIDefine.WindowType.RechargeMenuWindow)) != null);
        HKUIRechargeCard[] cards = window.CardRoot.GetComponentsInChildren<HKUIRechargeCard>();
        Assert.Equal(new[] { "60钻石", "300钻石" }, cards.Select(c => c.NameUiLabel.text));
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        int diamonds = hero.GetAllDiamond();
        Assert.Equal(50, diamonds);

        // The card goes to the payment service, and the recharge command is answered unpaid: nothing is credited.
        UICamera.Tap(cards[0].gameObject);
        HKRechargeManager.GetInstance().OnBuy("1");
        var clock = Stopwatch.StartNew();
        RunUntil(() => clock.ElapsedMilliseconds > 500);
        Assert.Equal(diamonds, hero.GetAllDiamond());

        ShopHandlers.Paid = true;
        try
        {
            HKRechargeManager.GetInstance().OnBuy("1");
            RunUntil(() => hero.GetAllDiamond() != diamonds);
        }
        finally
        {
            ShopHandlers.Paid = false;
        }
        Assert.Equal(diamonds + 60, hero.GetAllDiamond());
    }

    // A paid recharge raises the VIP level; the header's VIP opens the VIP window on VIP 1's page, whose pack is bought
    // for diamonds and whose gift is taken; VIP 2's pack is refused.
    [Fact]
    public void TheVipWindowFromTheHeaderBuysAPackTakesItsGiftAndRefusesAHigherPack()
    {
        Role me = EnterGame();
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        ShopHandlers.Paid = true;
        try
        {
            HKRechargeManager.GetInstance().OnBuy("1");
            RunUntil(() => hero.VipLevel == 1);
        }
        finally
        {
            ShopHandlers.Paid = false;
        }
        HKHeroInfoWindow info = HKUIManager.GetInstance().OpenWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo);
        UICamera.Tap(info.VipLv.gameObject);
        HKUIBuyVipWindow vip = HKUIManager.GetInstance().GetWindow<HKUIBuyVipWindow>(HKUIDefine.WindowType.VipRechargeWindow);
        Assert.True(vip.IsOpen);
        Assert.Equal("1", vip.CenterInfos.text);
        UICamera.Tap(vip.YhlbCards[0].buttonIcon.gameObject);
        RunUntil(() => vip.YhlbCards[0].infos[1].text == "已购买");
        UICamera.Tap(vip.YhlbCards[1].buttonIcon.gameObject);
        RunUntil(() => vip.YhlbCards[1].infos[1].text == "已领取");
        Assert.Equal(110 - 60, hero.GetAllDiamond());

        UICamera.Tap(vip.Buttons[1].gameObject);
        Assert.Equal("2", vip.CenterInfos.text);
        UICamera.Tap(vip.YhlbCards[0].buttonIcon.gameObject);
        Assert.Equal("购买", vip.YhlbCards[0].infos[1].text);
        lock (server.World)
        {
            Assert.Equal((1, 1, 50), (me.VipBought.Single(), me.VipGifts.Single(), me.Diamond));
            Assert.Equal(new[] { (30001, 10), (30002, 3), (31002, 2) }, me.Bag.Where(i => i.Model == 30001 || i.Model == 30002 || i.Model == 31002).Select(i => (i.Model, i.Count)).OrderBy(i => i.Model));
        }
    }

    // The shop's page 4 sells an item limited for good: its buy asks its prices (101806), each buy costs more than the
    // last (5, then 10 diamonds), and once the limit is bought the item is sold out.
    [Fact]
    public void ALimitedItemCostsMoreEachBuyUntilItIsSoldOut()
    {
        Role me = EnterGame();
        HKShopWindow shop = HKUIManager.GetInstance().OpenWindow<HKShopWindow>(HKUIDefine.WindowType.ShopWindow);
        // The window's Start (which hides the tabs until a list comes) runs in the frame after its opening, before any
        // reply is read, as in the engine.
        EngineLoop.RunFrame(0.02f);
        RunUntil(() => shop.sourceList != null);
        UICamera.Tap(shop.transform.Find("LeftMenu/Tab4").gameObject);
        HKShopItem item = null;
        RunUntil(() => (item = shop.grids[3].GetComponentInChildren<HKShopItem>()) != null);
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        HKShopBuyItemTips tips = null;
        foreach (int price in new[] { 5, 10 })
        {
            // Tapped once its row shows this price: after a buy, once the buy's reply (which comes after the diamonds) is in.
            RunUntil(() => item.m_LabelGoldNum.text.EndsWith("]" + price));
            UICamera.Tap(item.m_BtnBuy.gameObject);
            RunUntil(() => (tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips)) != null && tips.IsOpen
                && tips.m_LabelGoldPrice.text.EndsWith(price.ToString()));
            Assert.EndsWith("]" + price, tips.m_LabelGoldPrice.text);
            int diamonds = hero.GetAllDiamond();
            UICamera.Tap(tips.m_BtnBuy.gameObject);
            RunUntil(() => hero.GetAllDiamond() == diamonds - price);
        }
        RunUntil(() => !item.m_BtnBuy.gameObject.activeSelf);
        Assert.False(item.m_BtnBuy.gameObject.activeSelf);
        lock (server.World)
        {
            Assert.Equal((35, 2), (me.Diamond, me.Bag.Where(i => i.Model == 30003).Sum(i => i.Count)));
        }
    }

    // The arena's shop (its window's shop button) is the honour shop: the role's honour comes with the login, a price past
    // it shows red, a buy pays it, and a price past the honour left is refused with the tip that names it. The boots bought
    // twice are two bag rows (equipment stacks by 1), and the bag's places used follow each buy, counting what the bag's
    // tabs list (a 裂魔's 10 rows, not its 3 fashion pieces). A piece bought, sold from its details in the bag, gives back
    // 30% of its price in honour.
    [Fact]
    public void TheArenaShopSellsForTheHonourAndRefusesPastIt()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            me.Honor = 40;
        }
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        EnterGame(me);
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        RunUntil(() => hero.currHonor == 40);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.JingJiChang);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow).ShopButton.gameObject);
        HKJingJiChangShopWindow shop = HKUIManager.GetInstance().GetWindow<HKJingJiChangShopWindow>(HKUIDefine.WindowType.JingJiChangShopWindow);
        HKGuildShopItem[] items = null;
        RunUntil(() => (items = shop.table.GetComponentsInChildren<HKGuildShopItem>()).Length == 3);
        Assert.Equal(new[] { "[C7E8EF]10", "[C7E8EF]15", "[ff0000]100" }, items.Select(i => i.m_LabelGoldNum.text));

        UICamera.Tap(items[0].m_BtnBuy.gameObject);
        HKShopBuyItemTips tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => hero.currHonor == 30);
        Assert.Equal(1, HKRoleItemManager.GetInstance().getCountByItemModelId(items[0].currModel.item_id));

        UICamera.Tap(items[2].m_BtnBuy.gameObject);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        Assert.True(tips.IsOpen);
        GameObject tip = null;
        RunUntil(() => (tip = GameObject.Find("HKDialogUI Root(2D)/MsgTipsWindow(Clone)/itemMsg(Clone)/bg/msg_lab")) != null);
        Assert.Contains("【荣誉值数量不足】", tip.GetComponent<UILabel>().text);

        UICamera.Tap(items[0].m_BtnBuy.gameObject);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => hero.currHonor == 20);
        Assert.Equal(new[] { 1, 1 }, HKRoleItemManager.GetInstance().getItems().Values.Where(d => d.itemModelId == items[0].currModel.item_id).Select(d => d.num));
        Assert.Equal(12, HKRoleItemManager.GetInstance().canUseNum);
        lock (server.World)
        {
            Assert.Equal(20, me.Honor);
        }

        HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Equip);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.fangjuTab);
        UICamera.Tap(bag.scrollContent.getItemList().Cast<HKItemViewL>().First(v => v.data?.itemModelId == items[0].currModel.item_id).gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).saleBtn.gameObject);
        HKCommonDialogWindow dialog = HKDialogTools.GetInstance().dialogWindow;
        Assert.Contains("出售价格[77e8ef]3[-]荣誉", dialog.txt.text);
        UICamera.Tap(new[] { dialog.cancelBtn, dialog.confirmBtn }.Single(b => b.text == "确   认").transform.parent.gameObject);
        RunUntil(() => hero.currHonor == 23);
        Assert.Equal(23, (int)hero.currHonor);
    }

    [Fact]
    public void TheLimitedTimeShopSellsAtItsDiscountAndRefusesPastTheDiamonds()
    {
        Role me = EnterGame();
        HKLimitTimeShopWindow shop = HKUIManager.GetInstance().OpenWindow<HKLimitTimeShopWindow>(HKUIDefine.WindowType.LimitTimeShopWindow);
        HKShopItem[] items = null;
        RunUntil(() => (items = shop.item_grid.GetComponentsInChildren<HKShopItem>()).Length == 2);
        Assert.Equal(new[] { "中生命药水", "大生命药水" }, items.Select(i => i.m_LabelName.text));
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;

        UICamera.Tap(items[0].m_BtnBuy.gameObject);
        HKShopBuyItemTips tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        RunUntil(() => (int)hero.gold == 760);
        Assert.Equal(1, HKRoleItemManager.GetInstance().getCountByItemModelId(30002));

        UICamera.Tap(items[1].m_BtnBuy.gameObject);
        UICamera.Tap(tips.m_BtnMax.gameObject);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        Assert.True(tips.IsOpen);
        lock (server.World)
        {
            Assert.Equal(760, me.Gold);
            Assert.Equal(50, me.Diamond);
        }
    }
}
