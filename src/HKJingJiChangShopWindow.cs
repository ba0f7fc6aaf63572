/*
 * Arena shop window. It picks the tab that matches the player's occupation and sets the title.
 * From HKShopManager.PvpShop_PayType it sets the tip text and the currency shown in the treasure
 * bar, then asks HKShopManager for that occupation's item list. SetData rebuilds pooled
 * HKGuildShopItem rows the way the guild shop does and hangs a bottom spacer under the last row.
 * The window registers with the guide manager, but its guide callbacks are empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKJingJiChangShopWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton m_backButton;
    public UILabel label_Title;
    //右边菜单
    public GameObject[] leftMenuList;
    //表格
    public UITable table;
    public UISlider m_slider;
    /// <summary>
    /// Last purchase-tips window opened by OnBuyClick; ChangeItemByBuy updates it.
    /// </summary>
    HKShopBuyItemTips shopBuyItemTips;

    /// <summary>
    /// Pool of row instances that is reused across SetData calls; extra rows are hidden.
    /// </summary>
    List<HKGuildShopItem> itemList = new List<HKGuildShopItem>();
    public UILabel tipLabel;
    public HKTreaSureManager treasureManager;
    public UISprite bottom_space_Sp;

    public HKJingJiChangShopWindow() : base() { }

    void Start()
    {
        // Registers under the window's full type name.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        EventDelegate.Add(m_backButton.onClick, OnBtnClick);
    }
    void Update()
    {

    }


    public override void OnOpen()
    {
        //红点提示
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.JingJiChang, "可以购买新装备");

        base.OnOpen();
        OpenLeftMenuClick();
    }

    void OnBtnClick()
    {
        UIButton clickedButton = UIButton.current;
        if (clickedButton == m_backButton)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChangShopWindow);
        }
    }

    #region 请求

    //我的菜单
    void OpenLeftMenuClick()
    {
        // The occupation is cast to HKPlayerState. Any state other than the three listed leaves i
        // at 0, the first tab.
        HKSpriteDefine.HKPlayerState myState = (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        int i = 0;
        switch (myState)
        {
            case HKSpriteDefine.HKPlayerState.Human:
                i = 0;
                break;
            case HKSpriteDefine.HKPlayerState.Assassin:
                i = 1;
                break;
            case HKSpriteDefine.HKPlayerState.MoWu:
                i = 2;
                break;
        }
        // Setting a toggle to true when it is already on changes nothing, so the matching shop is
        // opened directly in that case.
        if (leftMenuList[i].GetComponent<UIToggle>().value)
        {
            if (i == 0)
            {
                OnOpenShop0();
            }
            else if (i == 1)
            {
                OnOpenShop1();
            }
            else if (i == 2)
            {
                OnOpenShop2();
            }
        }
        else
        {
            leftMenuList[i].GetComponent<UIToggle>().value = true;
        }
    }
    public void OnOpenShop0()
    {
        ShowWin(HKSpriteDefine.HKPlayerState.Human);
    }
    public void OnOpenShop1()
    {
        ShowWin(HKSpriteDefine.HKPlayerState.Assassin);
    }
    public void OnOpenShop2()
    {
        ShowWin(HKSpriteDefine.HKPlayerState.MoWu);
    }

    void ShowWin(HKSpriteDefine.HKPlayerState _state)
    {
        // Any state other than Human or Assassin gets the third title.
        label_Title.text = (_state == HKSpriteDefine.HKPlayerState.Human) ? "裂魂商店" : ((_state == HKSpriteDefine.HKPlayerState.Assassin) ? "暗影商店" : "漠巫商店");
        // Pay type 3 shows honor and 4 shows MoJing. Other values leave the tip and currency list
        // as they were, though Refresh still runs.
        if (HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType == 3)//竞技场荣誉商店
        {
            tipLabel.text = ("[7eadb8]在竞技商城购买的装备出售或者被吞噬时可返还 [2fdcd6]30%[-]荣誉.[-]");
            treasureManager.treasureDefineList.Clear();
            treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Honor);
        }
        else if (HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType == 4)//竞技场魔晶商店
        {
            // This tip reuses the title just set on the line above, so the order of these lines
            // matters.
            tipLabel.text = string.Format("[7eadb8]{0}不出售戒指和项链,列表可以上下滑动[-]", label_Title.text);
            treasureManager.treasureDefineList.Clear();
            treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.MoJing);
        }
        treasureManager.Refresh();
        // HKShopManager is asked for the list; SetData is the public entry that builds rows from a
        // list.
        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopItemListByState(_state);
    }

    #endregion
    /// <summary>
    /// Unlike the guild shop, this keeps no cache and starts no timer.
    /// </summary>
    public void SetData(HKSpriteDefine.HKPlayerState _state, List<ShopItemModel> _list)
    {
        HKGuildShopItem itemWin = null;
        for (int i = 0, iMax = _list.Count; i < iMax; i++)
        {
            ShopItemModel model = _list[i] as ShopItemModel;
            if (itemList.Count > i)
            {
                itemWin = itemList[i];
                itemWin.gameObject.SetActive(true);
            }
            else
            {
                itemWin = (HKResLoad.GetInstance().Load("GuildShopItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Guild/", true) as GameObject).GetComponent<HKGuildShopItem>();
                itemWin.transform.parent = table.transform;
                itemWin.transform.localPosition = Vector3.zero;
                itemWin.transform.localScale = Vector3.one;
                itemWin.OnBuyClick += OnBuyClick;
                UIEventListener.Get(itemWin.gameObject).onClick += OnItemClick;
                itemList.Add(itemWin);
            }
            itemWin.name = model.orderIndex.ToString();
            itemWin.SetData(model);
        }
        // itemWin stays null only for an empty list. Otherwise the spacer becomes a child of the
        // last row, 320 units below it, so it moves with that row.
        if (itemWin != null)
        {
            bottom_space_Sp.transform.parent = itemWin.transform;
            bottom_space_Sp.transform.localScale = Vector3.one;
            bottom_space_Sp.transform.localPosition = new Vector3(0, -320, 0);
        }
        if (itemList.Count > _list.Count)
        {
            for (int i = _list.Count, iMax = itemList.Count; i < iMax; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
        table.Reposition();
        m_slider.value = 0;
    }
    void OnBuyClick(ShopItemModel model)
    {
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips, false);
        if (null != win)
        {
            shopBuyItemTips = win.GetComponent<HKShopBuyItemTips>();
        }
        // Passes 3 as the second argument, where the guild shop passes 2.
        shopBuyItemTips.SetData(model, 3);
    }
    /// <summary>
    /// 显示物品详情
    /// </summary>
    /// <param name="go"></param>
    void OnItemClick(GameObject go)
    {
        HKGuildShopItem item = go.GetComponent<HKGuildShopItem>();
        ShowItemTips(item.currModel);
    }
    void ShowItemTips(ShopItemModel shopItemModel)
    {
        if (!CommonTools.IsShowValid(shopItemModel.item_id))
        {
            return;
        }
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
        HKUIItemInfomationWindow itemInfomationWin = win.GetComponent<HKUIItemInfomationWindow>();
        // Passes the rune and magic-property fields as well as the item id, so the info window
        // gets the listed item's own values.
        itemInfomationWin.Init(shopItemModel.item_id, shopItemModel.runeId, shopItemModel.runeLevel, shopItemModel.runeOdds, shopItemModel.magciProperties);
    }

    /// <summary>
    /// Same flow as the guild shop: update the matching open tips window, then the first active row
    /// with that id.
    /// </summary>
    public void ChangeItemByBuy(int typeId, int id, int lastNum)
    {
        if (null != shopBuyItemTips && shopBuyItemTips.gameObject.activeInHierarchy && shopBuyItemTips.currModel.id == id)
        {
            shopBuyItemTips.ChangeItemByBuy(lastNum);
        }
        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            if (!itemList[i].gameObject.activeInHierarchy)
            {
                continue;
            }
            if (itemList[i].currModel.id == id)
            {
                itemList[i].currModel.limit_LastNum = lastNum;
                itemList[i].ChangeColor();
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("购买【{0}】成功!", itemList[i].currModel.itemDataBase.name_i18n), false);
                break;
            }
        }
    }

    /// <summary>
    /// 金钱或积分改变
    /// </summary>
    public void OnMoneyChange()
    {
        // Hidden rows are skipped; only active rows get their price color refreshed.
        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            if (!itemList[i].gameObject.activeInHierarchy)
            {
                continue;
            }
            itemList[i].SetPriceColor();
        }
    }

    #region 新手引导相关
    /// <summary>
    /// Empty implementations of the guide interface required by HKGuideCommpant.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }
    public void GuideClear()
    {

    }
    #endregion
}
