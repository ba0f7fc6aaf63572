/*
 * Holds the player's per-session VIP state: a list of VIPModelInfo entries filled through
 * AddVipModel, and the levels whose gift was received or whose items were bought. Static level
 * data comes from HKVipDataManager, and the hero's current level is read from HKSpriteManager each
 * time it is needed. VIPModelInfo ties a level to its prices, content lines and item lists.
 */
using System;
using System.Collections.Generic;
using Ixion;
using UnityEngine;

public class HKVIPDataController : HKSingletonMonoBehaviour<HKVIPDataController>
{
    public int CurrentRechargeValue
    {
        get { return currentRechargeValue; }
        set { currentRechargeValue = value; }
    }

    public VipModel CurrentModel {
        get
        {
           // This is looked up on every access, so it follows the hero's current VIP level.
           return HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().GetVipModelByLevel(this.GetCurrentVipLevel());
        }
    }

    private int currentRechargeValue;
    /// <summary>
    /// The entries are addressed by list position, so they must be added in level order starting at
    /// level 0.
    /// </summary>
    private List<VIPModelInfo> vipInfoModels = new List<VIPModelInfo>();
    /// <summary>
    /// Neither AddAlreadyGift nor AddAlreadyBuy deduplicates, so a level can appear more than once.
    /// </summary>
    private List<int> alreadyGifts = new List<int>();//已经领取的vip等级
    private List<int> alreadyBuys = new List<int>();//已经购买的VIP 等级
    public void AddAlreadyGift(int _level)
    {
        this.alreadyGifts.Add(_level);
    }
    public void ClearData()
    {
        // Only vipInfoModels is emptied; the received and bought level lists keep their contents.
        vipInfoModels.Clear();
    }
    public void AddAlreadyBuy(int _level)
    {
        this.alreadyBuys.Add(_level);
    }
    public void SethasGift(int _level) 
    {
        VIPModelInfo _model = GetVipModelByLevel(_level);
        if (_model != null)
        {
            _model.isGift = true;
        }  
    }
    public void SethasBuy(int _level)
    {
        VIPModelInfo _model = GetVipModelByLevel(_level);
        if (_model != null)
        {
            _model.isBuy = true;
        }
    }
    public int GetCurrentVipLevel()
    {
        return (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel;
    }
    public void AddVipModel(VIPModelInfo _vipModelInfo)
    {
        if (_vipModelInfo != null)
        {
            vipInfoModels.Add(_vipModelInfo);
        }
    }

    public VIPModelInfo GetVipModelByLevel(int _level)
    {
        // For example, with entries for levels 0 to 5 added, level 3 returns the fourth entry, and
        // level 6 returns null.
        if (vipInfoModels.Count <= 0  || vipInfoModels.Count <= _level)
        {
            return null;
        }
        return vipInfoModels[_level];
    }
    public bool GetGiftAlreadyReceive(int _level)
    {
        return alreadyGifts.Contains(_level);
    }

    public bool GetBuyItemByLevel(int _level)
    {
        return alreadyBuys.Contains(_level);
    }
    /// <summary>
    /// 返回当前vip等级对应的最少钻石充值值
    /// </summary>
    public int GetVipLevelByDamon(int _level)
    {
        VipModel model = HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().GetVipModelByLevel(_level);
        if (model == null)
        {
            // -1 signals that no table row exists for that level.
            return -1;
        }
        return model.recharge_value_min;
    }

    public VipModel GetNextShiLianCountByLevel()
    {
        // Returns the first higher level that raises count_shilian above the hero's current level,
        // as computed by HKVipDataManager.
        return HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().GetNextShiLianCountByLevel(GetCurrentVipLevel());
    }
}


/// <summary>
/// One VIP level's offer: its prices, the text lines to display, and the items to buy or receive as
/// a gift. The model property fetches the static row for vipLevel on each access.
/// </summary>
public class VIPModelInfo
{
    public int vipLevel;
    public int showPrice;
    public int buyPrice;
    public bool isBuy = false;
    public bool isGift = false;
    public VipModel model
    {
        get
        {
            return HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().GetVipModelByLevel(this.vipLevel);
        }
    }
    public List<string> vipContnets = new List<string>();
    public List<VIPItemModelInfo> buyItems = new List<VIPItemModelInfo>();

    public List<VIPItemModelInfo> giftItems = new List<VIPItemModelInfo>();
}

public class VIPItemModelInfo
{
    public int itemModelId;
    public int itemNumer;
}
