/*
 * Holds item constants and the helpers that turn them into UI values: slot ranges tell body from
 * bag, kind codes pick out equipment, and a quality grade picks a frame sprite or font color.
 * Every grade-based helper passes through ClampGrade, so any int maps into grades 1 to 6.
 * GetMagicQuality reads a per-level limit table and turns where a value sits in its range into one
 * of those grade colors.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 物品定义: 物品种类, 身上位置, 品质(1-6)的颜色和底框图片.
/// Body slots are 1 to 11 (1-8 equipment, 9 fashion weapon, 10 fashion coat, 11 fashion wing);
/// bag slots come after them.
/// </summary>
public class HKItemDefine
{
    public const int BODY_POSTION_MIN = 1;
    /// <summary>
    /// Positions above this value are bag slots; IsInBody and IsInBag both depend on it.
    /// </summary>
    public const int BODY_POSTION_MAX = 11;

    /// <summary>
    /// 物品种类 (HKItemDataBase.kind)
    /// </summary>
    public class ItemKind
    {
        public const int ItemKind_moneny = 1;   //金币
        public const int Medic = 2;             //药水
        public const int Stone = 4;             //晶石(宝石)
        public const int Equip = 10;            //装备
        public const int FashionSuit = 18;      //时装
        public const int Mercen = 23;           //佣兵魂
    }

    /// <summary>
    /// 身上的位置 (HKItemDataL.postion, HKItemDataBase.equipment_position), the keys of HKEquipWindow's cells
    /// </summary>
    public enum ItemPostion
    {
        WEAPON = 1,
        CHEST_ARMOR = 2,
        WAIST = 3,
        LEGS_ARMOR = 4,
        BRACER = 5,
        HEAD = 6,
        AMULET = 7,
        FINGER = 8,
        FASHION_WEAPON = 9,
        FASHION_COAT = 10,
        FASHION_WING = 11,
    }

    public enum ItemGradeType
    {
        White = 1,
        Green = 2,
        Orange = 5,
        Gold = 6,
    }

    /// <summary>
    /// 佣兵经验道具
    /// </summary>
    public enum ItemType
    {
        Item_9441 = 9441,
        Item_9442 = 9442,
        Item_9443 = 9443,
    }

    //品质字体颜色, 下标为品质
    private static string[] gradeFontColors = { "ffffff", "ffffff", "4be34b", "3fa9ff", "d34bff", "ff9c2a", "ffd700" };

    //技能键位: A1 B1 C1 A2 B2 C2
    public static List<int> SpellKeyList = new List<int>() { 3, 4, 5, 6, 7, 8 };

    /// <summary>
    /// Keys 1 to 13 map to localized number words; any other key is absent, and the indexer would
    /// throw for it.
    /// </summary>
    public static Dictionary<int, string> ChinaNumber = new Dictionary<int, string>()
    {
        { 1, HKI18NDefine.ItemDefine_ChinaNumber_1 }, { 2, HKI18NDefine.ItemDefine_ChinaNumber_2 },
        { 3, HKI18NDefine.ItemDefine_ChinaNumber_3 }, { 4, HKI18NDefine.ItemDefine_ChinaNumber_4 },
        { 5, HKI18NDefine.ItemDefine_ChinaNumber_5 }, { 6, HKI18NDefine.ItemDefine_ChinaNumber_6 },
        { 7, HKI18NDefine.ItemDefine_ChinaNumber_7 }, { 8, HKI18NDefine.ItemDefine_ChinaNumber_8 },
        { 9, HKI18NDefine.ItemDefine_ChinaNumber_9 }, { 10, HKI18NDefine.ItemDefine_ChinaNumber_10 },
        { 11, HKI18NDefine.ItemDefine_ChinaNumber_11 }, { 12, HKI18NDefine.ItemDefine_ChinaNumber_12 },
        { 13, HKI18NDefine.ItemDefine_ChinaNumber_13 },
    };

    public static Dictionary<int, string> ChapterNameDic = new Dictionary<int, string>()
    {
        { 1, HKI18NDefine.ItemDefine_ChapterNameDic_1 }, { 2, HKI18NDefine.ItemDefine_ChapterNameDic_2 },
        { 3, HKI18NDefine.ItemDefine_ChapterNameDic_3 }, { 4, HKI18NDefine.ItemDefine_ChapterNameDic_4 },
        { 5, HKI18NDefine.ItemDefine_ChapterNameDic_5 }, { 6, HKI18NDefine.ItemDefine_ChapterNameDic_6 },
    };

    /// <summary>
    /// Index 0 is an empty placeholder so gem numbers 1 to 8 index directly; getGemTypeByEquip
    /// reads it.
    /// </summary>
    private static string[] gemNames =
    {
        "", HKI18NDefine.ItemDefine_Gem_Name_1, HKI18NDefine.ItemDefine_Gem_Name_2, HKI18NDefine.ItemDefine_Gem_Name_3,
        HKI18NDefine.ItemDefine_Gem_Name_4, HKI18NDefine.ItemDefine_Gem_Name_5, HKI18NDefine.ItemDefine_Gem_Name_6,
        HKI18NDefine.ItemDefine_Gem_Name_7, HKI18NDefine.ItemDefine_Gem_Name_8
    };

    public static bool IsInBody(int postion)
    {
        return postion >= BODY_POSTION_MIN && postion <= BODY_POSTION_MAX;
    }

    public static bool IsInBag(int postion)
    {
        // Zero and negative positions count as neither body nor bag.
        return postion > BODY_POSTION_MAX;
    }

    public static bool IsEquip(HKItemDataBase model)
    {
        // Fashion suits count as equipment here, so they also get the equipment tips window; a
        // null model returns false.
        return model != null && (model.kind == ItemKind.Equip || model.kind == ItemKind.FashionSuit);
    }

    private static int ClampGrade(int grade)
    {
        // The upper bound is the last index of gradeFontColors, which is 6, so index 0 is never
        // used; e.g. 0 becomes 1 and 9 becomes 6.
        return Mathf.Clamp(grade, 1, gradeFontColors.Length - 1);
    }

    /// <summary>
    /// 物品品质底框
    /// </summary>
    public static string getGradeImg(int grade)
    {
        // Grade 3 gives UI_Item_Grade03; the clamp keeps the grade a single digit, so the
        // zero-padded form holds.
        return "UI_Item_Grade0" + ClampGrade(grade);
    }

    /// <summary>
    /// 宝石品质底框
    /// </summary>
    public static string getStoneGradeImg(int grade)
    {
        return "UI_Item_StoneGrade0" + ClampGrade(grade);
    }

    /// <summary>
    /// 装备格子品质底框
    /// </summary>
    public static string getEquipGridGradeImg(int grade)
    {
        return "UI_Equip_Grade0" + ClampGrade(grade);
    }

    /// <summary>
    /// 佣兵品质角标
    /// </summary>
    public static string GetMercenGradeIcon(int grade)
    {
        return "UI_Mercen_Grade0" + ClampGrade(grade);
    }

    public static string getGradeFontColor_Str(int grade)
    {
        return gradeFontColors[ClampGrade(grade)];
    }

    /// <summary>
    /// 宝石等级两级一档
    /// </summary>
    public static string getGradeFontColor_Stone_Str(int grade)
    {
        // Example: stone levels 1 and 2 map to color 1, 3 and 4 to color 2, and level 11 or above
        // clamps to 6.
        return gradeFontColors[ClampGrade((grade + 1) / 2)];
    }

    public static Color getGradeFontColor(int grade)
    {
        return HexToColor(getGradeFontColor_Str(grade));
    }

    public static string ColoringWidthGradeFontColor_str(string text, int grade)
    {
        // Wraps text in a bracketed hex color tag that [-] closes.
        return "[" + getGradeFontColor_Str(grade) + "]" + text + "[-]";
    }

    public static string ColoringWidthGradeFontColor_Stone_str(string text, int grade)
    {
        return "[" + getGradeFontColor_Stone_Str(grade) + "]" + text + "[-]";
    }

    private static Color HexToColor(string hex)
    {
        // The six-digit hex is read as one int and split into red, green and blue bytes; e.g.
        // ffffff gives 1, 1, 1, with alpha left at 1.
        int rgb = Convert.ToInt32(hex, 16);
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
    }

    /// <summary>
    /// 附魔属性的品质颜色: 按该等级属性上下限, 值所在的位置分成五档(绿 蓝 紫 橙 金)
    /// </summary>
    public static Color GetMagicQuality(int equipLevel, int propertyKey, double value)
    {
        // The limit row is keyed by equipment level; a missing row falls back to the white color.
        Table_MagicLimitModel limit = HKSingletonMonoBehaviour<HKEquipMagicLimitManager>.GetInstance().GetDataById(equipLevel);
        if (limit == null)
        {
            return getGradeFontColor((int)ItemGradeType.White);
        }
        double max, min;
        limit.GetMagicLimit(propertyKey, out max, out min);
        // An empty range would divide by zero and an inverted one would flip the scale, so both
        // also fall back to white.
        if (max <= min)
        {
            return getGradeFontColor((int)ItemGradeType.White);
        }
        // The value's position in the range is clamped to 0..1, so values outside the limits still
        // map to grade 2 or 6.
        double rate = Math.Max(0, Math.Min(1, (value - min) / (max - min)));
        // Multiplying by 4.999 instead of 5 keeps rate 1 at grade 6; example: min 10, max 20,
        // value 17 gives rate 0.7, and 3.4993 truncates to 3, so grade 5.
        return getGradeFontColor((int)ItemGradeType.Green + (int)(rate * 4.999));
    }

    /// <summary>
    /// 宝石类型: 每个装备位置可镶嵌两种宝石(与 HKRoleItemManager.getStoneByType 一致)
    /// </summary>
    public static List<string> getGemTypeByEquip(int equipment_position)
    {
        // Unlisted positions, such as 0 or bag slots, return an empty list.
        List<string> list = new List<string>();
        switch (equipment_position)
        {
            case (int)ItemPostion.WEAPON:
            case (int)ItemPostion.FINGER:
            case (int)ItemPostion.FASHION_WEAPON:
                // Each case adds two consecutive gem names; the pairs (1,2), (5,6), (3,4) and
                // (7,8) group the positions that share gem types.
                list.Add(gemNames[1]);
                list.Add(gemNames[2]);
                break;
            case (int)ItemPostion.CHEST_ARMOR:
            case (int)ItemPostion.WAIST:
                list.Add(gemNames[5]);
                list.Add(gemNames[6]);
                break;
            case (int)ItemPostion.LEGS_ARMOR:
            case (int)ItemPostion.BRACER:
            case (int)ItemPostion.FASHION_WING:
                list.Add(gemNames[3]);
                list.Add(gemNames[4]);
                break;
            case (int)ItemPostion.HEAD:
            case (int)ItemPostion.AMULET:
            case (int)ItemPostion.FASHION_COAT:
                list.Add(gemNames[7]);
                list.Add(gemNames[8]);
                break;
        }
        return list;
    }

    public static HKUIDefine.WindowType GetItemTipsByItemType(HKItemDataBase data)
    {
        if (IsEquip(data))
        {
            return HKUIDefine.WindowType.EquIpItemTipsWindow;
        }
        return HKUIDefine.WindowType.CommonItemTipsWindow;
    }
}
