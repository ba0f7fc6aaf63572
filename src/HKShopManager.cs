/*
 * Keeps shop state for the UI: a list of single items, the current VIP item with its tiered price
 * table, and per-class PVP and crystal shop lists cached with the hero level at which they were
 * fetched. GetShopModelPrice computes what a purchase costs from the item's flags and the VIP
 * price tiers. GetShopItemListByState requests a list from the server only when none is cached or
 * the hero has moved into a new ten-level band. ChangePvpShopItemList stores the answer, and
 * SetShopItemListByState shows the list in whichever window is open.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class HKShopManager : HKSingletonMonoBehaviour<HKShopManager>
{
    /// <summary>
    /// 商店类型: 1装备 2时装 (商店窗口的页签), 其余为各功能商店
    /// </summary>
    public enum ShopType
    {
        Equip = 1,
        Fashion = 2,
        ArenaShop = 6,
        ArenaRuneShop = 7,
        GuildShop = 5,
        EvaryDayLimitShop = 6,
        MyWelfareShop = 7,
    }

    /// <summary>
    /// Reset to 1 whenever the VIP item is replaced. Personal purchase limits and VIP price tables
    /// apply only while this is 1.
    /// </summary>
    public int shopType = 1;

    /// <summary>
    /// 单个商品信息
    /// </summary>
    public List<ShopItemModel> singleShopItemModels = new List<ShopItemModel>();

    /// <summary>
    /// VIP商店商品信息
    /// </summary>
    private ShopItemModel shopModelByVIP = new ShopItemModel();

    /// <summary>
    /// VIP商店商品价格信息
    /// </summary>
    private Dictionary<int, int> shopPriceByVIP = new Dictionary<int, int>();

    /// <summary>
    /// PVP商店商品信息
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, List<ShopItemModel>> pvpShopModelList = new Dictionary<HKSpriteDefine.HKPlayerState, List<ShopItemModel>>();

    /// <summary>
    /// 魔晶商店商品信息
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, List<ShopItemModel>> moJingShopModelList = new Dictionary<HKSpriteDefine.HKPlayerState, List<ShopItemModel>>();

    /// <summary>
    /// PVP商店商品上次请求时的英雄等级
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, int> pvpLastRequestLevel = new Dictionary<HKSpriteDefine.HKPlayerState, int>();

    /// <summary>
    /// 魔晶商品上次请求时的英雄等级
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, int> moJingLastRequestLevel = new Dictionary<HKSpriteDefine.HKPlayerState, int>();

    /// <summary>
    /// 3 selects the PVP lists and levels, and 4 selects the crystal lists and levels. Any other
    /// value bypasses both caches.
    /// </summary>
    public int PvpShop_PayType = 0;

    #region 普通商店

    /// <summary>
    /// 添加或更新单个商品信息
    /// </summary>
    public ShopItemModel AddSingleShopItemModel(ShopItemModel _shopItemModel)
    {
        // Only the first entry with a matching item_id is replaced, and the new model is appended,
        // so a replaced item moves to the end of the list.
        ShopItemModel tempSIM = null;
        foreach (ShopItemModel model in singleShopItemModels)
        {
            if (model.item_id == _shopItemModel.item_id)
            {
                tempSIM = model;
                break;
            }
        }
        if (tempSIM != null)
            singleShopItemModels.Remove(tempSIM);
        singleShopItemModels.Add(_shopItemModel);
        return null;
    }

    /// <summary>
    /// 移除单个商品信息
    /// </summary>
    public ShopItemModel RemoveShopItemModel(int _itemModelId)
    {
        // Only the first entry whose item_id matches is removed.
        ShopItemModel tempSIM = null;
        foreach (ShopItemModel model in singleShopItemModels)
        {
            if (model.item_id == _itemModelId)
            {
                tempSIM = model;
                break;
            }
        }
        if (tempSIM != null)
            singleShopItemModels.Remove(tempSIM);
        return null;
    }

    /// <summary>
    /// 获取单个商品信息
    /// </summary>
    public ShopItemModel GetSingleShopItemModel(int _itemModelId)
    {
        foreach (ShopItemModel model in singleShopItemModels)
        {
            if (model.item_id == _itemModelId)
            {
                return model;
            }
        }
        return null;
    }

    #endregion

    #region VIP商店

    /// <summary>
    /// VIP商店商品信息
    /// </summary>
    public ShopItemModel ShopModelByVIP
    {
        get { return shopModelByVIP; }
        set
        {
            // Replacing the item clears the price tiers, so tiers that arrived for the previous
            // item are not applied to the new one.
            shopType = 1;
            shopPriceByVIP.Clear();
            shopModelByVIP = value;
        }
    }

    /// <summary>
    /// VIP商店商品对应的价格
    /// </summary>
    public Dictionary<int, int> ShopPriceByVIP
    {
        get { return shopPriceByVIP; }
        set {
            // Assignment is ignored and only logged; SetShopPriceByVIP is the way to set prices.
            HKDebug.LogGreen("不可以这么赋值", "HKDEBUG");

        }
    }

    public void SetShopPriceByVIP(int _shopId, Dictionary<int, int> _dic)
    {
        // Tiers are cleared first, so a response for a different shop id, or one arriving while
        // shopType is not 1, leaves the table empty.
        shopPriceByVIP.Clear();
        if (shopType == 1 && shopModelByVIP.id == _shopId)
        {
            // The caller's dictionary object itself becomes the table; it is not copied.
            shopPriceByVIP = _dic;
            SetShopTipsByVIPPrice();
        }
    }

    /// <summary>
    /// 更新价格之后，设置提示框VIP商店
    /// </summary>
    private void SetShopTipsByVIPPrice()
    {
        GameObject shop = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopWindow, false);
        // The tips window is refreshed only while the shop window exists and is active.
        if (shop == null || shop.activeInHierarchy == false)
            return;
        HKShopWindow shopWindow = shop.GetComponent<HKShopWindow>();
        // The tips window is opened before SetShopTipsWin and SetData fill it.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips, false);
        shopWindow.SetShopTipsWin();
        shopWindow.shopBuyItemTips.SetData(this.shopModelByVIP, this.shopType);
    }

    #endregion

    #region 用于显示商品总价格的方法

    /// <summary>
    /// 验证是否属于商店个人限额
    /// </summary>
    public bool VerifyShopPersonalLimit(ShopItemModel _model)
    {
        // Both conditions are required: a limited item counts as personally limited only while
        // shopType is 1.
        if (this.shopType == 1 && _model.limit_type == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取商品价格
    /// </summary>
    public int GetShopModelPrice(ShopItemModel _model, int _buyNum)
    {
        // A sell_status of 1 takes the discount branch. Every other value goes to list or tiered
        // pricing.
        if (_model.sell_status != 1)
        {
            if (VerifyShopPersonalLimit(_model))
            {
                //个人限额价格计算
                int totalPrice = 0;

                //是否为VIP商店打折商品
                if (HKSingletonMonoBehaviour<HKShopManager>.GetInstance().ShopModelByVIP != _model)
                {
                    // A limited item that is not the current VIP item is charged its unit price
                    // for each unit bought.
                    return _buyNum * _model.price;
                }
                //读取价格
                Dictionary<int, int> tempPriceDic = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().ShopPriceByVIP;

                // When none are left, the price is taken from the tier whose key equals limit_num.
                // First throws if the table is non-empty but lacks that key.
                if (_model.limit_LastNum <= 0)
                {
                    //商品已购买完毕
                    if (tempPriceDic.Count > 0)
                        totalPrice = tempPriceDic.Where(l => l.Key == _model.limit_num).First().Value;
                    return totalPrice;
                }
                //商品没有购买完毕
                int currNum = _model.limit_num - _model.limit_LastNum;
                foreach (KeyValuePair<int, int> kvp in tempPriceDic)
                {
                    if (kvp.Key > currNum && kvp.Key <= (currNum + _buyNum))
                    {
                        totalPrice += kvp.Value;
                    }
                }
                return totalPrice;
            }
            else
            {
                return _buyNum * _model.price;

            }
        }
        else
        {
            //打折商品价格计算
            return _model.price * _model.discont_percent / 10 * _buyNum;
        }
    }
    #endregion

    #region 商店数据请求计算方法

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearData()
    {
        // Only the PVP and crystal caches are cleared; the single-item list and VIP data are kept.
        pvpShopModelList.Clear();
        moJingShopModelList.Clear();
        pvpLastRequestLevel.Clear();
        moJingLastRequestLevel.Clear();
    }

    /// <summary>
    /// 获取PVP商店上次请求商品时的人物等级
    /// </summary>
    public int GetPvpLastRequestLevel(HKSpriteDefine.HKPlayerState _state)
    {
        // A missing class is inserted with level 0, so this getter also writes to the dictionary.
        if (!this.pvpLastRequestLevel.ContainsKey(_state))
        {
            this.pvpLastRequestLevel.Add(_state, 0);
        }
        return this.pvpLastRequestLevel[_state];
    }

    /// <summary>
    /// 获取魔晶商店上次请求商品时的人物等级
    /// </summary>
    public int GetMoJingRequestLevel(HKSpriteDefine.HKPlayerState _state)
    {
        if (!this.moJingLastRequestLevel.ContainsKey(_state))
        {
            this.moJingLastRequestLevel.Add(_state, 0);
        }
        return this.moJingLastRequestLevel[_state];
    }

    /// <summary>
    /// 根据职业获取商品列表
    /// </summary>
    public void GetShopItemListByState(HKSpriteDefine.HKPlayerState _state)
    {
        int tempLevel = 0;
        if (PvpShop_PayType == 3) tempLevel = GetPvpLastRequestLevel(_state);
        else if (PvpShop_PayType == 4) tempLevel = GetMoJingRequestLevel(_state);
        
        // Level 0 means no list has been fetched for this class, so one is requested from the
        // server.
        if (tempLevel == 0)
        {
            HKRequestManager.getInstance().GetShopList((int)_state, 3, PvpShop_PayType);
        }
        else
        {
            int level = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            // The list is refetched only when the ten-level band changes. For example, last level
            // 19 and now 20 gives 2 > 1, so a request is sent; last 21 and now 29 gives 2 = 2, so
            // the cached list is shown.
            if((level / 10) > (tempLevel / 10))
            {
                HKRequestManager.getInstance().GetShopList((int)_state, 3, PvpShop_PayType);
            }
            else
            {
                SetShopItemListByState(_state);
            }
        }
    }

    /// <summary>
    /// 更改商店的商品
    /// </summary>
    public void ChangePvpShopItemList(HKSpriteDefine.HKPlayerState _state, List<ShopItemModel> _list,int payType)
    {
        // The hero's level at response time is stored with the list, and it is the baseline for
        // the band check above. Other pay types are ignored.
        if(payType == 3)
        {
            this.pvpLastRequestLevel[_state] = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            pvpShopModelList[_state] = _list;
            SetShopItemListByState(_state);
        }
        else if (payType == 4)
        {
            this.moJingLastRequestLevel[_state] = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            moJingShopModelList[_state] = _list;
            SetShopItemListByState(_state);
        }
    }

    /// <summary>
    /// 设置商店窗口的商品
    /// </summary>
    public void SetShopItemListByState(HKSpriteDefine.HKPlayerState _state)
    {
        HKJingJiChangShopWindow tempWindow = null;

        //直接请求
        tempWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKJingJiChangShopWindow>(HKUIDefine.WindowType.JingJiChangShopWindow, false);
        //有请求，但是等级没有改变
        if (tempWindow != null && tempWindow.IsOpen)
        {
            if(PvpShop_PayType == 3)
            {
                // The indexer throws if no list is stored for this class under the current
                // PvpShop_PayType. ChangePvpShopItemList fills it when called with the matching
                // pay type.
                tempWindow.SetData(_state, pvpShopModelList[_state]);

                // An empty list is still shown, and a tip message is sent as well.
                if (pvpShopModelList[_state].Count == 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("未开启，敬请期待！", false);
                }
                return;
            }
            else if(PvpShop_PayType == 4)
            {
                tempWindow.SetData(_state, moJingShopModelList[_state]);

                if (moJingShopModelList[_state].Count == 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("未开启，敬请期待！", false);
                }
                return;
            }
        }

        // Reached only when the arena shop window is closed; the ladder window's reward panel is
        // filled instead. If neither window is open, the data stays cached and nothing is shown.
        HKLadderWindow ladder = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow, false);
        //有请求，但是等级没有改变
        if (ladder != null && ladder.IsOpen)
        {
            if (PvpShop_PayType == 3)
            {
                ladder.rewardUI.SetJingJiChangData(_state, pvpShopModelList[_state]);
            }
            else if (PvpShop_PayType == 4)
            {
                ladder.rewardUI.SetJingJiChangData(_state, moJingShopModelList[_state]);
            }
            return;
        }
    }
    #endregion

}
