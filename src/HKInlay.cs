/*
 * Drives the gem inlay panel: it shows one piece of equipment with its gem slots, and it turns
 * clicks on slots and buttons into events or server requests for inlaying, removing or unlocking.
 * SetEquip rebuilds every slot from the equipment's StoneIds. Refresh receives the updated item
 * after a server action and picks feedback by the forge data manager's Inlay_Type. The selected
 * slot (currItemSlot and slotIndex) is shared by the click handlers, Update and Refresh, so each
 * inlay or removal acts on the most recently selected slot. Auto inlay queues slot and stone
 * pairs, and Update sends them one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
//宝石镶嵌
public class HKInlay : MonoBehaviour
{
    /// <summary>
    /// Forge window that owns this panel; closing returns to its main UI when the panel was opened
    /// from the forge window.
    /// </summary>
    HKForgeWindow baseParent;
    public UIButton autoInlayBtn;

    //关闭按钮
    public UIButton closeBtn;
    //装备描述
    public UILabel inlayTip;
    //装备
    public HKMaterialItem equipItem;

    /// <summary>
    /// Shows the equipment name, coloured by its grade.
    /// </summary>
    public UILabel mainItemLabel;
    //宝石孔
    public List<HKMaterialItem> stoneItemList;
    //卸载按钮
    public UIButton removeBtn;
    //选择按钮背景框
    public UISprite selectSp;

    /// <summary>
    /// Played on the equipment icon when SetEquip is asked for an effect.
    /// </summary>
    public ParticleSystem equipPar;
    /// <summary>
    /// Moved onto the chosen slot and played when an inlay succeeds.
    /// </summary>
    public ParticleSystem inlayPar;

    /// <summary>
    /// Slot last chosen by StoneItemClick or by Update's auto-inlay step; Refresh uses it to place
    /// effects and fade its label.
    /// </summary>
    [HideInInspector]
    public HKMaterialItem currItemSlot;

    /// <summary>
    /// Index of currItemSlot in stoneItemList, which is also the index into the equipment's
    /// StoneIds.
    /// </summary>
    [HideInInspector]
    public int slotIndex;
    /// <summary>
    /// Gem model id saved before a removal request, because after removal the slot reads 0 and the
    /// removed gem's property can no longer be looked up from it.
    /// </summary>
    int removeStoneId;

    /// <summary>
    /// True during the 0.2 second inlay animation; it pauses auto inlay and blocks the close
    /// button.
    /// </summary>
    public bool showPar = false;
    /// <summary>
    /// Queue of (slot index, stone) pairs filled by AutoInlay and drained by Update.
    /// </summary>
    public List<KeyValuePair<int, HKItemDataL>> autoInlayStoneList;
    /// <summary>
    /// Makes Init run once, so button and click handlers are not added twice.
    /// </summary>
    private bool isInit = false;

    void Update()
    {
        // Sends at most one queued inlay every fifth frame, and only while no inlay animation is
        // running.
        if (Time.frameCount % 5 == 0 && !showPar)
        {
            if (autoInlayStoneList != null && autoInlayStoneList.Count > 0)
            {
                slotIndex = autoInlayStoneList[0].Key;
                currItemSlot = stoneItemList[slotIndex];
                // The stone is stored on the forge data manager before the event is sent, so the
                // inlay handler for event 1065 can find it.
                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone = autoInlayStoneList[0].Value;
                HKEventSystem.getInstance().broadcastEvent(1065, HKPackDefine.FunBtn.InlayBtn);
                // Removing the head moves the queue forward; once it is empty, Update does
                // nothing.
                autoInlayStoneList.RemoveAt(0);
            }
        }
    }
    public void Init(HKForgeWindow _baseParent)
    {
        if (isInit)
            return;
        isInit = true;
        baseParent = _baseParent;
        // All three buttons share one handler, which tells them apart through UIButton.current.
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
        EventDelegate.Add(removeBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoInlayBtn.onClick, OnBtnClick);

        equipItem.OnItemClick += OnEquipClick;

        ClearData();
    }

    /// <summary>
    /// A null item clears the panel. Otherwise the item fills the equipment slot and the hint text,
    /// with the allowed gem types in brackets, and every gem slot is rebuilt from StoneIds.
    /// </summary>
    public void SetEquip(HKItemDataL _equip, bool showEffect)
    {
        if (_equip == null)
        {
            ClearData();
            return;
        }
        equipItem.SetData(_equip);
        List<string> tList = HKItemDefine.getGemTypeByEquip(_equip.itemModel.equipment_position);
        // The hint lists the gem types that getGemTypeByEquip allows for this equipment position.
        inlayTip.text = "不同类型装备只能镶嵌指定类型的宝石.这件装备可镶嵌的宝石是:";
        for (int i = 0; i < tList.Count; i++)
        {
            inlayTip.text += "【"+tList[i]+"】";
        }
        inlayTip.text += "[-]";
        if (showEffect)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(equipPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(equipPar, true);
            // The icon and quality frame stay hidden for 0.1 seconds, so they come back while the
            // equipment effect plays.
            equipItem.itemIco.alpha = 0;
            equipItem.qualitySp1.alpha = 0;
            vp_Timer.In(0.1f, () => 
                {
                    equipItem.itemIco.alpha = 1;
                    equipItem.qualitySp1.alpha = 1;
                });
        }
        //装备强化等级和名字
        mainItemLabel.color = HKItemDefine.getGradeFontColor(_equip.grade);
        mainItemLabel.text = _equip.itemModel.name_i18n;
        // The auto inlay button starts hidden and is shown only when an opened slot turns out to
        // be empty.
        autoInlayBtn.gameObject.SetActive(false);
        for (int i = 0; i < stoneItemList.Count; i++)
        {
            // Slots whose index is below StoneIds.Length are opened; the value stored there is a
            // gem model id, or 0 when the slot is empty.
            if (i < _equip.StoneIds.Length)
            {
                int _itemModelId = _equip.StoneIds[i];
                if (_itemModelId == 0)
                {
                    stoneItemList[i].SetData(null);
                    autoInlayBtn.gameObject.SetActive(true);
                }
                else
                {
                    // Builds an item used only for display, taking grade and power from the gem's
                    // model.
                    HKItemDataBase tItemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemModelId);
                    HKItemDataL displayItem = new HKItemDataL();
                    displayItem.itemModel = tItemData;
                    displayItem.grade = (byte)tItemData.grade;
                    displayItem.capacity = tItemData.power;
                    displayItem.itemModelId = _itemModelId;
                    stoneItemList[i].SetData(displayItem);
                }
                stoneItemList[i].isLock = false;
                stoneItemList[i].OnItemClick = StoneItemClick;
                stoneItemList[i].ShowAddSp(true);
            }
            else
            {
                // Slots past StoneIds.Length are locked, and their click handler is removed here.
                stoneItemList[i].Clear();
                stoneItemList[i].isLock = true;
                stoneItemList[i].OnItemClick = null;
                stoneItemList[i].ShowAddSp(false);
            }
            stoneItemList[i].ShowTip(string.Empty);
        }
        // The first locked slot, whose index equals StoneIds.Length, gets its handler back and
        // shows its unlock price. For example, with length 2, slots 0 and 1 are open, slot 2 shows
        // 8 diamonds and slot 3 shows locked. The prices match those in StoneItemClick. No case
        // matches at length 4 or more, so no unlock tip is shown.
        switch (_equip.StoneIds.Length)
        {
            case 0:
                stoneItemList[0].OnItemClick += StoneItemClick;
                stoneItemList[0].ShowTip(string.Format("{0}钻石\n开启", 3));
                stoneItemList[1].ShowTip("锁定");
                stoneItemList[2].ShowTip("锁定");
                stoneItemList[3].ShowTip("锁定");
                break;
            case 1:
                stoneItemList[1].OnItemClick += StoneItemClick;
                stoneItemList[1].ShowTip(string.Format("{0}钻石\n开启", 5));
                stoneItemList[2].ShowTip("锁定");
                stoneItemList[3].ShowTip("锁定");
                break;
            case 2:
                stoneItemList[2].OnItemClick += StoneItemClick;
                stoneItemList[2].ShowTip(string.Format("{0}钻石\n开启", 8));
                stoneItemList[3].ShowTip("锁定");
                break;
            case 3:
                stoneItemList[3].OnItemClick += StoneItemClick;
                stoneItemList[3].ShowTip(string.Format("{0}钻石\n开启", 12));
                break;
        }
        removeBtn.gameObject.SetActive(false);
        selectSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the panel: the pending stone on the forge data manager, the selection flags, all slot
    /// data and handlers, and the buttons and selection frame.
    /// </summary>
    public void ClearData()
    {
        if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone != null)
            HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone = null;
        mainItemLabel.text = string.Empty;
        for (int i = 0; i < stoneItemList.Count; i++)
        {
            if (stoneItemList[i].data != null)
                stoneItemList[i].data.isSelected = false;
            stoneItemList[i].OnItemClick = null;
            stoneItemList[i].SetData(null);
            stoneItemList[i].ShowAddSp(true);
        }
        removeBtn.gameObject.SetActive(false);
        if (equipItem.data != null)
        {
            equipItem.data.isSelected = false;
            equipItem.SetData(null);
        }
        selectSp.gameObject.SetActive(false);
        autoInlayBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores updates for other items. The item must match the shown equipment in both position
    /// and model id.
    /// </summary>
    public void Refresh(HKItemDataL _itemData)
    {
        if (equipItem.data == null || _itemData == null)
        {
            return;
        }
        if (equipItem.data.postion != _itemData.postion || equipItem.data.itemModelId != _itemData.itemModelId)
        {
            return;
        }
        // The forge data manager is given the updated equipment before any feedback runs.
        HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip = _itemData;
        // 1 is an inlay, 2 a removal and 3 a slot unlock, going by the messages and sounds each
        // case plays.
        switch (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().Inlay_Type)
        { 
            case 1:
                if(HKItemDefine.IsInBody(_itemData.postion))
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX(null,null);
                }
                // Setting showPar here makes Update hold further auto-inlay sends until the
                // delayed block below has run.
                showPar = true;
                // The slot's attribute label is hidden now and faded back to full over 0.5 seconds
                // once the slot has been rebuilt.
                currItemSlot.attrLabel.alpha = 0;
                vp_Timer.In(0.2f, () =>
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("宝石镶嵌成功");
                        inlayPar.transform.localPosition = currItemSlot.transform.localPosition;
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(inlayPar, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(inlayPar, true);
                        HKAudio.Play("Sound_UI_Item_Inlay", 1);
                        showPar = false;
                        SetEquip(_itemData,false);
                        TweenAlpha.Begin(currItemSlot.attrLabel.gameObject, 0.5f, 1f);
                        // The gained-property message is shown only if the selected slot now holds
                        // a gem.
                        if (_itemData.StoneIds != null && _itemData.StoneIds.Length > slotIndex && _itemData.StoneIds[slotIndex] != 0)
                        {
                            HKItemDataBase tItemdata = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemData.StoneIds[slotIndex]);

                            if (tItemdata.stoneProperty != null)
                            {
                                HKPropertyType tPropertey = HKSpritePropertyDefine.GetPropertyType(tItemdata.stoneProperty.propertyKey);
                                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKItemDefine.ColoringWidthGradeFontColor_str(_itemData.itemModel.name_i18n,_itemData.grade) + "   [ba976a]" + tPropertey.keyname + "[-] [00e7a3]+" + tItemdata.stoneProperty.strValue + "[-]");
                            }
                        } 
                    });
                break;
            case 2:
                HKAudio.Play("Sound_UI_Item_UnInlay", 1);
                SetEquip(_itemData,false);
                // The removal message needs the slot to read 0 and uses removeStoneId, which
                // OnBtnClick saved before the request.
                if (_itemData.StoneIds != null && _itemData.StoneIds.Length > slotIndex && _itemData.StoneIds[slotIndex] == 0)
                {
                    HKItemDataBase tItemdata = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(removeStoneId);
                    if (tItemdata.stoneProperty != null)
                    {
                        HKPropertyType tPropertey = HKSpritePropertyDefine.GetPropertyType(tItemdata.stoneProperty.propertyKey);
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKItemDefine.ColoringWidthGradeFontColor_str(_itemData.itemModel.name_i18n,_itemData.grade) + "   [ba976a]" + tPropertey.keyname + "[-][00e7a3] -" + tItemdata.stoneProperty.strValue + "[-]");
                    }
                }
                break;
            case 3:
                    // After a slot is unlocked, SetEquip moves the lock tip on to the next slot.
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("成功解锁宝石槽");
                    HKAudio.Play("Sound_UI_Item_Punch", 1);
                    SetEquip(_itemData,false);
                break;

        }
    }

    /// <summary>
    /// An empty equipment slot asks, through event 1066, for equipment to be picked, but only if
    /// the role owns any. A filled one clears the whole panel.
    /// </summary>
    void OnEquipClick(HKMaterialItem _equip)
    {
        if (_equip.data == null)
        {
            List<HKItemDataL> listL = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByType((byte)HKItemDefine.ItemKind.Equip);
            if (listL == null || listL.Count == 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚未获得任何装备");
                return;
            }
            HKEventSystem.getInstance().broadcastEvent(1066, HKPackDefine.Style.Inlay_Equip);
        }
        else
        {
            ClearData();
        }
    }

    /// <summary>
    /// Callback of the unlock confirmation dialog. The request sends only the equipment position,
    /// not a slot index.
    /// </summary>
    void WantSendMessage(bool _result, object _obj)
    {
        if (_result)
        {
            HKRequestManager.getInstance().reqOpenSlot(equipItem.data.postion);
        }
    }

    /// <summary>
    /// The previously selected slot shows its attributes again before the new click is handled.
    /// </summary>
    void StoneItemClick(HKMaterialItem _item)
    {
        if (currItemSlot != null && currItemSlot.data != null && currItemSlot != _item)
            currItemSlot.ShowAttr(true);
        // A locked slot only gets its unlock handled: the price depends on its index (3, 5, 8 or
        // 12 diamonds). The role's diamond total is checked before the confirmation dialog opens.
        if (_item.isLock)
        {
            int index = stoneItemList.IndexOf(_item);
            int needCount = 0;
            switch (index)
            {
                case 0:
                    needCount = 3;
                    break;
                case 1:
                    needCount = 5;
                    break;
                case 2:
                    needCount = 8;
                    break;
                case 3:
                    needCount = 12;
                    break;
            }
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < needCount)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("钻石不足，开启失败");
                return;
            }
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(WantSendMessage, string.Format("开启需消耗[77e8ef]{0}[-]钻石，是否开启？", needCount));
            return;
        }

        // Any other slot becomes the current selection, and the selection frame is moved under it.
        currItemSlot = _item;
        slotIndex = stoneItemList.IndexOf(currItemSlot);
        //显示选择标框
        selectSp.transform.parent = currItemSlot.transform;
        selectSp.transform.localPosition = Vector3.zero;
        selectSp.transform.localScale = Vector3.one;
        selectSp.gameObject.SetActive(true);
        // An empty slot asks, through event 1066, for a stone to be picked. It is checked first
        // that the bag holds gems that fit this equipment position.
        if (currItemSlot.data == null)
        {
            removeBtn.gameObject.SetActive(false);
            inlayPar.transform.localPosition = currItemSlot.transform.localPosition;
            //查找宝石
            List<HKItemDataL> listL = new List<HKItemDataL>();
            listL = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getStoneByType(equipItem.data.itemModel.equipment_position);
            if (listL.Count == 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("[D4C9A4]包裹中没有对应的宝石[-]");
                return;
            }

            HKEventSystem.getInstance().broadcastEvent(1066, HKPackDefine.Style.Inlay_Stone);

        }

        else
        {
            // A filled slot shows the remove button 160 units below itself.
            removeBtn.transform.localPosition = new Vector3(currItemSlot.transform.localPosition.x, currItemSlot.transform.localPosition.y - 160, 0);
            removeBtn.gameObject.SetActive(true);

        }
        // The attribute text of the selected slot is hidden. The early return above leaves it
        // shown when no fitting gem exists.
        currItemSlot.ShowAttr(false);
    }


    void OnBtnClick()
    {
        UIButton _button = UIButton.current;
        if (_button == removeBtn)
        {
            // The gem id is saved before the request, for Refresh's removal message.
            removeStoneId = equipItem.data.StoneIds[slotIndex];
            HKRequestManager.getInstance().reqStoneItem_Del(equipItem.data.postion, (byte)slotIndex);
        }
        else if (_button == closeBtn)
        {
            // Closing is ignored while an inlay animation plays.
            if (showPar)
            {
                return;
            }
            // Goes back to the forge main UI, or closes all windows and reopens the window the
            // forge was opened from. From the hero detail window it also shows the equipment
            // window's fashion UI for the player-equipment sub-UI.
            if(HKForgeWindow.ComeFrome==HKUIDefine.WindowType.ForgeWindow)
            {
                baseParent.ShowMainUI();
            }
            else 
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKForgeWindow.ComeFrome, false);
                if (HKForgeWindow.ComeFrome == HKUIDefine.WindowType.HeroDetailedInfoWindow)
                {
                    HKEquipWindow tWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow, false);
                    if (tWindow != null && HKForgeWindow.SubUI == (int)HKForgeDefine.ForgeSubUI_Style.ForgeSubUI_PlayerEquip)
                    {
                        tWindow.ShowFashionUI();
                    }
                }
            }
        }
        else if (_button == autoInlayBtn)
        {
            AutoInlay();
        }
    }


    /// <summary>
    /// Fills every empty opened slot with the best fitting gems from the bag and queues them for
    /// Update. Nothing is sent to the server here.
    /// </summary>
    void AutoInlay()
    {
        if (equipItem.data == null)
        {
            return;
        }
        int[] array = equipItem.data.StoneIds;
        if (array.Length == 0)
        {
            return;
        }
        int itemId;
        List<int> slotList = new List<int>();
        // Collects the indices of opened slots that hold 0.
        for (int i = 0; i < array.Length; i++)
        {
            itemId = array[i];
            if (itemId == 0)
            {
                slotList.Add(i);
            }
        }
        if (slotList.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("装备上没有多余的宝石槽");
            return;
        }
        List<HKItemDataL> listL = new List<HKItemDataL>();

        listL = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getStoneByType(equipItem.data.itemModel.equipment_position);
        if (listL.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("[D4C9A4]包裹中没有对应的宝石[-]");
            return;
        }
        // OrderBy in LINQ is stable, so the result is ordered by grade descending, and by
        // child_kind ascending where grades are equal.
        listL = listL.OrderBy(l => l.itemModel.child_kind).OrderByDescending(l => l.grade).ToList();
        List<HKItemDataL> resultList = new List<HKItemDataL>();
        // At most one stack per empty slot is kept, because a stack is never used for more slots
        // than there are.
        if (listL.Count >= slotList.Count)
        {
            resultList = listL.GetRange(0, slotList.Count);
        }
        else
        {
            resultList = listL.GetRange(0, listL.Count);
        }
        autoInlayStoneList = new List<KeyValuePair<int, HKItemDataL>>();
        Dictionary<int, int> countDic = new Dictionary<int, int>();
        // Each empty slot takes the head stack until that stack's num has been used up. For
        // example, empty slots 1 and 3 with stacks A (num 1) and B (num 5) give slot 1 A; A then
        // reaches its count and is dropped, and slot 3 gets B.
        for (int i = 0; i < slotList.Count; i++)
        {
            if (resultList.Count > 0)
            {
                HKItemDataL tempItem = resultList[0];
                int _slotIndex = slotList[i];
                autoInlayStoneList.Add(new KeyValuePair<int, HKItemDataL>(_slotIndex, tempItem));
                if (!countDic.ContainsKey(tempItem.itemModelId))
                {
                    countDic.Add(tempItem.itemModelId, 0);
                }
                countDic[tempItem.itemModelId]++;

                // When a stack is used up, its counter is removed as well, so a later stack with
                // the same model id starts again from zero.
                if (countDic[tempItem.itemModelId] == tempItem.num)
                {
                    resultList.RemoveAt(0);
                    countDic.Remove(tempItem.itemModelId);
                }
            }
            else
            {
                break;
            }
        }
    }
}
