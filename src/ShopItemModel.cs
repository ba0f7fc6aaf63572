/*
 * Describes one shop item as received for display and pricing. Its limit, discount and sell_status
 * fields drive the price rules in the shop manager. The item definition is fetched lazily from the
 * item data manager and cached.
 */
using System.Collections.Generic;

/// <summary>
/// 商品信息类
/// </summary>
public class ShopItemModel
{
    /// <summary>
    /// 商品ID
    /// </summary>
    public int id = 0;

    /// <summary>
    /// 道具ID
    /// </summary>
    public int item_id = 0;

    private HKItemDataBase _itemDataBase;
    /// <summary>
    /// 道具信息
    /// </summary>
    public HKItemDataBase itemDataBase
    {
        get {
            // The definition is refetched when none is cached or item_id has changed since the
            // last fetch. A lookup that returns null is retried on every access.
            if (_itemDataBase == null || _itemDataBase.id != item_id)
            {
                _itemDataBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(this.item_id);
            }
            return _itemDataBase;
        }
    }


    /// <summary>
    /// 类型(普通商店，VIP商店，神秘商店，PVP商店，VIP商店类型不属于真实商品类型)
    /// </summary>
    public int type = 0;
    /// <summary>
    /// 价格
    /// </summary>
    public int price = 0;
    /// <summary>
    /// 兑换类型（VIP，战功，声望，游戏币）
    /// </summary>
    public int pay_type = 0;
    /// <summary>
    /// 公会价格
    /// </summary>
    public int guildPrice = 0;
    /// <summary>
    /// 公会等级
    /// </summary>
    public int guildLevel = 0;
    public int limit_type = 0;
    /// <summary>
    /// limit_num is the total purchase allowance and limit_LastNum is what remains. The shop
    /// manager treats a remaining count of 0 or less as sold out.
    /// </summary>
    public int limit_num = 0;
    public int limit_LastNum = 0;
    public int limit_refresh_type = 0;
    /// <summary>
    /// A value of 1 selects discount pricing in the shop manager.
    /// </summary>
    public int sell_status = 0;
    /// <summary>
    /// Read in tenths: 8 means the price is multiplied by 8 / 10.
    /// </summary>
    public int discont_percent = 0;
    public int fashion_type = 0;
    public List<HKProperty> magciProperties = new List<HKProperty>();
    //排序
    public int orderIndex = 0;

    #region//图符竞价商店的信息
    public int runeId = 0;
    public int runeLevel = 0;
    public int runeOdds = 0;
    #endregion
}
