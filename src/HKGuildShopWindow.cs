/*
 * Guild shop window that shows two item lists in one UITable. Type 1 has a countdown to automatic
 * refresh and a diamond-paid manual refresh; type 2 is cached after its first SetData. ShowWin
 * either requests a list from HKRequestManager or, for cached type 2, calls SetData directly.
 * SetData rebuilds the rows from a model list, reusing pooled HKGuildShopItem rows and hiding any
 * extras. For type 1 it also starts a one-second repeating UpdatePassTime that counts lastTime
 * down and requests a refresh once it goes negative.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class HKGuildShopWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    //右边菜单
    public GameObject[] leftMenuList;
    //表格
    public UITable table;
    public UISlider m_slider;
    //刷新
    public UILabel labelTime;//刷新倒计时
    public UILabel labelNum;//主动刷新次数
    /// <summary>
    /// Seconds left before the type-1 list refreshes itself. SetData sets it and UpdatePassTime
    /// lowers it by one each tick, so it can go below zero.
    /// </summary>
    long lastTime=0;
    public UIButton btnRefresh;
    /// <summary>
    /// Diamond cost of one manual refresh, taken from the last type-1 SetData and checked against
    /// the hero's diamonds before the confirm dialog opens.
    /// </summary>
    int refreshForDiamond = 0;
    /// <summary>
    /// Pool of instantiated rows, where row i shows list entry i. It never shrinks; rows beyond the
    /// current list are deactivated, not destroyed.
    /// </summary>
    List<HKGuildShopItem> itemList = new List<HKGuildShopItem>();

    //数据缓存
    Dictionary<int, List<ShopItemModel>> shopModelList = new Dictionary<int, List<ShopItemModel>>();

    /// <summary>
    /// Last purchase-tips window opened by OnBuyClick; ChangeItemByBuy uses it to update that
    /// window's remaining count.
    /// </summary>
    HKShopBuyItemTips shopBuyItemTips;
    /// <summary>
    /// When this is 0 or less, the refresh button only shows a message.
    /// </summary>
    int refreshNum = 0;//可刷新次数

    public HKGuildShopWindow() : base() { }
    void Start()
    {
        // Both buttons share OnBtnClick, which tells them apart through UIButton.current.
        EventDelegate.Add(m_backButton.onClick, OnBtnClick);
        EventDelegate.Add(btnRefresh.onClick, OnBtnClick);
    }
    void Update()
    {

    }
    public override void OnOpen()
    {
        //红点提示
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Group, "可以购买新物品");

        base.OnOpen();
        OpenLeftMenuClick();
    }

    public override void OnClose()
    {
        // Cancels the repeating countdown so it does not keep ticking and sending refresh requests
        // after the window closes.
        StopTime();
        base.OnClose();
    }

    void OnBtnClick()
    {
        UIButton clickedButton = UIButton.current;
        if (clickedButton == m_backButton)
        {
            // Hides every pooled row before the window is closed.
            CloseResetList();
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildShopWindow);
        }
        else if (clickedButton == btnRefresh)
        {//刷新
            // The remaining-count check comes before the cost check, so an exhausted count never
            // reaches the diamond test.
            if (refreshNum <= 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("今日主动刷新次数已用完"), false);
                return;
            }
            // Example: with 30 diamonds and refreshForDiamond 50, the "not enough" message is sent
            // and no dialog opens.
            long diamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
            string m_strTip = "钻石";
            if (diamond < refreshForDiamond)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", m_strTip), false);
            }
            else
            {
                // The cost is wrapped in NGUI color markup ([77e8ef]…[-]); the request is sent
                // only if the dialog's callback gets a yes.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callback, string.Format("是否花费[77e8ef]{0}{1}[-]刷新",refreshForDiamond, m_strTip));
            }
        }
    }
    /// <summary>
    /// Static, so it only sends the refresh request and never touches this window's state.
    /// </summary>
    static void callback(bool isYes, object param)
    {
        if (isYes)
        {
            HKRequestManager.getInstance().GuildShopRefresh();
        }
    }

    /// <summary>
    /// Ticks once per second. Trace from lastTime 2: it shows 00:01, then 00:00, then sends a
    /// refresh request at -1 and again at -2 through -5, and stops at -6. A SetData in between
    /// calls StopTime and restarts with the new time.
    /// </summary>
    void UpdatePassTime()
    {
        // The value is lowered before it is shown, so the first tick, which runs at once with
        // delay 0, already shows lastTime minus one.
        lastTime--;
        if (lastTime < -5)
        {
            StopTime();
            return;
        }
        if (lastTime < 0)
        {
            HKRequestManager.getInstance().GuildShopRefresh();
            return;
        }
        labelTime.text = GetMinTypeBySecond((int)lastTime);
    }
    /// <summary>
    /// Formats seconds as [days天][HH:]MM:SS, with hours left out when zero. Examples: 59 gives
    /// "00:59", 3725 gives "01:02:05", 90061 gives "1天01:01:01".
    /// </summary>
    string GetMinTypeBySecond(int second)
    {
        System.Text.StringBuilder timeStrb = new System.Text.StringBuilder();
        // TimeSpan splits the plain second count into days, hours, minutes and seconds.
        TimeSpan tsnow = new TimeSpan(0, 0, second);
        if (tsnow.Days > 0)
        {
            timeStrb.AppendFormat("{0}{1}", tsnow.Days, "天");
        }
        timeStrb.AppendFormat(tsnow.Hours > 0 ? tsnow.Hours.ToString("D2") + ":" : string.Empty);
        timeStrb.AppendFormat(tsnow.Minutes.ToString("D2") + ":");
        timeStrb.AppendFormat(tsnow.Seconds.ToString("D2"));
        if (second > 0 && timeStrb.Length == 0)
        {
            HKDebug.LogBlue("秒换字符串有误", "HKDEBUG");
        }
        return timeStrb.ToString();
    }

    public void StopTime()
    {
        // Cancels by method name, matching the InvokeRepeating call in SetData.
        CancelInvoke("UpdatePassTime");
    }
    #region 请求

    //我的菜单
    void OpenLeftMenuClick()
    {
        // Setting a UIToggle to the value it already has changes nothing, so when the first tab is
        // already on the shop is opened directly; otherwise the toggle is switched on instead.
        if (leftMenuList[0].GetComponent<UIToggle>().value)
        {
            OnOpenShop();
        }
        else
        {
            leftMenuList[0].GetComponent<UIToggle>().value = true;
        }
    }
    public void OnOpenShop()
    {
        ShowWin(1);
    }

    public void OnOpenLevelShop()
    {
        ShowWin(2);
    }
    /// <summary>
    /// The refresh button and countdown label are shown only for type 1.
    /// </summary>
    void ShowWin(int showType)
    {
        btnRefresh.gameObject.SetActive(showType == 1);
        labelTime.gameObject.SetActive(showType == 1);
        if (showType == 2)
        {
            // Type 2 is requested from the server only when no cached list exists.
            if (!shopModelList.ContainsKey(showType))
            {
                HKRequestManager.getInstance().GetShopList(2, 2, 0);
            }
            else
            {
                SetData(2, shopModelList[showType], 0, 0, 0);
            }
        }
        else
        {
            // Type 1 is requested on every open, so the countdown and refresh count come from a
            // fresh reply.
            HKRequestManager.getInstance().GetShopList(1, 2, 0);
        }

    }

    #endregion
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="shopType">1：战盟；2：裂魂</param>
    /// <param name="_list"></param>
    /// <param name="_refreshForDiamond"></param>
    /// <param name="_refreshNum"></param>
    /// <param name="_refreshLastTime">刷新剩余时间</param>
    public void SetData(int shopType, List<ShopItemModel> _list, int _refreshForDiamond, int _refreshNum, long _refreshLastTime)
    {
        // Stops any running countdown first so that at most one repeating UpdatePassTime exists.
        // For type 2 it stays stopped.
        StopTime();
        if (shopType == 1)
        {
            lastTime = _refreshLastTime;
            // With a delay of 0, the first tick runs immediately.
            InvokeRepeating("UpdatePassTime", 0, 1.0f);
            refreshForDiamond = _refreshForDiamond;
            refreshNum = _refreshNum;
            labelNum.text = string.Format("[7eadb8]您是[2fdcd6]VIP{0}[-]，还剩余[c7e8ef]{1}[-]次主动刷新次数。", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel, refreshNum);
        }
        else if (shopType == 2)
        {
            shopModelList[shopType] = _list;
        }

        HKGuildShopItem itemWin = null;
        // Reuses pooled row i if one exists; otherwise it loads a new row from the prefab.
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
                // A new row is parented to the table with its local position and scale reset, and
                // its buy and click handlers are attached once. Reused rows keep the handlers they
                // already have.
                itemWin = (HKResLoad.GetInstance().Load("GuildShopItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Guild/", true) as GameObject).GetComponent<HKGuildShopItem>();
                itemWin.transform.parent = table.transform;
                itemWin.transform.localPosition = Vector3.zero;
                itemWin.transform.localScale = Vector3.one;
                itemWin.OnBuyClick += OnBuyClick;
                UIEventListener.Get(itemWin.gameObject).onClick += OnItemClick;
                itemList.Add(itemWin);
            }
            // The row's GameObject is named after orderIndex; UITable's name sorting, when
            // enabled, orders rows by these names.
            itemWin.name = model.orderIndex.ToString();
            itemWin.SetData(model);
        }
        // Example: with 8 pooled rows and 5 items, rows 5 to 7 are deactivated.
        if (itemList.Count > _list.Count)
        {
            for (int i = _list.Count, iMax = itemList.Count; i < iMax; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
        // Lays out the rows again after their active states change, then moves the slider back to
        // its start.
        table.Reposition();
        m_slider.value = 0;
    }
    void OnBuyClick(ShopItemModel model)
    {
        // If OpenWindow returns null, the previously stored tips window is used.
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips, false);
        if (null != win)
        {
            shopBuyItemTips = win.GetComponent<HKShopBuyItemTips>();
        }
        // Passes 2 as the second argument; the arena shop passes 3.
        shopBuyItemTips.SetData(model, 2);
    }
    /// <summary>
    /// 显示物品详情
    /// </summary>
    /// <param name="go"></param>
    void OnItemClick(GameObject go)
    {
        HKGuildShopItem item = go.GetComponent<HKGuildShopItem>();
        ShowItemTips(item.currModel.item_id);
    }
    void ShowItemTips(int m_itemId)
    {
        // Returns without a window for ids that CommonTools rejects.
        if (!CommonTools.IsShowValid(m_itemId))
        {
            return;
        }
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
        HKUIItemInfomationWindow itemInfomationWin = win.GetComponent<HKUIItemInfomationWindow>();
        itemInfomationWin.Init(m_itemId);
    }
    /// <summary>
    /// Updates the open tips window if it shows the same id. Then, for the first active row with
    /// that id, it stores the new remaining limit, recolors the row and sends a success message.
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
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("购买【{0}】成功!",itemList[i].currModel.itemDataBase.name_i18n), false);
                break;
            }
        }
    }

    /// <summary>
    /// 军团贡献改变
    /// </summary>
    public void OnGuildDonationChange()
    {
        // Recolors prices on active rows only.
        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            if (!itemList[i].gameObject.activeInHierarchy)
            {
                continue;
            }
            itemList[i].SetPriceColor();
        }
    }

    /// <summary>
    /// Deactivates the rows but keeps them pooled for the next SetData.
    /// </summary>
    public void CloseResetList()
    {
        if (itemList.Count == 0)
        {
            return;
        }
        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            if (itemList[i].gameObject.activeInHierarchy)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }
}
