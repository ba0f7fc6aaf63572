/*
 * Most handlers here take a single object payload and unpack it by casting it to an array, a boxed
 * value or a data class. Item handlers change the role item manager's dictionary and then push the
 * same change to every window listed in needUpdateWindow through its HKItemUpdateOrDelWindow
 * component. The Equip and Bag windows are refreshed even while hidden. The dictionary is keyed by
 * bag position: updateItemInfo adds items under item.postion, and deleteItem and updateItemNum
 * look up the same dictionary with the value they call itemid. The close handlers for the level-up
 * and task-award screens decide whether to reopen JoyPanel, rebuild the city HUD for pending
 * module-open effects, or leave control to the guide.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using jaldatec.events;
using Debug = UnityEngine.Debug;

public partial class HKEventSystem
{

    /// <summary>
    /// Runs when the level-up screen closes. In the city it chains the skill-open window, refreshes
    /// task progress, and then settles which HUD windows should be visible. Outside the city it
    /// closes the screen, clears HKGuanQiaPlay and broadcasts event 1123.
    /// </summary>
    public void PlayerLevelUpgradeUIClose(object _obj)
    {
        // Lifts the JoyPanel ban first so that the OpenWindow(JoyPanel) call further down can take
        // effect. CloseTaskAwardWindow can re-add this ban on its pending-effect path.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        int level = (int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level);
        if (HKApplicationEvent.InCity())
        {
            // The skill-open window is fetched only to read its skillList. It is opened only when
            // that list holds at least one entry.
            HKSkillOpenUI skillopen = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKSkillOpenUI>(HKUIDefine.WindowType.SkillOpenWin, true);
            if (skillopen.skillList.Count > 0)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SkillOpenWin);
            }
            // The level-up window is closed after the skill-open window is opened.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlayerLevelUpgrade);
            HkPlayerLevelUpgradeWindow UpgradeWin =
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HkPlayerLevelUpgradeWindow>(HKUIDefine.WindowType.PlayerLevelUpgrade, false);
            HKTaskProgressWindow task =HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTaskProgressWindow>(HKUIDefine.WindowType.TaskProgressWindow, false);
            // The task progress window is refreshed only if GetWindow returned an instance.
            if (task!=null)
            {
                task.UpdateProgress();
            }
            HKTaskObjective taskdata = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetNewesTaskData();
            // An uncommitted story task stops the method here, so neither the HUD rebuild nor the
            // JoyPanel check below runs.
            if (HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Story())
            {
                return;
            }
            //判断功能开启是不是在等待动画
            if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().waitShowEffectList.Count>0)
            {
                // This list of six window types is handed to closeAllWindow before the four core
                // HUD windows are opened again one by one.
                List<HKUIDefine.WindowType> needcloseWin=new List<HKUIDefine.WindowType>();
                needcloseWin.Add(HKUIDefine.WindowType.TaskProgressWindow);
                needcloseWin.Add(HKUIDefine.WindowType.MainCity);
                needcloseWin.Add(HKUIDefine.WindowType.MainHeroInfo);
                needcloseWin.Add(HKUIDefine.WindowType.JoyPanel);
                needcloseWin.Add(HKUIDefine.WindowType.MenuWindow);
                needcloseWin.Add(HKUIDefine.WindowType.BathHolyLightWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow(needcloseWin);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow);
                GameObject MenuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
                HKMenuWindow MenuWindowScr = MenuWindow.GetComponent<HKMenuWindow>();
                // ShowFunctionButton runs only when the static IsShowOpenEffect flag is set. With
                // the flag off, the HUD is still rebuilt but the button is not shown.
                if (HKModuleOpenDataManager.IsShowOpenEffect)
                {
                    MenuWindowScr.ShowFunctionButton();
                }
            }else
            {
                // Builds the list of active windows minus the four standard HUD windows, so only
                // extra windows remain.
                List<HKUIDefine.WindowType> winlist = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetActiveWindows();
                List<HKUIDefine.WindowType> keeplist=new List<HKUIDefine.WindowType>();
                keeplist.Add(HKUIDefine.WindowType.TaskProgressWindow);
                keeplist.Add(HKUIDefine.WindowType.MainCity);
                keeplist.Add(HKUIDefine.WindowType.MainHeroInfo);
                keeplist.Add(HKUIDefine.WindowType.MenuWindow);
                // Removes each HUD type once, by index. Example: active [MainCity, MenuWindow,
                // BagWindow] becomes [BagWindow], so JoyPanel stays closed.
                for (int i = 0; i < keeplist.Count; i++)
                {
                    if (winlist.Contains(keeplist[i]))
                    {
                        winlist.RemoveAt(winlist.IndexOf(keeplist[i]));
                    }
                }
                // JoyPanel is reopened only when no window other than the standard HUD is left
                // open.
                if (winlist.Count == 0)
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
            }
        }
        else
        {
            // Outside the city there is no HUD to rebuild. The screen is closed and event 1123 is
            // broadcast after ClearGuanQia, so listeners see the cleared state.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlayerLevelUpgrade);
            HKGuanQiaPlay.Instance.ClearGuanQia();
            //关闭升级界面 继续剧情
            getInstance().broadcastEvent(1123, null);
        }
    }
    //显示副本信息界面
    public void ShowDungeonMessage(object _obj){
        // The payload is ignored; the dungeon message window is opened unconditionally.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonMessageWindow);
    }
    //血量发生变化
    public void properytyChange(object _obj)
    {
        // A null payload is ignored. Otherwise the payload must be an object array with an
        // HKProperty at index 0 and an HKSpriteL at index 1.
        if (_obj == null)
        {
            return;
        }
        object[] obj = (object[])_obj;
        HKProperty hkp = obj[0] as HKProperty;
        HKSpriteL hksl = obj[1] as HKSpriteL;

        //血量
        if (hkp.propertyKey == 2)
        {
            // HP sync from this event applies only inside the multi-PVP mode; elsewhere the method
            // returns without touching the sprite.
            if (!CommonTools.IsInMorePVP())
            {
                return;
            }
            //扣血
            if (hksl.Data.hp > hkp.int_value)
            {
                // The new HP is applied and the difference is shown as damage. Example: hp 100,
                // int_value 70 gives a 30 shown as damage. An incoming value of 0 also calls
                // Dead().
                int value = hksl.Data.hp - hkp.int_value;                
                hksl.Data.ModifyHP(hkp.int_value);
                HKDebug.Error(string.Format("当前血量;{0}",hksl.Data.hp), "HKDEBUG");
                hksl.ui.ShowAttackNum(value, false);
                if (hkp.int_value == 0)
                {
                    hksl.Dead();
                }
            }
            //加血
            else if (hksl.Data.hp < hkp.int_value)
            {
                // Healing path. Example: hp 40, int_value 55 shows 15 as a heal. When the values
                // are equal, neither branch runs and nothing is shown.
                int value = hkp.int_value - hksl.Data.hp;
                hksl.Data.ModifyHP(hkp.int_value);
                hksl.ui.ShowAttackNum(value, true);
            }
        }
    }

    /**
     *  0   物品id
     *  1   改变后的itemNum
     */
    public void updateItemNum(object obj)
    {
        // The payload must be an object array holding boxed shorts. Unboxing needs the exact type
        // short, so index 0 is unboxed as short before it is widened to int.
        object[] objs = obj as object[];
        //操作的物品道具id
        int itemid = (short)objs[0];
        // The count is the absolute new count, not a delta; it replaces dbitem.num below.
        short num = (short)objs[1];
        HKItemDataL dbitem;
        //根据物品道具id 找到该实例数据

        if (HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems().TryGetValue(itemid, out dbitem))
        {
            // In the rift, only an increase is announced, and the shown amount is new minus old.
            // Example: old 2, new 5 shows 3. Decreases show no tip.
            if (CommonTools.IsInRift() && num > dbitem.num)
            {
                CommonTools.ShowGetItemTips(dbitem, (num - dbitem.num));
            }
            //物品id 个数更新
            dbitem.num = num;
            // Each window in needUpdateWindow that exists is refreshed if it is active.
            // EquipWindow and BagWindow are refreshed even when hidden, so their contents stay in
            // sync for the next time they open.
            for (int j = 0; j < needUpdateWindow.Length; j++)
            {
                GameObject needUpdateObj = 
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(needUpdateWindow[j], false);
                if (needUpdateObj != null)
                {
                    if (needUpdateObj.activeSelf || needUpdateWindow[j] == HKUIDefine.WindowType.EquipWindow
                        || needUpdateWindow[j] == HKUIDefine.WindowType.BagWindow)
                    {
                        HKItemUpdateOrDelWindow windowScr =
                           needUpdateObj.GetComponent<HKItemUpdateOrDelWindow>();
                        windowScr.updateItem(dbitem);
                    }
                }
            }
            //默认图标强化
            if (dbitem.itemModelId == 9564 || dbitem.itemModelId == 9565)
            {
                // For item models 9564 and 9565, an open equip magic window also recounts its
                // material totals.
                HKEquipMagicWindow EquipMagicUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipMagicWindow>(HKUIDefine.WindowType.EquipMagicWindow, false);
                if (EquipMagicUI != null)
                    EquipMagicUI.UpdateMaterialItemNum();
            }
        }
    }

    /**
     * 0     itemid 物品id
     */
    public void deleteItem(object obj)
    {
        // The payload is a boxed short, which is both the dictionary key and the slot checked by
        // IsInBody. The indexer lookup assumes the key is present.
        short itemid = (short)obj;
        // The entry is read before it is removed, so the model id check at the end still has the
        // item data.
        HKItemDataL dbitem = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems()[itemid];
        //更新时装的箱子
        if (itemid == 9)
        {
            // Keys 9, 10 and 11 clear the hero's FashionWeapon, FashionCoat and FashionWing
            // respectively. Any other key leaves the fashion fields alone.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon = null;
        }
        else if (itemid == 10)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat = null;
        }
        else if (itemid == 11)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing = null;
        }
        // The removal happens before the windows are told, so any window that reads the dictionary
        // during removeItem already sees the item gone.
        HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems().Remove(itemid);
        for (int j = 0; j < needUpdateWindow.Length; j++)
        {
            GameObject needUpdateObj =
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(needUpdateWindow[j], false);
            if (needUpdateObj != null)
            {
                // Uses the same refresh rule as the other item handlers: active windows, plus
                // EquipWindow and BagWindow even when hidden.
                if (needUpdateObj.activeSelf ||
                    needUpdateWindow[j] == HKUIDefine.WindowType.EquipWindow
                    || needUpdateWindow[j] == HKUIDefine.WindowType.BagWindow)
                {
                    HKItemUpdateOrDelWindow windowScr =
                       needUpdateObj.GetComponent<HKItemUpdateOrDelWindow>();
                    windowScr.removeItem(itemid);
                }
            }
        }
        // Removing an item from a body slot re-dresses the hero model through updateRoleEquipView.
        if (HKItemDefine.IsInBody(itemid))
        {
            //更新# 服饰
            updateRoleEquipView();
        }
        //更新加速卡
        if (dbitem.itemModelId == 9450)
        {
            // Removing item model 9450 broadcasts event 1020, just as adding or updating it does
            // in updateItemInfo.
            getInstance().broadcastEvent(1020, null);
        }
    }

    /**
     *  0   物品位置   key
     *  1   物品item
     */
    public void updateItemInfo(object obj)
    {
        // The payload is a whole HKItemDataL. Its postion decides whether this is an add (the slot
        // is empty) or a replace (the slot is taken).
        HKItemDataL item = obj as HKItemDataL;
        //获取背包的实例上有没有这个
        HKItemDataL afterItem = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(item.postion);

        // Add path. The item is inserted under its position and every window in needUpdateWindow
        // gets addItem instead of updateItem.
        if (afterItem == null)
        {
            // A new slot has no previous count, so the tip shows the item's full num.
            if (CommonTools.IsInRift())
            {
                CommonTools.ShowGetItemTips(item, item.num);
            }
            //如果这个位置没有此物品
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems().Add(item.postion, item);

            // Same refresh rule as the other handlers; each qualifying window receives addItem
            // with the new item.
            for (int i = 0; i < needUpdateWindow.Length; i++)
            {
                HKUIDefine.WindowType type = needUpdateWindow[i];
                GameObject needUpdateObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(type, false);
                if (needUpdateObj != null)
                {
                    if (needUpdateObj.activeSelf
                        || needUpdateWindow[i] == HKUIDefine.WindowType.EquipWindow
                        || needUpdateWindow[i] == HKUIDefine.WindowType.BagWindow)
                    {
                        HKItemUpdateOrDelWindow windowScr =
                              needUpdateObj.GetComponent<HKItemUpdateOrDelWindow>();
                        windowScr.addItem(item);

                    }
                }
            }


            //加入物品后判断是不是装备 更新背包红点
            if (HKItemDefine.IsEquip(item.itemModel))
            {
                // Only equipment triggers the bag red-dot recheck on the main menu.
                HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckMainMenu_Bag();
            }
            //教学相关 检测物品更新
            HKUITurnedWindow.CheckItemChange(item);
            //更新加速卡
            if(item.itemModelId == 9450)
            {
                // Event 1020 is broadcast for item model 9450 on both the add and the replace
                // path.
                getInstance().broadcastEvent(1020, null);
            }

            // Returning here keeps the replace path below from also running for a newly added
            // item.
            return;
        }
        else
        {
            // Replace path. The tip shows the change in count. Example: old 3, new 5 shows 2. A
            // drop in count gives a negative amount here.
            if (CommonTools.IsInRift())
            {
                CommonTools.ShowGetItemTips(item, (item.num - afterItem.num));
            }
            //如果这个位置上有此物品
            item.isSelected = afterItem.isSelected;
            //删除一个 代表发生变化
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems().Remove(item.postion);
            // The new object keeps the old selection flag and then replaces the old entry: it is
            // removed and added again under the same position.
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems().Add(item.postion, item);

            // Each qualifying window gets updateItem. Unlike the add path, CheckItemChange runs
            // once per refreshed window, not once in total.
            for (int index = 0; index < needUpdateWindow.Length; index++)
            {
                HKUIDefine.WindowType type = needUpdateWindow[index];
                GameObject needUpdateObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(type, false);
                if (needUpdateObj != null)
                {
                    if (needUpdateObj.activeSelf || needUpdateWindow[index] == HKUIDefine.WindowType.EquipWindow
                        || needUpdateWindow[index] == HKUIDefine.WindowType.BagWindow)
                    {
                        HKItemUpdateOrDelWindow windowScr =
                           needUpdateObj.GetComponent<HKItemUpdateOrDelWindow>();
                        // updateItem receives the new object, so windows must re-read from it and
                        // not from any reference they kept to the old entry.
                        windowScr.updateItem(item);
                        //教学相关 检测物品更新
                        HKUITurnedWindow.CheckItemChange(item);
                    }
                }
            }

            //默认图标强化
            HKEquipMagicWindow EquipMagicUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipMagicWindow>(HKUIDefine.WindowType.EquipMagicWindow, false);
            // An open equip magic window is told about the change through an ItemDataChange event
            // that wraps the item.
            if (EquipMagicUI != null)
            {
                EquipMagicUI.EquipChange(new BaseEvent(HKApplicationDefine.HKSystemEvent.ItemDataChange, new object[] { item }));
                // The material recount checks the model id of the old entry, so a slot that held
                // 9564 or 9565 before this update triggers it.
                if (afterItem.itemModelId == 9564 || afterItem.itemModelId == 9565)
                    EquipMagicUI.UpdateMaterialItemNum();
            }
            //更新加速卡
            if (item.itemModelId == 9450)
            {
                // Item model 9450 broadcasts event 1020, as on the add path.
                getInstance().broadcastEvent(1020, null);
            }
        }
    }

    /**
     * 主要是背包用来交换数据的
     *           0   -- item1
     *           1   -- curItem.postion
     *           2   -- item2
     *           3   -- openItem.postion
     */
    public void exchangeItem(object obj)
    {
        // The payload is a four-slot array: item and position, then the other item and its
        // position. The positions are boxed shorts, and either item may be null.
        object[] objs = obj as object[];
        HKItemDataL curItem = objs[0] as HKItemDataL;
        short curItemPostion = (short)objs[1];
        HKItemDataL openItem = objs[2] as HKItemDataL;
        short openItemPostion = (short)objs[3];
        // The windows receive the swap as given. The role item dictionary is not changed by this
        // handler.
        for (int index = 0; index < needUpdateWindow.Length; index++)
        {
            HKUIDefine.WindowType type = needUpdateWindow[index];
            GameObject needUpdateObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(type, false);

            if (needUpdateObj != null)
            {
                if (needUpdateObj.activeSelf ||
                    needUpdateWindow[index] == HKUIDefine.WindowType.EquipWindow || needUpdateWindow[index] == HKUIDefine.WindowType.BagWindow)
                {
                    HKItemUpdateOrDelWindow windowScr =
                                    needUpdateObj.GetComponent<HKItemUpdateOrDelWindow>();
                    windowScr.exchangeItem(curItem, curItemPostion, openItem, openItemPostion);
                }
            }
        }

        // The hero is re-dressed if either item's current position or either passed position is a
        // body slot, so moves both into and out of equipped slots count.
        if ((curItem != null &&
            (HKItemDefine.IsInBody(curItem.postion) || HKItemDefine.IsInBody(curItemPostion))) ||
            (openItem != null &&
            (HKItemDefine.IsInBody(openItem.postion) || HKItemDefine.IsInBody(openItemPostion))))
        {
            //更新# 服饰
            updateRoleEquipView();
        }


        //判断是不是装备，是的话加在检测 猜测背包红点
        if ((curItem != null && curItem.itemModel.IsEquip()) ||
             (openItem != null && openItem.itemModel.IsEquip())
            )
        {
            // The bag red dot is rechecked if either swapped item is equipment.
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckMainMenu_Bag();
        }
    }

    //主角变身后刷新技能按钮
    public void heroShapeshift(object obj)
    {
        // A null payload is ignored. Otherwise it must be a boxed int.
        if (obj == null)
            return;
        int state = (int)obj;
        HKSpriteDefine.HKPlayerState playerState = (HKSpriteDefine.HKPlayerState)state;
        // Passes true to GetWindow for the fight button. Skills are refreshed only if that window
        // is currently active.
        GameObject fightButton = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.FightButton, true);
        if (fightButton.activeSelf)
        {
            HKUISkillControlWindow skillControl = fightButton.GetComponent<HKUISkillControlWindow>();
            skillControl.RefreshSkill();
        }
    }

    //更新#服饰相关信息#
    private void updateRoleEquipView()
    {
        // Rebuilds the hero's look from every body-slot equip view, using the hero's occupation
        // cast to HKPlayerState.
        HKClothManager.ChangeCloth(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject,
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip().ToArray(),
            (HKSpriteDefine.HKPlayerState)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation)
            );

    }

    /**
     * 点击背包后更新锻造界面
     * */
    private void OnPackItemClick(object obj)
    {
        // The payload must be an HKItemDataL; its model id and name are logged before dispatch.
        HKItemDataL item = obj as HKItemDataL;
        HKDebug.Log(item.itemModel.id + "-" + item.itemModel.name_i18n, "g", "HKDEBUG");

        // Nothing happens unless the forge window exists and carries an HKForgeWindow component.
        GameObject forgeWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ForgeWindow, false);
        if (forgeWindow != null)
        {
            HKForgeWindow forgeWindowScr = forgeWindow.GetComponent<HKForgeWindow>();
            if (forgeWindowScr != null)
            {
                // The current pack window mode chooses which forge panel is refreshed. Modes not
                // listed here do nothing.
                switch (HKPackWindow.mode)
                {
                    case HKPackDefine.Style.Growup_Equip:
                        // The growup, inlay and suit cases pass the forge data manager's current
                        // selection, not the clicked item.
                        forgeWindowScr.SetGrowupMainEquip(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip);
                        break;
                    case HKPackDefine.Style.Inlay_Equip:
                        forgeWindowScr.SetInlayMainEquip(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip);
                        break;
                    case HKPackDefine.Style.StoneMake:
                        //先获取该宝石在背包的个数，然后传过去
                        int gemCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(item.itemModelId);
                        // Only StoneMake uses the clicked item. It is passed along with the bag
                        // count of items that share its model id.
                        forgeWindowScr.SetGemMakeMaterialGem(item, gemCount);
                        break;
                    case HKPackDefine.Style.Smelting:
                        forgeWindowScr.SetSmeltingEquip();
                        break;
                    case HKPackDefine.Style.MakeSuit:
                        forgeWindowScr.SetMakeSuitEquip(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().suitEquip);
                        break;
                }
            }
        }
    }

    /**
     * 点击功能按钮事件
     * */
    private void OnFunBtnClick(object obj)
    {
        // A null payload is ignored. Otherwise it must be a boxed int that maps onto FunBtn.
        if (obj == null)
            return;
        GameObject forgeWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ForgeWindow, false);
        // The forge window and its HKForgeWindow component are assumed to exist here; there is no
        // null check, unlike OnPackItemClick.
        HKForgeWindow forgeWindowScr = forgeWindow.GetComponent<HKForgeWindow>();
        HKPackDefine.FunBtn btnType = (HKPackDefine.FunBtn)(int)obj;
        switch (btnType)
        {
            //镶嵌
            case HKPackDefine.FunBtn.InlayBtn:
                // The stone's selection flag is cleared before the request. The request carries
                // the equip position, the forge window's inlay slot index narrowed to a byte, and
                // the stone position.
                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone.isSelected = false;
                HKRequestManager.getInstance().reqStoneItem_Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip.postion, (byte)(forgeWindowScr.inlay.slotIndex),
                    HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone.postion);
                break;
            //返回装备成长时取消按钮为取消预览                                                   
            case HKPackDefine.FunBtn.CancelBtn:
                break;
            //预览装备,准备培养
            case HKPackDefine.FunBtn.MaterialReadyBtn:
                // A preview is requested only when materials are chosen; the positions are copied
                // into a new list of shorts.
                if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count > 0)
                {
                    List<short> materialPostionList = new List<short>();
                    for (int i = 0; i < HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count; i++)
                    {
                        materialPostionList.Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList[i].postion);
                    }
                    HKRequestManager.getInstance().reqGrowupPreview(
                                                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip.postion,
                                                materialPostionList);
                }
                // SetGrowupMaterials runs even when the material list is empty and no preview
                // request was sent.
                forgeWindowScr.SetGrowupMaterials();
                break;
            case HKPackDefine.FunBtn.SmeltingEquipReadyBtn:
                forgeWindowScr.SetSmeltingEquip();
                break;
        }
    }

    /**
     * 单个联系人小窗口点击后，显示红点提示
     */
    private void OnLinkManClick(object obj)
    {
        // Payloads that are not HKContactsData are ignored. Otherwise the main city window is
        // assumed to exist, and its dot tip is shown.
        HKContactsData cData = obj as HKContactsData;
        if (cData == null)
            return;
        HKCityMainWindowLayer mc = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        mc.tipManager.ShowDotTip();
    }

    //注意：在设置Boss名字和血量的时候需要调整父节点
    //TopGenerator --> HKHeroInfoWindow.TopGenerator
    //当欢迎界面消失时，打开
    private void OnBossNameHpOpen(object obj)
    {
        // Both windows must exist. The boss bar is then reparented under the hero info window's
        // topOffset.
        GameObject bossObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BossNameHPWinow, false);
        GameObject heroInfoObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (bossObj != null && heroInfoObj != null)
        {
            HKHeroInfoWindow heroInfoScr = heroInfoObj.GetComponent<HKHeroInfoWindow>();
            // After reparenting, local position and scale are reset, so the bar sits exactly at
            // the anchor at unit scale whatever its previous parent was.
            bossObj.transform.parent = heroInfoScr.topOffset;
            bossObj.transform.localPosition = Vector3.zero;
            bossObj.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Shows or hides a module tip on the menu window.
    /// </summary>
    public void ShowCityMainModuleTip(object obj)
    {
        object[] objs = obj as object[];
        // The payload needs at least two entries: a boxed int module type and a boxed bool
        // visibility flag. Anything shorter or not an array is ignored.
        if (objs == null || objs.Length < 2)
            return;
        HKModuleDefine.moduleType tipType = (HKModuleDefine.moduleType)(int)objs[0];
        bool isShow = (bool)objs[1];
        GameObject MenuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
        // The tip is only set if the menu window exists.
        if (MenuWindow != null)
        {
            HKMenuWindow menu = MenuWindow.GetComponent<HKMenuWindow>();
            menu.ShowTip(tipType, isShow);
        }
    }

    /// <summary>
    /// Cancels the hero's current navigation.
    /// </summary>
    public void StopNavigate(object _obj)
    {
        //点击弹窗界面的时候让界面停止
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Without a hero nothing is reset. Without a nav agent component, only npcL is cleared
        // before the method returns.
        if (hero == null)
            return;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL = null;
        HKNavMeshAgentOfSprite agentScr = hero.GetComponent<HKNavMeshAgentOfSprite>();
        if (agentScr == null)
            return;
        // Stops the nav target, resets the nav mode to Run and the target position to zero, and
        // then resets the NPC enter state of every NPC.
        hero.StopNavTarget();
        HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_targetPosition = Vector3.zero;
        //重置npc进入状态
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ResetAllNpclEnterState(null);
    }

    /// <summary>
    /// 任务完成
    /// 如果是等级升级，会先打开升级的界面
    /// </summary>
    /// 参数 数据结构
    /// 外层&HKTaskObjective&(HKTaskObjective)
    /// 内层&正常完成&为空
    ///               练功 战斗&战斗模块 成就值
    ///               杀怪&杀怪数量
    ///               经验值&经验数量
    ///               装备评分&自身装备总评分
    ///               升级&升级任务为空val 装备任务为id
    ///               开启模块&开启模块id
    ///               通关副本&副本模块id
    public void OpenTaskAwardWindow(object _obj)
    {
        //完成主线T9的时候不加载    退出地城仍为主线是会打开
        HKTaskObjective losk = _obj as HKTaskObjective;
        // A non-null objective replaces the stored one. A null payload falls back to the last
        // stored objective, so the window can be reopened later without new data.
        if (losk != null)
        {
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_finishTaskObjective = losk;
        }
        HKTaskObjective lsTo = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_finishTaskObjective;
        // The award window is never opened over an active level-up window, and only for an
        // objective that exists and is not yet committed.
        GameObject PlayerLevelUpgradeObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PlayerLevelUpgrade, false);
        //任务经验不相同 升级界面打开开关为false 以及升级任务未提交状态
        if (PlayerLevelUpgradeObj == null || !PlayerLevelUpgradeObj.activeSelf)
        {
            if (lsTo != null && !(lsTo.isCommit))
            {
                GameObject taskWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskAwardWindow);
            }
        }
    }

    //关闭任务奖励界面
    public void CloseTaskAwardWindow(object _obj)
    {

        // Lifts the JoyPanel ban so that the JoyPanel open at the end can take effect. The
        // pending-effect path below bans it again.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);

        // When the level-up happened during the task, the upgrade event is broadcast before the
        // award window closes, and the rest of the HUD flow is left to that event's handlers.
        if (HKApplicationDefine.UpgradeLevelInTask)
        {
            getInstance().broadcastEvent((int)HKEventID.UPGRADELEVELINBATTLE, null);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskAwardWindow);
        }
        else
        {

            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskAwardWindow);
            // The guide is resumed after the award window closes; later branches may still return
            // before JoyPanel is shown.
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
            GameObject progressWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
            if (progressWindow != null && progressWindow.activeSelf)
            {
                HKTaskProgressWindow progressWindowScr = progressWindow.GetComponent<HKTaskProgressWindow>();
                progressWindowScr.UpdateProgress();
            }
            // An uncommitted story task stops the method here, leaving JoyPanel closed.
            if (HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Story())
            {
                return;
            }

            //当功能开启的时候，如果第一时间做了其他操作，那么就不再弹出功能开启的动画
            if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().waitShowEffectList.Count > 0)
            {

                // For pending module-open effects, all windows are closed, JoyPanel is banned, and
                // the city UI is opened with no delay. This happens before the menu window is
                // fetched for ShowFunctionButton.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0f);
                GameObject menuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
                HKMenuWindow menuWindowScr = menuWindow.GetComponent<HKMenuWindow>();
                menuWindowScr.ShowFunctionButton();

                return;
            }
            // When guiding is on, a constraint guide exists and no modal window is open, the
            // method returns and the guide keeps control without JoyPanel.
            Table_TaskNovice noviceTask = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GetFirstConstraintGuide();
            if (HKApplicationDefine.GuideFlag && noviceTask != null && !HKSingletonMonoBehaviour<HKUIManager>.GetInstance().HasOpenModelWindow())
            {
                return;
            }

            // Otherwise JoyPanel opens only if no modal window is showing.
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().HasOpenModelWindow())
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
            }
        }
    }

    //签到物品点击事件
    public void SignInItemClick(object _obj)
    {
        // The payload must be a boxed int day id. It is looked up together with the sign-in data
        // manager's current month.
        int _id = (int)_obj;//数据库中黑骑士月签到的id和实际的id相同
        Table_SignInModel data = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetSignInDataByMonthAndDay(HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().month, _id);
        // A row with no reward text shows nothing.
        if (string.IsNullOrEmpty(data.reward_item))
            return;
        // The reward text is split on '|'. Index 0 is parsed as the item model id and index 1 as
        // the count. Example: "1234|3" gives model 1234 and count 3.
        string[] arr = data.reward_item.Split('|');
        HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(int.Parse(arr[0]));
        if (itemData != null)
        {
            // Builds an item only for display, with position -1 and the grade and model copied
            // from the item data. It is also stored in currTipData.
            HKItemDataL item = new HKItemDataL();
            item.postion = -1;
            item.itemModelId = itemData.id;
            item.itemModel = itemData;
            item.grade = (byte)itemData.grade;
            item.num = short.Parse(arr[1]);
            currTipData = item;
            GameObject signInWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SignInWindow, false);
            HKSignInWindow signIn = signInWindow.GetComponent<HKSignInWindow>();

            GameObject EquipTips = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquIpItemTipsWindow, false);
            GameObject ItemTips = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CommonItemTipsWindow, false);
            // Equipment uses the equip tips window, and all other items use the common item tips
            // window. Both are parented under the sign-in window's right anchor.
            if (itemData.IsEquip())
            {
                // The common tips window is closed before the equip tips open, so only one tip
                // shows.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CommonItemTipsWindow, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EquIpItemTipsWindow);
                HKAudio.Play("Sound_UI_Window_FlyIn", 1.0f);
                HKEquipItemTipsWindow EquipTipsScr = EquipTips.GetComponent<HKEquipItemTipsWindow>();
                EquipTipsScr.setItemData(item);
                EquipTipsScr.transform.parent = signIn.right.transform;
                // The tip slides from x = 992 to the local origin over
                // tweenDuration_HeroDetailInfo.
                TweenPosition tweenposition =
                    TweenPosition.Begin(EquipTipsScr.gameObject,
                    HKUIDefine.tweenDuration_HeroDetailInfo, new Vector3(0, 0, 0));
                tweenposition.from = new Vector3(992, 0, 0);
                // Removes CloseTipTweenFinished from onFinished, so the end of this slide-in does
                // not run the close handler.
                EventDelegate.Remove(tweenposition.onFinished, CloseTipTweenFinished);
                // Only the left close button is shown, and the equip window is closed after the
                // tip is set up.
                EquipTipsScr.closeBtn_left.gameObject.SetActive(true);
                EquipTipsScr.closeBtn_right.gameObject.SetActive(false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EquipWindow, true);
            }
            else
            {
                // For the common tip, reparenting happens before OpenWindow, the reverse of the
                // equip path's order.
                ItemTips.transform.parent = signIn.right.transform;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CommonItemTipsWindow);
                TweenPosition tweenposition =
                    TweenPosition.Begin(ItemTips.gameObject,
                    HKUIDefine.tweenDuration_HeroDetailInfo, new Vector3(0, 0, 0));
                tweenposition.from = new Vector3(992, 0, 0);
                EventDelegate.Remove(tweenposition.onFinished, CloseTipTweenFinished);
                CommonItemTipsWindow itemtips = ItemTips.GetComponent<CommonItemTipsWindow>();
                itemtips.setItemData(item);
                // The common tip also turns on its background mask.
                itemtips.ShowBgMask(true);
            }
        }
    }

    //引导条件监测
    public void GuideOfConstraint(object _obj)
    {
        //战斗中无法引导  条件检测广播不在战斗中广播
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload && HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity"
            && HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level >= 9
            && (!HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().IsSceneDownloadSuck()))
        {
            //加载城市
            HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().SceneAssetBundleDownloadValidate();
            // On the main city scene at hero level 9 or above, with the download option on and the
            // scene download not finished, this starts the download check and returns before any
            // guide check.
            return;
        }
        // Any of the following cases pauses the guide and returns: guide flag off (no pause, just
        // return), not in the city, a modal window open, or an uncommitted story task.
        if (!HKApplicationDefine.GuideFlag)
        {
            return;
        }
        //引导模块走状态监测 保证反复回主城加红点不断关闭引导
        if (!HKApplicationEvent.InCity())
        {
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause();
            return;
        }
        //模式窗口开启 保证关闭窗口执行广播时打断引导
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().HasOpenModelWindow())
        {
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause();
            return;
        }
        //主线任务进程式 任务栏指示存在 必须将该任务处理掉
        bool havaTaskMain = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Story();
        if (havaTaskMain)
        {
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause();
            return;
        }
        //逻辑上剥离刷新引导模块广播直接带bool参数进来 防止多次广播数据过多影响操作
        bool isSet = (bool)_obj;
        // The payload must be a boxed bool. True starts the first pending constraint guide, and
        // false pauses the guide.
        if (isSet)
        {
            Table_TaskNovice noviceTask = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GetFirstConstraintGuide();
            if (noviceTask != null)
            {
                // The novice task is marked with WantGuideTaskNovice before StartGuide(1). If no
                // constraint guide exists, nothing is started and the guide is not paused.
                HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(noviceTask.id);
                HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide(1);
            }


        }
        else
        {
            // A false flag pauses the guide even when every earlier check passed.
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause();
        }
    }

}
