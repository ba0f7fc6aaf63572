using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The bag against the server stand-in: the pushed items listed on the bag's other tab; part of a stack sold from its
/// tips and the quantity window, the last one and a belt from their tips (another kept); a stack merged in the merge window; the stored items change with them.
/// </summary>
public class BagTests : TestGame
{
    private static HKItemViewL Row(HKPackWindow bag, int model)
    {
        return bag.scrollContent.getItemList().Cast<HKItemViewL>().FirstOrDefault(v => v.data != null && v.data.itemModelId == model);
    }

    [Fact]
    public void ItemsAreSoldAndMergedFromTheBag()
    {
        Role me = NewRole();
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKRoleItemManager items = HKRoleItemManager.GetInstance();
        JoinGame(me, () => items.getCountByItemModelId(31001) > 0);

        // What the equipment window sends when the hero's details open, over the city's roots.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Equip);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.otherTab);
        Assert.Equal("[7eadb8]7[2fdcd6] / [-]100[-]", bag.soltLabel.text);

        // Four of the five potions sold: tips, sell, the quantity window down to 4, confirm; the last from its tips at
        // its price (确认).
        UICamera.Tap(Row(bag, 30001).gameObject);
        CommonItemTipsWindow tips = HKUIManager.GetInstance().GetWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow);
        UICamera.Tap(tips.saleBtn.gameObject);
        HKItemOperationConfirmWindow quantity = (HKItemOperationConfirmWindow)UnityEngine.Object.FindObjectOfType(typeof(HKItemOperationConfirmWindow));
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(quantity.subBtn.gameObject);
        UICamera.Tap(quantity.okBtn.gameObject);
        RunUntil(() => Row(bag, 30001).data.num == 1);
        HKCommonDialogWindow dialog = HKDialogTools.GetInstance().dialogWindow;
        void Answer(string label) => UICamera.Tap(new[] { dialog.cancelBtn, dialog.confirmBtn }.Single(b => b.text == label).transform.parent.gameObject);
        UICamera.Tap(Row(bag, 30001).gameObject);
        UICamera.Tap(tips.saleBtn.gameObject);
        Assert.Contains("出售价格[77e8ef]100[-]金币", dialog.txt.text);
        Answer("确   认");
        RunUntil(() => Row(bag, 30001) == null);
        // The places used came before the row left, so the redrawn bag shows them at once.
        Assert.Equal("[7eadb8]6[2fdcd6] / [-]100[-]", bag.soltLabel.text);

