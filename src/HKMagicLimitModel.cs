/*
 * Stores, for each level, a minimum and maximum for several role stats, and keys the rows by
 * level. The table returns its Datas list through GetDatas, names "level" as the server primary
 * key and has no assist key. GetMagicLimit on a row turns an HKRoleAttribute value into the
 * matching min/max pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableEquipMagicLimitModel : HKScriptableObject<Table_MagicLimitModel>
{
    /// <summary>
    /// Names all 29 public fields of Table_MagicLimitModel: level first, then a _min/_max pair for
    /// each stat.
    /// </summary>
    public static string[] syncFields = new string[] {
        "level",
        "hp_min",
        "hp_max",
        "attack_min",
        "attack_max",
        "defence_min",
        "defence_max",
        "turned_time_min",
        "turned_time_max",
        "crit_min",
        "crit_max",
        "crit_resistance_min",
        "crit_resistance_max",
        "crit_magnification_min",
        "crit_magnification_max",
        "crit_magnification_reduction_min",
        "crit_magnification_reduction_max",
        "element_light_min",
        "element_light_max",
        "element_fire_min",
        "element_fire_max",
        "element_wind_min",
        "element_wind_max",
        "element_thunder_min",
        "element_thunder_max",
        "element_poison_min",
        "element_poison_max",
        "element_ice_min",
        "element_ice_max",
    };

    public List<Table_MagicLimitModel> Datas = new List<Table_MagicLimitModel>();

    protected override List<Table_MagicLimitModel> GetDatas()
    {
        return Datas;
    }


    /// <summary>
    /// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
    /// </summary>
    /// <returns>The primary name by server.</returns>
    public override string GetPrimaryNameByServer()
    {
        // The level column is the primary key, and the row's PRIMARY_KEY and LUID both read level.
        return "level";
    }

    /// <summary>
    /// 是否辅助主键
    /// </summary>
    /// <returns>The assist name by server.</returns>
    public override string GetAssistNameByServer()
    {
        return null;
    }
}

[Serializable]
public class Table_MagicLimitModel : HKDataModelInterface
{
    public int level;
    public int hp_min;
    public int hp_max;
    public int attack_min;
    public int attack_max;
    public int defence_min;
    public int defence_max;
    /// <summary>
    /// The only float limits; the SOLDIER case can therefore return fractional bounds, while every
    /// other pair is a whole number widened to double.
    /// </summary>
    public float turned_time_min;
    public float turned_time_max;
    public int crit_min;
    public int crit_max;
    public int crit_resistance_min;
    public int crit_resistance_max;
    public int crit_magnification_min;
    public int crit_magnification_max;
    public int crit_magnification_reduction_min;
    public int crit_magnification_reduction_max;

    public int element_light_min;
    public int element_light_max;
    public int element_fire_min;
    public int element_fire_max;
    public int element_wind_min;
    public int element_wind_max;
    public int element_thunder_min;
    public int element_thunder_max;
    public int element_poison_min;
    public int element_poison_max;
    public int element_ice_min;
    public int element_ice_max;
    /// <summary>
    /// 根据KeyId 获取Limit
    /// </summary>
    /// <param name="keyType"></param>
    /// <param name="limitMax"></param>
    /// <param name="limitMin"></param>
    public void GetMagicLimit(int keyType, out double limitMax, out double limitMin)
    {
        // Both outputs start at 0. An attribute with no limit columns, or any value no case
        // matches, comes back as 0/0, which cannot be told apart from a row configured with 0 and
        // 0.
        limitMax = 0;
        limitMin = 0;
        // Case labels are enum values cast to int, so each must have a distinct underlying value
        // or the switch will not compile. For example, ACK on a row with attack_min 10 and
        // attack_max 50 gives limitMax 50 and limitMin 10.
        switch (keyType)
        {
            case (int)HKRoleAttribute.HP:
                //血量(血量上限)
                limitMax = hp_max;
                limitMin = hp_min;
                break;
            // MAXHP reads the same hp pair as HP, so both attributes share one limit.
            case (int)HKRoleAttribute.MAXHP:
                //血量上限
                limitMax = hp_max;
                limitMin = hp_min;
                break;
            // The SOLDIER attribute value reads the turned_time pair.
            case (int)HKRoleAttribute.SOLDIER:
                //回合动作时机
                limitMax = turned_time_max;
                limitMin = turned_time_min;
                break;
            // MOVE and the cases down to PHY_ADD set nothing and keep the 0/0 defaults.
            case (int)HKRoleAttribute.MOVE:
                //速度
                break;
            case (int)HKRoleAttribute.SP:
                //SP
                break;
            case (int)HKRoleAttribute.ACK:
                //物理攻击
                limitMax = attack_max;
                limitMin = attack_min;
                break;
            case (int)HKRoleAttribute.DEF:
                //物理防御
                limitMax = defence_max;
                limitMin = defence_min;
                break;
            case (int)HKRoleAttribute.CRI:
                //暴击
                limitMax = crit_max;
                limitMin = crit_min;
                break;
            case (int)HKRoleAttribute.ANTI_CRI:
                //暴抗
                limitMax = crit_resistance_max;
                limitMin = crit_resistance_min;
                break;
            case (int)HKRoleAttribute.CRIHURTADD:
                //暴击伤害
                limitMax = crit_magnification_max;
                limitMin = crit_magnification_min;
                break;
            case (int)HKRoleAttribute.ANTI_CRIHURTADD:
                //暴击伤害减免
                limitMax = crit_magnification_reduction_max;
                limitMin = crit_magnification_reduction_min;
                break;
            case (int)HKRoleAttribute.HURTADD:
                //伤害加成
                break;
            case (int)HKRoleAttribute.HURTREDU:
                //伤害减免
                break;
            case (int)HKRoleAttribute.N_HEAL_ADD:
                //治疗加成
                break;
            case (int)HKRoleAttribute.HEAL_ADD:
                //受治疗加成
                break;
            case (int)HKRoleAttribute.SPEED:
                //行动速度
                break;
            case (int)HKRoleAttribute.MAGICATK:
                //法术攻击
                break;
            case (int)HKRoleAttribute.RECOVERHP:
                //生命恢复
                break;

            case (int)HKRoleAttribute.IDENTITY:
                //身份(大攻击类型)
                break;

            case (int)HKRoleAttribute.TYPE:
                //职业(小攻击类型)
                break;

            case (int)HKRoleAttribute.PHY_ADD:
                //物理加成
                break;

            // Each element attribute reads the element_*_min/max pair with the same element name.
            case (int)HKRoleAttribute.ELEMENT_FIRE:
                //火属性
                limitMax = element_fire_max;
                limitMin = element_fire_min;
                break;
            case (int)HKRoleAttribute.ELEMENT_ICE:
                //冰属性
                limitMax = element_ice_max;
                limitMin = element_ice_min;
                break;
            case (int)HKRoleAttribute.ELEMENT_LIGHT:
                //光属性
                limitMax = element_light_max;
                limitMin = element_light_min;
                break;
            case (int)HKRoleAttribute.ELEMENT_POISON:
                //毒属性
                limitMax = element_poison_max;
                limitMin = element_poison_min;
                break;
            case (int)HKRoleAttribute.ELEMENT_THUNDER:
                //雷属性
                limitMax = element_thunder_max;
                limitMin = element_thunder_min;
                break;
            case (int)HKRoleAttribute.ELEMENT_WIND:
                //风属性
                limitMax = element_wind_max;
                limitMin = element_wind_min;
                break;
            default:
                break;
        }

    }


    public int PRIMARY_KEY
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    /// <summary>
    /// This is an auto-property that nothing in this file sets, since the table has no assist key.
    /// </summary>
    public int ASSIST_KEY
    {
        get;
        set;
    }

    public string LUID
    {
        get { return this.level.ToString(); }
        set { }
    }

    /// <summary>
    /// Always returns false, so no field gets local post-processing.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

}
