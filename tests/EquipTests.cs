using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// Equipment against the server stand-in: the hero's details open the equipment window and the bag; a belt from the bag
/// is put on from its tips, then taken off from its cell; the stored item moves with it.
/// </summary>
public class EquipTests : TestGame
{
    [Fact]
    public void ABeltIsPutOnAndTakenOff()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(10301) > 0);
        GameServer.Item belt;
        lock (server.World)
        {
            belt = me.Items.Single(i => i.Model == 10301);
        }

        // The Bag button's window, over the city's roots.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKEquipWindow equip = HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.fangjuTab);
        HKItemViewL row = null;
        RunUntil(() => (row = bag.scrollContent.getItemList().Cast<HKItemViewL>().FirstOrDefault(v => v.data != null && v.data.itemModelId == 10301)) != null);
        UICamera.Tap(row.gameObject);
        HKEquipItemTipsWindow tips = HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow);
        UICamera.Tap(tips.dressBtn.gameObject);
        RunUntil(() => equip.yaodai.data != null);
        Assert.Equal(10301, equip.yaodai.itemModelId);
        lock (server.World)
        {
            Assert.Equal(3, belt.Position);
        }

        UICamera.Tap(equip.yaodai.gameObject);
        UICamera.Tap(tips.undressBtn.gameObject);
        RunUntil(() => equip.yaodai.data == null);
        lock (server.World)
        {
            Assert.True(belt.Position >= 12);
        }
    }
}