        // Two belts from their tips at their price: 取消 keeps the first, 确认 sells the second.
        UICamera.Tap(bag.fangjuTab);
        foreach (var (belt, answer) in new[] { (11301, "取   消"), (12301, "确   认") })
        {
            UICamera.Tap(Row(bag, belt).gameObject);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).saleBtn.gameObject);
            Assert.Contains("出售价格[77e8ef]80[-]金币", dialog.txt.text);
            Answer(answer);
        }
        RunUntil(() => Row(bag, 12301) == null);
        Assert.NotNull(Row(bag, 11301));
        UICamera.Tap(bag.otherTab);

        // Ten of the twelve shards merged into two crystals.
        UICamera.Tap(Row(bag, 31001).gameObject);
        UICamera.Tap(tips.mergeBtn.gameObject);
        HKItemMergeWindow merge = HKUIManager.GetInstance().GetWindow<HKItemMergeWindow>(HKUIDefine.WindowType.ItemMergeWindow);
        RunUntil(() => merge.autoMergeBtn.gameObject.activeSelf);
        UICamera.Tap(merge.autoMergeBtn.gameObject);
        RunUntil(() => Row(bag, 31002) != null);
        Assert.Equal("2", Row(bag, 31002).num.text);
        Assert.Equal("2", Row(bag, 31001).num.text);
        lock (server.World)
        {
            Assert.Equal(new[] { (31001, 2), (31002, 2) }, me.Bag.Where(i => i.Model == 30001 || i.Model == 31001 || i.Model == 31002).Select(i => (i.Model, i.Count)).OrderBy(i => i.Model));
            Assert.Equal(server.World.Data.Gold + 500 + 80, me.Gold);
        }
    }

    // The bag's other tab, over the city's roots, with the role's items pushed.
    private HKPackWindow OpenBag(Role me)
    {
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(30201) > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Equip);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.otherTab);
        return bag;
    }

    private static void Use(HKPackWindow bag, int model)
    {
        UICamera.Tap(Row(bag, model).gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow).useBtn.gameObject);
    }

    /// <summary>Three of the five 小生命药水 used by the count typed into the quantity window; a gift bag used from its tips:
    /// its contents go into the stored bag and GetItemWindow shows them; the potions it gave are sold at their table price.</summary>
    [Fact]
    public void AGiftBagIsOpenedFromTheBag()
    {
        Role me = NewRole();
        HKPackWindow bag = OpenBag(me);
        HKRoleItemManager items = HKRoleItemManager.GetInstance();
        Use(bag, 30001);
        HKItemOperationConfirmWindow quantity = (HKItemOperationConfirmWindow)UnityEngine.Object.FindObjectOfType(typeof(HKItemOperationConfirmWindow));
        EngineLoop.RunFrame(0.02f);
        Type(quantity.numInput, "3");
        UICamera.Tap(quantity.okBtn.gameObject);
        RunUntil(() => items.getCountByItemModelId(30001) < 5);
        Assert.Equal(2, items.getCountByItemModelId(30001));
        Use(bag, 30101);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GetItemWindow));
        HKGetItemWindow got = HKUIManager.GetInstance().GetWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow);
        Assert.Equal(new[] { 30002, 31002 }, got.showcase.itemGrid.GetComponentsInChildren<HKMaterialItem>().Select(i => i.data.itemModelId));
        lock (server.World)
        {
            Assert.DoesNotContain(me.Bag, i => i.Model == 30101);
            Assert.Equal(2, me.Bag.Where(i => i.Model == 30002).Sum(i => i.Count));
        }

        // The two 中生命药水 it gave sold through the quantity window, at item_model's price.
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.GetItemWindow);
        UICamera.Tap(Row(bag, 30002).gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow).saleBtn.gameObject);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(quantity.okBtn.gameObject);
        RunUntil(() => Row(bag, 30002) == null);
        lock (server.World)
        {
            Assert.Equal(server.World.Data.Gold + 600, me.Gold);
        }
    }

    /// <summary>Experience used from the bag raises the level: the server pushes it and the level-up window shows it; the
    /// hero takes the new level's stats of occupation_level (暗影), the exp the server keeps and the power they weigh.</summary>
    [Fact]
    public void TheHeroLevelsUpFromExperienceInTheBag()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKPackWindow bag = OpenBag(me);
        Use(bag, 30201);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.PlayerLevelUpgrade));
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        Assert.Equal(2, (int)hero.level);
        // Crit comes as a float (C100401), the soul time as an int, the exp (50 of 400) as ints.
        Assert.Equal(75, (int)hero.critical);
        Assert.Equal(10f, (float)hero.turned_life_time);
        Assert.Equal((50L, 400L), (hero.curr_exp, hero.next_level_exp));
        // power_config's weights: 1120 × 0.1 + 152 × 2 + 56 × 1.5 + 75 + 33 + 150 + 20 (725 at level 1).
        Assert.Equal(778, (int)hero.power);
        lock (server.World)
        {
            Assert.Equal((2, 50), (me.Level, me.Exp));
        }
    }

    /// <summary>A level that opens two skills: when the level-up window is closed, SkillOpenWin shows each in turn.</summary>
    [Fact]
    public void TheSkillsALevelOpensAreShownAfterTheLevelUp()
    {
        HKSpellNetData.GetInstance().ClearData();
        HKSpellDataManager.GetInstance().LoadAllSpellData(null);
        HKSpellLocalDataManager.GetInstance().LoadAllSpellAllLocalData(null);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKUIManager ui = HKUIManager.GetInstance();
        // In the city (its level loaded, the roots kept), the bag's other tab.
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKSpellNetData.GetInstance().m_spellData.ContainsKey(2010), true);
        Application.LoadLevel("HKScene_MainCity");
        EngineLoop.RunFrame(0.05f);
        ui.OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Equip);
        HKPackWindow bag = ui.GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.otherTab);
        Use(bag, 30201);
        RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.PlayerLevelUpgrade));
        GameObject mask = ui.GetWindow<HkPlayerLevelUpgradeWindow>(HKUIDefine.WindowType.PlayerLevelUpgrade).m_bgSp.gameObject;
        RunUntil(() => { UICamera.Tap(mask); return ui.IsOpen(HKUIDefine.WindowType.SkillOpenWin); });
        HKSkillOpenUI open = ui.GetWindow<HKSkillOpenUI>(HKUIDefine.WindowType.SkillOpenWin);
        Assert.Equal("[f5e8d4]暗刃风暴[-]", open.skillLaebl.text);
        RunUntil(() => open.skillLaebl.text == "[f5e8d4]幽影突刺[-]");
        RunUntil(() => !ui.IsOpen(HKUIDefine.WindowType.SkillOpenWin));
        lock (server.World)
        {
            Assert.Equal(new[] { 2011, 2012 }, me.Skills.Select(k => k[0]).Where(id => id > 2010));
        }
        HKSpellNetData.GetInstance().ClearData();
    }
}
