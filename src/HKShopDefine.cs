/// <summary>
/// 商店定义: 支付方式, 购买等级限制, 个人限购.
/// </summary>
public class HKShopDefine
{
    //限时商店的商店类型(接着 HKShopManager.ShopType 编号)
    public const int SHOP_LIMITTIME = 8;

    /// <summary>
    /// 支付方式 (ShopItemModel.pay_type): 1钻石 2金币 3帮会贡献, 与 HKShopItem 的图标一致
    /// </summary>
    public enum SHOP_TYPE
    {
        DIAMOND = 1,
        GOLD = 2,
        GUILD_MONEY = 3,
        HONOR = 4,
        BEAUTY = 5,
    }

    /// <summary>
    /// 购买等级限制 (ShopItemModel.type, 即行的 HKShopManager.ShopType: 公会商店 5, 竞技场商店 6 和 7)
    /// </summary>
    public enum LIMIT_TYPE
    {
        GUILDLEVEL = 5,
        VIPLEVEL = 6,
        HEROLEVEL = 7,
    }

    /// <summary>
    /// 个人限购 (ShopItemModel.limit_type)
    /// </summary>
    public enum PERSONAL_LIMIT_TYPE
    {
        UNLIMITED = 0,
    }
}
