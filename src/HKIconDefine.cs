/*
 * Turns game enums and ids into sprite names, mostly by appending an enum member's name to a fixed
 * prefix, so sprite assets have to be named after those members. Fixed sprite names for
 * properties, element restraint and mail state sit beside an ability table keyed by ability code.
 * Pay types map to sprites through a switch instead.
 */
using System.Collections.Generic;

/// <summary>
/// 图标名定义: 职业头像, 元素图标, 属性图标, 能力图标, 支付方式图标.
/// </summary>
public class HKIconDefine
{
    //属性图标
    public const string Attack_ico = "Icon_Property_Attack";
    public const string Defense_ico = "Icon_Property_Defense";
    public const string Hp_ico = "Icon_Property_Hp";
    public const string Crit_ico = "Icon_Property_Crit";
    public const string Crit_resistance_ico = "Icon_Property_CritResistance";
    public const string Crit_magnification_ico = "Icon_Property_CritMagnification";
    public const string Crit_magnification_reduction_ico = "Icon_Property_CritMagnificationReduction";

    //元素克制/被克制
    public const string elment_Restraint = "Icon_Element_Restraint";
    public const string elment_Be_Restrained = "Icon_Element_BeRestrained";

    //邮件状态
    public const string chat_main_open = "UI_Chat_Mail_Open";
    public const string chat_main_close = "UI_Chat_Mail_Close";

    /// <summary>
    /// 能力图标: 1远程 2闪避 3伤害 4操作难度 5近战 6回复 7防御
    /// </summary>
    public static Dictionary<int, HKUIPowerUnit> PowerIconDict = new Dictionary<int, HKUIPowerUnit>()
    {
        { 1, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_1, "Icon_Power_1") },
        { 2, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_2, "Icon_Power_2") },
        { 3, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_3, "Icon_Power_3") },
        { 4, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_4, "Icon_Power_4") },
        { 5, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_5, "Icon_Power_5") },
        { 6, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_6, "Icon_Power_6") },
        { 7, new HKUIPowerUnit(HKI18NDefine.IconDefine_Tip_7, "Icon_Power_7") },
    };

    /// <summary>
    /// 职业头像: 职业编号即 HKPlayerState (0人类 100暗影 101亡灵)
    /// </summary>
    public static string getHeadIconByOcc(int occ)
    {
        // Casts the raw job number to the enum and delegates, so both overloads build the same
        // string; a number with no named member prints as its digits.
        return getHeadIconByOcc((HKSpriteDefine.HKPlayerState)occ);
    }

    public static string getHeadIconByOcc(HKSpriteDefine.HKPlayerState occ)
    {
        return "Icon_Head_" + occ;
    }

    /// <summary>
    /// 变身形态头像
    /// </summary>
    public static string GetHeadIconNameByElement(HKSpriteDefine.HKPlayerState state)
    {
        // Uses the same prefix as the job head icons, so a transformation state and a job with the
        // same enum member share one sprite.
        return "Icon_Head_" + state;
    }

    public static string GetIconNameByElement(HKSpriteDefine.HKElementDefine element)
    {
        return "Icon_Element_" + element;
    }

    public static string GetGrayIconNameByElment(HKSpriteDefine.HKElementDefine element)
    {
        // The _Gray suffix follows the element name, as in Icon_Element_<name>_Gray, so each
        // element needs both sprites.
        return "Icon_Element_" + element + "_Gray";
    }

    public static string GetAttributeIconByElement(HKSpriteDefine.HKElementDefine element)
    {
        // Uses the property-icon prefix rather than the element one, so element attribute sprites
        // sit beside the Attack, Defense and Hp icons above.
        return "Icon_Property_" + element;
    }

    /// <summary>
    /// 支付方式图标 (HKShopDefine.SHOP_TYPE); 未列出的方式返回空串
    /// </summary>
    public static string GetPayTypeIcon(int pay_type)
    {
        // Each case casts the shop-type enum to int to compare it with the raw int argument.
        switch (pay_type)
        {
            case (int)HKShopDefine.SHOP_TYPE.DIAMOND:
                return "Diamond_icon";
            case (int)HKShopDefine.SHOP_TYPE.GOLD:
                return "Coin_icon";
            case (int)HKShopDefine.SHOP_TYPE.GUILD_MONEY:
                return "UI_Union_Money";
            case (int)HKShopDefine.SHOP_TYPE.HONOR:
                return "Honor_icon";
        }
        return string.Empty;
    }
}
