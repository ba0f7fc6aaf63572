using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// Equipment against the server stand-in: the hero's details open the equipment window (the hero's power) and the bag; a belt from the bag
/// is put on from its tips, then taken off from its cell; the stored item moves with it. 一键装备 puts on the bag's best of the
/// hero's occupation for each place: the belt again and the fashion weapon, not the other occupation's belt.
/// </summary>
public class EquipTests : TestGame
{
    // The city's roots and windows, as its level opens them.
    private static void OpenCity()
    {
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CityUI);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenCityMainUI(0);
    }

    // The city's windows and the joystick, as HKUIManager.OpenCityMainUI opens them.
    private static bool CityBack()
    {
        return new[] { HKUIDefine.WindowType.MainCity, HKUIDefine.WindowType.MenuWindow, HKUIDefine.WindowType.MainHeroInfo }
            .All(HKUIManager.GetInstance().IsOpen) && HKJoystickManager.GetInstance().isOpen();
    }

    [Fact]
    public void ABeltIsPutOnAndTakenOff()
    {
        Role me = NewRole(occupation: 0);
        HKSpriteManager.heroId = me.Id;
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
        Assert.Equal("700", equip.role_power.text);
        UICamera.Tap(bag.fangjuTab);
        HKItemViewL row = null;
        RunUntil(() => (row = bag.scrollContent.getItemList().Cast<HKItemViewL>().FirstOrDefault(v => v.data != null && v.data.itemModelId == 10301)) != null);
        Assert.Equal("20", row.zhanli.text); // the model's power (item_model.json)
        UICamera.Tap(row.gameObject);
        HKEquipItemTipsWindow tips = HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow);
        Assert.Equal("20", tips.equip_power.text);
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

        UICamera.Tap(equip.autoEquipBtn.gameObject);
        RunUntil(() => equip.yaodai.data != null && !HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng);
        Assert.Equal(10301, equip.yaodai.itemModelId);
        Assert.False(HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng);
        lock (server.World)
        {
            Assert.Equal(3, belt.Position);
            Assert.Equal(9, me.Items.Single(i => i.Model == 19001).Position);
            Assert.True(me.Items.Single(i => i.Model == 11301).Position >= 12);
        }
    }

    [Fact]
    public void AFashionIsPutOnAndHidden()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(19001) > 0);

        // The equipment window's fashion button lists the fashion weapons; one is worn from its tips.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKEquipWindow equip = HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        UICamera.Tap(equip.fashionBtn.gameObject);
        HKFashionEquipWindow fashion = HKUIManager.GetInstance().GetWindow<HKFashionEquipWindow>(HKUIDefine.WindowType.FashionEquipWindow);
        HKItemViewL row = fashion.scrollContent.getItemList().Cast<HKItemViewL>().First(v => v.data != null && v.data.itemModelId == 19001);
        Assert.Equal("10", row.zhanli.text);
        Assert.Equal("[7eadb8]3[2fdcd6] / [-]100[-]", fashion.soltLabel.text); // the three fashion pieces in the bag
        UICamera.Tap(row.gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).dressBtn.gameObject);
        RunUntil(() => equip.fashionWeapon.data != null);
        Assert.Equal(19001, equip.fashionWeapon.itemModelId);

        // Back to the equipment and to the fashion again, where the worn weapon is hidden; leaving saves the state.
        UICamera.Tap(equip.normalBtn.gameObject);
        RunUntil(() => !fashion.gameObject.activeSelf);
        UICamera.Tap(equip.fashionBtn.gameObject);
        RunUntil(() => fashion.gameObject.activeSelf);
        UICamera.Tap(equip.fashionHideBtn.gameObject);
        UICamera.Tap(equip.normalBtn.gameObject);
        RunUntil(() => me.FashionHidden[0] == 1 && HKSpriteManager.GetInstance().Hero.FashionWeapon == null);
        Assert.Equal(new byte[] { 1, 1, 1 }, me.FashionHidden); // the weapon hidden; no coat or wing worn
        Assert.Null(HKSpriteManager.GetInstance().Hero.FashionWeapon);
    }

    [Fact]
    public void AWeaponIsStrengthenedWithTwoBelts()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKItemStrengthenGradeLimitDataManager.GetInstance().LoadAllData(null);
        HKItemStrengthenUpGradeDataManager.GetInstance().LoadAllData(null);
        HKStrengthenModelDataManager.GetInstance().LoadData(null);
        HKSpriteManager.heroId = me.Id;
        // The roots kept across the city's level load, where the tips show.
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.gold > 0, true);

        // Over the city's windows (as its level opens them), the worn chest's tips list its set bonus; the forge on it
        // previews the belts adding 10 to its defence (生命 + 0).
        OpenCity();
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKEquipWindow equip = HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        UICamera.Tap(equip.xiongjia.gameObject);
        HKEquipItemTipsWindow tips = HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow);
        Assert.Contains("防御增加 20", tips.growAppendKeyLabel.text);
        UICamera.Tap(tips.growupBtn.gameObject);
        HKForgeWindow forge = HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow);
        HKGrowup growup = forge.growup;
        // Its treasure bar shows the hero's gold, the one kind strengthening lists.
        Assert.Equal("1000", forge.treasureManager.GetComponentsInChildren<HKTreaSureItem>().Single().valueLabel.text);
        UICamera.Tap(growup.autoFillBtn.gameObject);
        RunUntil(() => growup.startBtn.gameObject.activeSelf);
        Assert.StartsWith("+10\n", growup.attrAddLabel.text);
        UICamera.Tap(growup.closeBtn.gameObject);

        // The worn weapon's tips (with its set bonus) open the forge on it; the belts are filled in as materials, the
        // preview adds 10 to the attack, then they are used up.
        UICamera.Tap(equip.wuqi.gameObject);
        Assert.Contains("攻击增加 20", tips.growAppendKeyLabel.text);
        UICamera.Tap(tips.growupBtn.gameObject);
        Assert.Equal(10101, growup.mainItem.data.itemModelId);
        // The forge's 神练 panel (parked beside) tells what its stones give back: the server's suitRefine_percentage.
        Assert.Equal("提示：神练此装备消耗的所有天堂之心，在此装备强化吞噬时，会50%返还,请放心神练。", forge.makeSuit.tipLabel.text);
        UICamera.Tap(growup.autoFillBtn.gameObject);
        RunUntil(() => growup.startBtn.gameObject.activeSelf);
        Assert.Equal("+10", growup.attrAddLabel.text);
        UICamera.Tap(growup.startBtn.gameObject);
        RunUntil(() => HKRoleItemManager.GetInstance().getItemByPostion(1).strengthenGrade == 2);

        // After 强化成功 the gain is tipped; back from the forge, the weapon's tips show it beside the attack.
        System.Func<bool> gain = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>())
            .Any(l => (l.text ?? "").Contains("新手长刀[-]   [ba976a]攻击 [-][00e7a3]+10"));
        RunUntil(gain);
        Assert.True(gain());
        UICamera.Tap(growup.closeBtn.gameObject);
        UICamera.Tap(equip.wuqi.gameObject);
        Assert.Equal("+10", tips.Property_growup[0].text);
        // The forge closed all for itself (closeAllWindow); the details' Close brings back the city's windows and takes
        // the bag with it.
        UICamera.Tap(tips.hide_mask.gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow).transform.Find("Close").gameObject);
        Assert.True(CityBack());
        Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.BagWindow));
        lock (server.World)
        {
            Assert.Equal(2, me.Items.Single(i => i.Position == 1).Strengthen);
            Assert.DoesNotContain(me.Items, i => i.Model == 10301 || i.Model == 11301);
            Assert.Equal(800, me.Gold);
        }
    }

    [Fact]
    public void AStoneSlotIsOpenedAndARubyInlaid()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);

        // Over the city's windows, the worn weapon's tips open the forge's inlay; the first slot is opened for 3 diamonds,
        // a ruby chosen from the bag.
        OpenCity();
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow).wuqi.gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).inlayBtn.gameObject);
        HKInlay inlay = HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow).inlay;
        UICamera.Tap(inlay.stoneItemList[0].gameObject);
        UICamera.Tap(((HKCommonDialogWindow)UnityEngine.Object.FindObjectOfType(typeof(HKCommonDialogWindow))).confirmBtn.transform.parent.gameObject);
        RunUntil(() => HKRoleItemManager.GetInstance().getItemByPostion(1).StoneIds.Length == 1);
        UICamera.Tap(inlay.stoneItemList[0].gameObject);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        HKItemViewL ruby = null;
        RunUntil(() => (ruby = bag.scrollContent.getItemList().Cast<HKItemViewL>().FirstOrDefault(v => v.data != null && v.data.itemModelId == 40101)) != null);
        UICamera.Tap(ruby.gameObject);
        UICamera.Tap(bag.inlayBtn.gameObject);
        RunUntil(() => inlay.stoneItemList[0].data != null);
        Assert.Equal(40101, inlay.stoneItemList[0].data.itemModelId);
        // The forge's own close brings back the city's windows that its opening closed.
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow).closeBtn.gameObject);
        Assert.True(CityBack());
        // The weapon's own details show the ruby in their first stone row.
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow).wuqi.gameObject);
        Assert.Contains("红宝石", HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).stones[0].transform.Find("baosi_property").GetComponent<UILabel>().text);
        lock (server.World)
        {
            Assert.Equal(new[] { 40101 }, me.Items.Single(i => i.Position == 1).Stones);
            Assert.Equal(3, me.Items.Single(i => i.Model == 40101).Count);
            Assert.Equal(47, me.Diamond);
        }
    }

    [Fact]
    public void ThreeRubiesMakeABetterOne()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        LevelConsumeManager.GetInstance().LoadAllData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(40101) == 4);

        // A ruby's tips in the bag open the forge's gem making on the rubies; three make one better ruby.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.otherTab);
        UICamera.Tap(bag.scrollContent.getItemList().Cast<HKItemViewL>().First(v => v.data != null && v.data.itemModelId == 40101).gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow).gemMakeBtn.gameObject);
        HKGemMake gemMake = HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow).gemMake;
        RunUntil(() => gemMake.startBtn.gameObject.activeSelf);
        Assert.Equal(40102, gemMake.previewGemItem.data.itemModelId);
        UICamera.Tap(gemMake.startBtn.gameObject);
        RunUntil(() => HKRoleItemManager.GetInstance().getCountByItemModelId(40102) == 1);
        Assert.Equal(1, HKRoleItemManager.GetInstance().getCountByItemModelId(40101));
        lock (server.World)
        {
            Assert.Equal(new[] { (40101, 1), (40102, 1) }, me.Bag.Where(i => i.Model > 40000).Select(i => (i.Model, i.Count)).OrderBy(i => i.Item1));
        }
    }

    [Fact]
    public void AGradeFourBeltIsSmelted()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            server.World.AddToBag(me, 10302, 1);
        }
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(10302) == 1);

        // The grade 4 belt's tips in the bag open the forge's smelting on it, which shows what its decompose_items give:
        // 魔晶 2 and 神练石 1; smelted, the belt is gone and they are in the bag.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.fangjuTab);
        UICamera.Tap(bag.scrollContent.getItemList().Cast<HKItemViewL>().First(v => v.data != null && v.data.itemModelId == 10302).gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).smeltingBtn.gameObject);
        HKSmelting smelting = HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow).smelting;
        RunUntil(() => smelting.startBtn.gameObject.activeSelf);
        Assert.Equal(10302, smelting.equipItemList[0].data.itemModelId);
        Assert.Equal((2, 1), (smelting.material1.data.num, smelting.material2.data.num));
        UICamera.Tap(smelting.startBtn.gameObject);
        System.Func<bool> done = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>())
            .Any(l => (l.text ?? "").Contains("分解成功"));
        RunUntil(done);
        Assert.True(done());
        lock (server.World)
        {
            Assert.Equal(new[] { (9449, 1), (9450, 2) }, me.Bag.Where(i => i.Model is 9449 or 9450 or 10302).Select(i => (i.Model, i.Count)).OrderBy(i => i.Item1));
        }
    }

    [Fact]
    public void AWeaponsMagicIsRefinedWithOneLocked()
    {
        Role me = NewRole(occupation: 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKEquipMagicLimitManager.GetInstance().LoadAllData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(9565) == 1);

        // The worn weapon's tips open the refine on its two magic properties (its tip: the stones' share given back, the
        // server's sophisticate_percentage); the attack is locked, the defence rolled and saved; with the stones spent, a
        // second refine is refused.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow).wuqi.gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).magicBtn.gameObject);
        HKEquipMagicWindow magic = HKUIManager.GetInstance().GetWindow<HKEquipMagicWindow>(HKUIDefine.WindowType.EquipMagicWindow);
        Assert.Equal(2, magic.previewMagicElements.Count);
        Assert.Equal("提示：洗练此装备消耗的所有洗练石，在此装备强化吞噬时，会80%返还,请放心洗练。", magic.tipLabel.text);
        UICamera.Tap(magic.magicElementList[0].lockToggle.gameObject);
        UICamera.Tap(magic.startBtn.gameObject);
        RunUntil(() => magic.saveBtn.gameObject.activeSelf);
        HKItemDataL rolled = HKRoleItemManager.GetInstance().getItemByPostion(1);
        UICamera.Tap(magic.saveBtn.gameObject);
        RunUntil(() => HKRoleItemManager.GetInstance().getItemByPostion(1) != rolled);
        UICamera.Tap(magic.startBtn.gameObject);
        Assert.True(magic.startBtn.gameObject.activeSelf);
        lock (server.World)
        {
            GameServer.Item weapon = me.Items.Single(i => i.Position == 1);
            Assert.Equal(12, weapon.Magic[0][1]);
            Assert.Equal(weapon.Magic[1][1], HKRoleItemManager.GetInstance().getItemByPostion(1).magicElementList[1].int_value);
            Assert.Null(weapon.Rolled);
            Assert.Equal(1, me.Items.Single(i => i.Model == 9564).Count);
            Assert.DoesNotContain(me.Items, i => i.Model == 9565);
        }
    }

    [Fact]
    public void AWornBeltIsSwappedForOneFromTheBag()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            server.World.AddToBag(me, 10301, 1);
        }
        HKSpriteManager.heroId = me.Id;
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        JoinGame(me, () => HKRoleItemManager.GetInstance().getCountByItemModelId(10301) == 2);

        // One belt is put on from its tips, then the other from the bag takes its place: the slot shows the new one.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        HKEquipWindow equip = HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        HKPackWindow bag = HKUIManager.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        UICamera.Tap(bag.fangjuTab);
        for (int worn = 1; worn <= 2; worn++)
        {
            HKItemViewL row = null;
            RunUntil(() => (row = bag.scrollContent.getItemList().Cast<HKItemViewL>().FirstOrDefault(v => v.data != null && v.data.itemModelId == 10301)) != null);
            HKItemDataL belt = row.data;
            UICamera.Tap(row.gameObject);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).dressBtn.gameObject);
            RunUntil(() => HKRoleItemManager.GetInstance().getItemByPostion(3) == belt);
            Assert.Same(belt, equip.yaodai.data);
        }
        lock (server.World)
        {
            Assert.Single(me.Items, i => i.Model == 10301 && i.Position == 3);
            Assert.Single(me.Items, i => i.Model == 10301 && i.Position >= 12);
        }
    }

    [Fact]
    public void AnAutoStrengthenShortOfGoldLeavesTheForgeAsItWas()
    {
        Role me = NewRole(occupation: 0);
        lock (server.World)
        {
            me.Gold = 100;
        }
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKItemStrengthenGradeLimitDataManager.GetInstance().LoadAllData(null);
        HKItemStrengthenUpGradeDataManager.GetInstance().LoadAllData(null);
        HKStrengthenModelDataManager.GetInstance().LoadData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.gold > 0, true);

        // The weapon's forge fills all the belts in (200 gold); confirmed with 100 gold, it is refused and the forge's
        // own view stays, nothing strengthened.
        OpenCity();
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow).wuqi.gameObject);
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).growupBtn.gameObject);
        HKGrowup growup = HKUIManager.GetInstance().GetWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow).growup;
        UICamera.Tap(growup.autoFillAllBtn.gameObject);
        RunUntil(() => growup.autoGrowupTip.gameObject.activeSelf);
        UICamera.Tap(growup.autoGrowupTip.okBtn.gameObject);
        Assert.True(growup.normalGrowupContainer.gameObject.activeSelf);
        Assert.False(growup.autoGrowupContainer.gameObject.activeSelf);
        lock (server.World)
        {
            Assert.Equal(100, me.Gold);
        }
    }
}
