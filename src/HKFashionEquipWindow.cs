/*
 * Lists the fashion equipment in the bag for one of three tabs (weapon, coat, wing) in a scrolling
 * grid padded to at least six cells. Every tab change, and every add or remove that touches the
 * shown tab, goes through OnTabChange. OnTabChange restyles the tabs, reloads the bag items for
 * that tab's position and refreshes the better-equipment badges. Bag notifications arrive through
 * the overridden exchangeItem, updateItem, removeItem and addItem, which check the grid data or
 * the item's position to decide whether to rebuild. selectItem tracks the highlighted cell, and a
 * click on a filled cell broadcasts that cell's data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKFashionEquipWindow : HKItemUpdateOrDelWindow
{
    public AdvenceListContent scrollContent;
    public GameObject weaponTab;
    public GameObject wuqiTip;
    public GameObject coatTab;
    public GameObject coatTip;
    public GameObject wingTab;
    public GameObject wingTip;
    public UILabel soltLabel;

    /// <summary>
    /// currSelectTab is kept across closing, so reopening returns to the last chosen tab.
    /// </summary>
    GameObject currSelectTab;
    GameObject lastTab;

    /// <summary>
    /// The highlighted cell; it is cleared after a removal or an exchange.
    /// </summary>
    HKItemViewL selectItem;

    #region function
    public HKFashionEquipWindow()
    {

    }

    #endregion

    #region uimonobehaviour function

    void Awake()
    {
        UIEventListener.Get(weaponTab.gameObject).onClick += onTabClick;
        UIEventListener.Get(coatTab.gameObject).onClick += onTabClick;
        UIEventListener.Get(wingTab.gameObject).onClick += onTabClick;

        this.scrollContent.onItemClick += OnItemClick;
        this.scrollContent.onReady += OnReady;
    }

    public override void OnOpen()
    {

        base.OnOpen();
        // The weapon tab is the default on first open.
        if (currSelectTab == null)
        {
            currSelectTab = weaponTab;
        }
        OnTabChange(currSelectTab);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    #endregion

    #region

    public void RefreshData()
    {

    }

    void onTabClick(GameObject go)
    {
        HKAudio.Play("Sound_UI_Button_Commond", 1f);
        this.OnTabChange(go);
    }
    private void OnTabChange(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // Event 1006 is broadcast with no data on every tab change, including the rebuilds that
        // bag updates trigger.
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);

        currSelectTab = go;
        lastTab = currSelectTab;



        // All three tabs are first reset to the unselected look through their selected_bg, back_bg
        // and Label children; the current tab is then switched on, so only it shows as selected.
        weaponTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        weaponTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        weaponTab.transform.FindChild("Label").gameObject.SetActive(false);

        coatTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        coatTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        coatTab.transform.FindChild("Label").gameObject.SetActive(false);

        wingTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        wingTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        wingTab.transform.FindChild("Label").gameObject.SetActive(false);


        currSelectTab.transform.FindChild("selected_bg").gameObject.SetActive(true);
        currSelectTab.transform.FindChild("back_bg").gameObject.SetActive(false);
        currSelectTab.transform.FindChild("Label").gameObject.SetActive(true);

        // A tab that matches none of the three leaves equips null, which SetDataList turns into
        // six empty cells.
        List<HKItemDataL> equips = null;
        if (currSelectTab == weaponTab)
        {
            equips = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions((short)HKItemDefine.ItemPostion.FASHION_WEAPON);
        }
        else if (currSelectTab == coatTab)
        {
            equips = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions((short)HKItemDefine.ItemPostion.FASHION_COAT);
        }
        else if (currSelectTab == wingTab)
        {
            equips = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions((short)HKItemDefine.ItemPostion.FASHION_WING);
        }

        this.SetDataList(equips);
        this.CheckTip();
    }


    public void CheckTip()
    {
        Dictionary<int, HKItemDataL> dict = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().betterEquipDict;

        this.wuqiTip.gameObject.SetActive(dict.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_WEAPON));
        this.coatTip.gameObject.SetActive(dict.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_COAT));
        this.wingTip.gameObject.SetActive(dict.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_WING));
    }

    /// <summary>
    /// Appends nulls to the given list until it holds six, e.g. two items become two filled cells
    /// and four empty ones. Longer lists are shown unpadded.
    /// </summary>
    public void SetDataList(List<HKItemDataL> _dataList)
    {
        if (_dataList == null)
        {
            _dataList = new List<HKItemDataL>();
        }

        while (_dataList.Count < 6)
        {
            _dataList.Add(null);
        }

        // The grid takes untyped objects, so the items are copied into an object list.
        List<System.Object> l = new List<System.Object>();
        for (int i = 0; i < _dataList.Count; i++)
        {
            l.Add(_dataList[i]);
        }
        this.scrollContent.setData(l);

        BaseListItem item = scrollContent.GetItem(0);
        if (item != null)
        {
            item.name = "0";
        }

        SetSoltLabel();

        // Drag scrolling is switched on for every cell one second later by
        // SetItemDragScrollViewState, which is invoked by name.
        Invoke("SetItemDragScrollViewState", 1);
    }

    /// <summary>
    /// Enables each cell's drag-scroll component if it is off, treating every cell as an
    /// HKItemViewL.
    /// </summary>
    void SetItemDragScrollViewState()
    {
        List<BaseListItem> itemList = this.scrollContent.getItemList();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
            {
                if ((itemList[i] as HKItemViewL).dsv.enabled == false)
                {
                    (itemList[i] as HKItemViewL).dsv.enabled = true;
                }
            }
        }
    }

    public void SetSoltLabel()
    {
        // Shows the usable count over the maximum, e.g. 3 / 10, each part with its own color tag.
        this.soltLabel.text = "[7eadb8]" + HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().fashion_canUseNum + "[2fdcd6] / [-]" + HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().fashion_maxNum + "[-]";
    }
    #endregion

    #region ihko_module_bag_subwin_item_opt_listener_interface
    /// <summary>
    /// Each side is handled on its own. An item already shown at its old position goes to
    /// removeItem; otherwise a non-null item goes to addItem, and both paths rebuild the tab when
    /// it matches. Afterwards the selection is cleared on both items and in the grid.
    /// </summary>
    public override void exchangeItem(HKItemDataL srcItem, short srcOldPostion, HKItemDataL destItem, short destOldPostion)
    {
        HKItemDataL srcItemData = null;
        HKItemDataL destItemData = null;

        if (srcItem != null)
        {
            srcItemData = findItemData(srcOldPostion);
        }

        if (destItem != null)
        {
            destItemData = findItemData(destOldPostion);
        }

        if (srcItemData != null)
        {
            removeItem(srcOldPostion);
        }
        else
        {
            if (srcItem != null)
            {
                addItem(srcItem);
            }
        }

        if (destItemData != null)
        {
            removeItem(destOldPostion);
        }
        else
        {
            if (destItem != null)
            {
                addItem(destItem);
            }
        }

        if (srcItem != null)
        {
            srcItem.isSelected = false;
        }

        if (destItem != null)
        {
            destItem.isSelected = false;
        }

        if (this.selectItem != null)
        {
            this.selectItem.SetSelectState(false);
        }

        this.selectItem = null;
    }

    /// <summary>
    /// An update is treated as an add, which rebuilds the shown tab if the item belongs to it.
    /// </summary>
    public override void updateItem(HKItemDataL data)
    {
        addItem(data);
    }

    /// <summary>
    /// Only positions present in the shown list matter. A match clears the selection and rebuilds
    /// the whole tab rather than removing one cell.
    /// </summary>
    public override void removeItem(short postion)
    {
        HKItemDataL itemData = findItemData(postion);
        if (itemData == null)
        {
            return;
        }

        if (this.selectItem != null)
        {
            this.selectItem.SetSelectState(false);
        }

        this.selectItem = null;

        OnTabChange(currSelectTab);
    }

    /// <summary>
    /// Items whose position differs from the shown tab's are ignored. A match rebuilds the whole
    /// tab from the bag rather than inserting one cell.
    /// </summary>
    public override void addItem(HKItemDataL itemdata)
    {
        int type = itemdata.itemModel.equipment_position;
        if (currSelectTab == weaponTab)
        {
            if (itemdata.itemModel.equipment_position != (int)HKItemDefine.ItemPostion.FASHION_WEAPON)
            {
                return;
            }
        }
        else if (currSelectTab == coatTab)
        {
            if (type != (int)HKItemDefine.ItemPostion.FASHION_COAT)
            {
                return;
            }
        }
        else if (currSelectTab == wingTab)
        {
            if (type != (int)HKItemDefine.ItemPostion.FASHION_WING)
            {
                return;
            }
        }
        else
        {
            return;
        }

        OnTabChange(currSelectTab);
    }


    /// <summary>
    /// Scans the grid data for the first item at the given bag position, skipping null padding
    /// cells. Returns null when nothing matches.
    /// </summary>
    private HKItemDataL findItemData(int _position)
    {
        List<System.Object> list = this.scrollContent.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            HKItemDataL item = list[i] as HKItemDataL;
            if (item != null && item.postion == _position)
            {
                return item;
            }
        }
        return null;
    }
    #endregion

    #region contentScrollview

    void OnItemClick(BaseListItem _baseItem)
    {
        HKItemViewL item = _baseItem as HKItemViewL;
        // Empty padding cells carry no data and ignore clicks.
        if (item.data == null)
        {
            return;
        }

        HKAudio.Play("Sound_UI_Item_Selected", 1f);

        if (this.selectItem != null)
        {
            this.selectItem.SetSelectState(false);
        }
        this.selectItem = item;
        this.selectItem.SetSelectState(true);
        // The selected sound plays only while the window is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {

            HKAudioCommon.playSelected();
        }
        // Event 1001 carries the clicked item's data.
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1001, item.data);
    }
    void OnReady()
    {

    }
    #endregion
}
