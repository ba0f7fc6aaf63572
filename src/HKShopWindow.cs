/*
 * Runs the shop window: a left menu picks a shop type, a list request is sent for that type, and
 * SetData later fills that type's grid from a pool of HKShopItem instances. currTypeId is the
 * state shared by these steps; it is one above the menu and window index, and 2 marks the fashion
 * tab. Item clicks come back through delegates wired when a pooled item is first created, and they
 * open item tips or a buy tips window. Purchase results and balance changes arrive through
 * ChangeItemByBuy and OnMoneyChange, which update only the visible pooled items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 商城界面
/// </summary>
public class HKShopWindow : HKItemUpdateOrDelWindow , HKGuideCommpant {

    public UIButton m_backButton;
    public UILabel m_titleLabel;
    
    public GameObject leftMenuObj;
    public GameObject[] leftMenuList;
    public GameObject[] windows;
    public UIGrid[] grids;
    public UISprite[] spriteDragScroll;
    public UISlider m_slider;
    public HKUILeftButtonPosition leftButtonPostion;

    public HKFashionEquipPreview fashionPreview;

    public GameObject itemPrefab;//Item预制体

    /// <summary>
    /// Pool of created items. Entries are reused across tabs, and extra ones are hidden rather than
    /// destroyed here.
    /// </summary>
    private List<HKShopItem> cacheItemList = new List<HKShopItem>();//缓存Item列表
    private int currTypeId;
    public HKShopBuyItemTips shopBuyItemTips;
    /// <summary>
    /// Groups fashion models by fashion_type. It is rebuilt on every SetData and read when a
    /// fashion entry is bought.
    /// </summary>
    Dictionary<int, List<ShopItemModel>> fashionEquipList;
    public List<ShopItemModel> sourceList;

    void Start() {

        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);

        leftMenuObj.gameObject.SetActive(false);

        EventDelegate.Add(m_backButton.onClick, closeWindow);
        for (int i = 0; i < leftMenuList.Length; i++) {
            UIEventListener.Get(leftMenuList[i]).onClick += ClickLeftMenu;
        }

        // 获取
        SetShopTipsWin();
    }

    /// <summary>
    /// Returns early once a tips component is held, so the window is fetched only the first time.
    /// </summary>
    public void SetShopTipsWin() {
        if (shopBuyItemTips != null) {
            return;
        }

        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopBuyItemTips, true);
        shopBuyItemTips = go.GetComponent<HKShopBuyItemTips>();
    }

    public override void OnOpen() {
        ShowWindowByIndex(0);
    }

    public void closeWindow() {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShopWindow);
    }

    /// <summary>
    /// Menu entry i is selected when i+1 equals the type id: its toggle is on, its plain icon is
    /// hidden and its selected background is fully opaque.
    /// </summary>
    public void ChangeLeftMenu(bool xiangouType, int _currType) {
        leftMenuObj.gameObject.SetActive(true);
        currTypeId = _currType;
        for (int i = 0; i < leftMenuList.Length; i++) {
            GameObject item = leftMenuList[i];
            item.GetComponent<UIToggle>().value = (i + 1) == currTypeId;

            Transform trans = item.transform.FindChild("Icon");
            if (trans.GetComponent<UISprite>() != null) {
                trans.GetComponent<UISprite>().enabled = (i + 1) != currTypeId;
            }
            trans = item.transform.FindChild("selected_bg");
            if (trans.GetComponent<UISprite>() != null) {
                trans.GetComponent<UISprite>().alpha = (i + 1) == currTypeId ? 1 : 0;
            }
        }
        // The fourth entry's visibility follows xiangouType, and the layout helper re-runs only
        // when that visibility actually changes.
        if (leftMenuList[3].gameObject.activeInHierarchy != xiangouType)
        {
            leftMenuList[3].gameObject.SetActive(xiangouType);
            leftButtonPostion.ChangePostion();
        }
    }

    void ClickLeftMenu(GameObject go) {
        for (int i = 0; i < leftMenuList.Length; i++) {
            if (go == leftMenuList[i]) {
                ShowWindowByIndex(i);
            }
        }
    }

    /// <summary>
    /// Index 0 maps to type id 1. Only the list request for that type is sent here; the grid is
    /// filled later in SetData.
    /// </summary>
    private void ShowWindowByIndex(int _index) {
        currTypeId = _index + 1;
        HKRequestManager.getInstance().GetShopList(currTypeId);
    }

    private List<ShopItemModel> ParseFashionEquipList(List<ShopItemModel> _list) {
        List<ShopItemModel> newList = new List<ShopItemModel>();
        // Every model is stored in its fashion_type group, but only the one that arrives when its
        // group already holds two is returned. For types 5,5,5,7 the dictionary gets {5:[a,b,c],
        // 7:[d]} and the result is [c].
        for (int i = 0; i < _list.Count; i++) {
            if (fashionEquipList.ContainsKey(_list[i].fashion_type)) {
                if (fashionEquipList[_list[i].fashion_type].Count == 2) { //手工避免武器在时装列表显示两次
                    newList.Add(_list[i]);
                }
                fashionEquipList[_list[i].fashion_type].Add(_list[i]);
            } else {
                fashionEquipList.Add(_list[i].fashion_type, new List<ShopItemModel>());
                fashionEquipList[_list[i].fashion_type].Add(_list[i]);
            }
        }
        return newList;
    }

    public void SetData(int _typeId, List<ShopItemModel> _list) {
        sourceList = _list;
        if (fashionEquipList == null) {
            fashionEquipList = new Dictionary<int, List<ShopItemModel>>();
        }
        fashionEquipList.Clear();

        bool isActive = false;
        // Only the window and drag area at index currTypeId-1 stay active.
        for (int i = 0, length = windows.Length; i < length; i++) {
            isActive = (i == currTypeId - 1);
            windows[i].gameObject.SetActive(isActive);
            spriteDragScroll[i].gameObject.SetActive(isActive);
        }

        List<ShopItemModel> list = null;
        // Non-fashion tabs show a copy of the list. The fashion tab shows the entries from
        // ParseFashionEquipList and initialises the preview the first time the preview is
        // activated.
        if (currTypeId != 2) {
            if (fashionPreview.gameObject.activeSelf) {
                fashionPreview.gameObject.SetActive(false);
            }
            list = new List<ShopItemModel>(_list);
        } else {
            if (!fashionPreview.gameObject.activeSelf) {
                fashionPreview.gameObject.SetActive(true);
                fashionPreview.init();
            }
            list = ParseFashionEquipList(_list);
        }

        // Blocks preview toggle reactions while the pooled items below have their toggles reset
        // and their data set; the timer further down lifts the block.
        fashionPreview.toggleEventDisable = true;
        for (int i = 0, length = list.Count; i < length; i++) {
            HKShopItem item;
            // Delegates are attached only when an item is first instantiated, so a reused item is
            // never subscribed twice.
            if (cacheItemList.Count > i) {
                item = cacheItemList[i];
            }
            else {
                GameObject newItem = Instantiate(itemPrefab);
                item = newItem.GetComponent<HKShopItem>();
                item.onIconClick += OnIconClick;
                item.OnBuyClick += BuyBtnClick;
                item.onToggleChange += fashionPreview.OnFashionToggleChange;
                cacheItemList.Add(item);
            }

            item.gameObject.SetActive(true);
            item.previewToggle.value = false;
            // Items are reparented into the current type's grid each time, since a pooled item may
            // still sit under another tab's grid.
            item.transform.parent = grids[currTypeId - 1].transform;//设置父物体
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.name = i.ToString();

            item.SetData(list[i]);
        }
         
        //---隐藏多余的Item
        if (cacheItemList.Count > list.Count) {
            for (int i = list.Count, length = cacheItemList.Count; i < length; i++)
                cacheItemList[i].gameObject.SetActive(false);
        }
        grids[currTypeId - 1].Reposition();

        //为了让头像生效
        vp_Timer.In(0.2f, delegate {
            fashionPreview.toggleEventDisable = false;
            m_slider.value = 0;
        }, null);
    }

    /// <summary>
    /// 根据typeId设置ShopList的Key
    /// </summary>
    /// <returns>The shop list key by type identifier.</returns>
    private int GetShopListKeyByTypeId() {
        // The Fashion type returns the current id; every other type maps to the Equip key.
        return currTypeId != (int)HKShopManager.ShopType.Fashion ? (int)HKShopManager.ShopType.Equip : currTypeId;
    }

    private void OnIconClick(HKShopItem _item) {
        ShowItemTips(_item.currModel.item_id);
    }

    /// <summary>
    /// 显示物品详情界面
    /// </summary>
    /// <param name="m_itemId"></param>
    private void ShowItemTips(int m_itemId) {
        // Ids that CommonTools rejects open nothing.
        if (!CommonTools.IsShowValid(m_itemId))
            return;
        //如果没有创建读取资源
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
        HKUIItemInfomationWindow itemInfomationWindow = go.GetComponent<HKUIItemInfomationWindow>();
        itemInfomationWindow.Init(m_itemId);

    }

    /// <summary>
    /// 购买按钮回调
    /// </summary>
    /// <param name="model"></param>
    private void BuyBtnClick(ShopItemModel model) {
        // Type 2 models are fashion and are bought through their whole fashion_type group; other
        // models are bought singly.
        if(model.type == 2) {
            BuyShopFashion(model);
        } else {
            BuyShopGoods( model);
        }
    }

    private void BuyShopGoods(ShopItemModel model) {
        // limit_type 1 does not open the tips directly: the model is stored on the shop manager
        // and its current price is requested first.
        if(model.limit_type == 1) {
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().ShopModelByVIP = model;
            //=== 购买前，请求当前价格
            HKRequestManager.getInstance().GetPersonalLimitShopPrice(model.id);
        } else {
            GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips);
            if(null != go) {
                shopBuyItemTips = go.GetComponent<HKShopBuyItemTips>();
                shopBuyItemTips.SetData(model, 1);
            }
        }
    }

    private void BuyShopFashion(ShopItemModel model) {
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips);
        if (null != go) {
            shopBuyItemTips = go.GetComponent<HKShopBuyItemTips>();
            // The group key exists for models shown on the fashion tab, because SetData filled the
            // dictionary from the same list.
            shopBuyItemTips.SetFashionData(fashionEquipList[model.fashion_type], 1);
        }
    }

    public void ChangeItemByBuy(int typeId, int id, int lastNum) {
        // The open tips window is updated for a matching id even when the purchase is on another
        // tab, except while the fashion tab is showing.
        if (currTypeId != 2 && shopBuyItemTips != null && shopBuyItemTips.gameObject.activeInHierarchy && shopBuyItemTips.currModel.id == id) {
            shopBuyItemTips.ChangeItemByBuy(lastNum);
        }

        if (typeId != currTypeId) {
            return;
        }

        // On the fashion tab only a success message is sent, once for each source model with this
        // id, and no item is refreshed.
        if (currTypeId == 2) { //时装
            if (sourceList == null) {
                return;
            }
            ShopItemModel model;
            for (int i = 0; i < sourceList.Count; i++) {
                model = sourceList[i];
                if (model.id == id) {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("购买【{0}】成功!", model.itemDataBase.name_i18n));
                }
            }
        } else {
            HKShopItem item;
            for (int i = 0, length = cacheItemList.Count; i < length; i++) {
                item = cacheItemList[i];
                // Hidden pooled items still hold models from earlier lists, so they are skipped.
                if (item.gameObject.activeSelf == false) {
                    continue;
                }

                if (item.currModel.id == id) {
                    item.currModel.limit_LastNum = lastNum;
                    item.ValidateState();

                    //更新VIP商品
                    if (HKSingletonMonoBehaviour<HKShopManager>.GetInstance().VerifyShopPersonalLimit(item.currModel)) {
                        item.currModel.price = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopModelPrice(item.currModel, 1);
                        item.SetPrice();
                    }

                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("购买【{0}】成功!", item.currModel.itemDataBase.name_i18n));

                    // Stops at the first match, so this path sends one message per purchase.
                    return;
                }
            }
        }

    }

    /// <summary>
    /// 角色金额改变
    /// </summary>
    public void OnMoneyChange() {
        //用户的金额发生变化,
        HKShopItem item;
        // Re-runs SetPrice on each visible item so that its red or normal colour follows the new
        // balance.
        for (int i = 0, length = cacheItemList.Count; i < length; i++) {
            item = cacheItemList[i];
            if (item.gameObject.activeSelf == false) {
                continue;
            }
            item.SetPrice();
        }
    }

    #region IHKGuideCommpant 成员
    public void GuideProgress(HKGuideBaseData _baseData) {
    }

    public void GuideClear() {
    }

    #endregion
}
