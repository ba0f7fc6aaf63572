using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The bag against the server stand-in: the pushed items listed on the bag's other tab; part of a stack sold from its
/// tips and the quantity window; a stack merged in the merge window; the stored items change with them.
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
        HKEventSystem.getInstance().broadcastEvent(1066, HKPackDefine.Style.Equip);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.otherTab);
        Assert.Equal("[7eadb8]4[2fdcd6] / [-]100[-]", bag.soltLabel.text);

        // Three of the five potions sold: tips, sell, the quantity window down to 3, confirm.
        UICamera.Tap(Row(bag, 30001).gameObject);
        CommonItemTipsWindow tips = HKUIManager.GetInstance().GetWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow);
        UICamera.Tap(tips.saleBtn.gameObject);
        HKItemOperationConfirmWindow quantity = (HKItemOperationConfirmWindow)UnityEngine.Object.FindObjectOfType(typeof(HKItemOperationConfirmWindow));
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(quantity.subBtn.gameObject);
        UICamera.Tap(quantity.subBtn.gameObject);
        UICamera.Tap(quantity.okBtn.gameObject);
        RunUntil(() => Row(bag, 30001).num.text == "2");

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
            Assert.Equal(new[] { (30001, 2), (31001, 2), (31002, 2) }, me.Bag.Where(i => i.Model >= 30000).Select(i => (i.Model, i.Count)).OrderBy(i => i.Model));
            Assert.Equal(server.World.Data.Gold + 300, me.Gold);
        }
    }
}
