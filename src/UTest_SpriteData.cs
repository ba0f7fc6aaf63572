using System;
using System.Collections.Generic;

#pragma warning disable 0414
#pragma warning disable 0169

/// <summary>
/// 生物的属性数据模型
/// </summary>
[Serializable]
public class UTest_SpriteDataList : HKScriptableObject<UTest_SpriteData>
{
    /// <summary>
    /// Serialized by Unity and returned by GetDatas, so the base class edits and searches this same
    /// list.
    /// </summary>
    public List<UTest_SpriteData> datas = new List<UTest_SpriteData>();

    protected override List<UTest_SpriteData> GetDatas()
    {
        return datas;
    }
}

[Serializable]
public class UTest_SpriteData : HKDataModelInterface
{
    /// <summary>
    /// Field initializers act as defaults for rows whose values were never set.
    /// </summary>
    public int last_level = 1;
    public float attack_radius = 3f;

    /// <summary>
    /// Private and not marked SerializeField, so Unity does not save it and it is lost when the
    /// asset is reloaded.
    /// </summary>
    private string utest_name;

    public string UTest_Name
    {
        get { return utest_name; }
        set { utest_name = value; }
    }

    /// <summary>
    /// PRIMARY_KEY maps to id and ASSIST_KEY maps to level, so lookups by id and level use these
    /// two fields.
    /// </summary>
    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// Derived from id; writes are ignored.
    /// </summary>
    public string LUID
    {
        get { return id.ToString(); }
        set { return; }
    }

    public int id;

    /// <summary>
    /// 生物名字
    /// </summary>
    public string m_name;

    /// <summary>
    /// 生物名字
    /// </summary>
    public string m_name_i18n;

    /// <summary>
    /// 属性
    /// </summary>
    public int m_element;

    /// <summary>
    /// 生物图标
    /// </summary>
    public string m_icon;

    /// <summary>
    /// 头像ID
    /// </summary>
    public string avatarid;

    /// <summary>
    /// 当前HP
    /// </summary>
    public int hp;

    /// <summary>
    /// 魔力
    /// </summary>
    public int mp;

    /// <summary>
    /// 最大血量
    /// </summary>
    public int hp_max;

    /// <summary>
    /// 最大MP
    /// </summary>
    public int mp_max;

    /// <summary>
    /// 物理攻击 atk
    /// </summary>
    public int attack;

    /// <summary>
    /// 属性-火属性
    /// </summary>
    public int elment_fire;

    /// <summary>
    /// 属性-雷属性
    /// </summary>
    public int elment_thunder;

    /// <summary>
    /// 属性-毒属性
    /// </summary>
    public int elment_poison;

    /// <summary>
    /// 属性-光属性
    /// </summary>
    public int elment_light;

    /// <summary>
    /// 属性-冰属性
    /// </summary>
    public int elment_ice;

    /// <summary>
    /// 属性-风属性
    /// </summary>
    public int elment_wind;

    /// <summary>
    /// 物理防御
    /// </summary>
    public int defence;

    /// <summary>
    /// 暴击
    /// </summary>
    public int critical;

    /// <summary>
    /// 暴击破防
    /// </summary>
    public int critical_break;

    /// <summary>
    /// 暴击伤害倍率系数
    /// </summary>
    public float critical_multiple;

    /// <summary>
    /// 暴击破防倍率系数
    /// </summary>
    public float critical_break_multiple;

    /// <summary>
    /// 战斗力
    /// </summary>
    public int power;

    /// <summary>
    /// 当前清除
    /// </summary>
    public float currentSoul;

    /// <summary>
    /// 怪物转化的时间 单位秒 值大于0的时候还有返生时间 小于等于0的时候是无倒数
    /// </summary>
    public float turned_life_time;

    /// <summary>
    /// 最大清除
    /// </summary>
    public int maxSoul;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float move_speed;

    /// <summary>
    /// 生物等级
    /// </summary>
    public int level;

    /// <summary>
    /// 职业类型
    /// </summary>
    public int occupation;

    /// <summary>
    /// 性别
    /// </summary>
    public byte sex;

    /// <summary>
    /// 经验_当前生物所拥有的经验总值
    /// </summary>
    public long curr_exp;

    /// <summary>
    /// 经验中转变量
    /// </summary>
    public long last_exp;

    /// <summary>
    /// 还需要的经验
    /// </summary>
    public long next_level_exp;

    /// <summary>
    /// 钻石(主角的店)
    /// </summary>
    public int diamond;

    /// <summary>
    /// 金币（主角的店）
    /// </summary>
    public int gold;

    /// <summary>
    /// 服务器传过来的怪物获得的灵魂数（可以用来地图主角的灵魂数）（怪物的灵魂数）
    /// </summary>
    public int mercen_soul;

    /// <summary>
    /// 技能点
    /// </summary>
    public int skillPoint;

    /// <summary>
    /// 模型ID
    /// </summary>
    public int modelId;

    /// <summary>
    /// 死亡音效
    /// </summary>
    public string deadSoundPath;

    /// <summary>
    /// 攻击速度
    /// </summary>
    public float attackSpeed;

    /// <summary>
    /// 当前荣誉
    /// </summary>
    public int currHonor;

    /// <summary>
    /// 当前称号积分
    /// </summary>
    public int currTitleIntegral;

    /// <summary>
    /// 当前PvP体力
    /// </summary>
    public int currPVPVigor;

    /// <summary>
    /// 体力值
    /// </summary>
    public int energy;

    /// <summary>
    /// 体力值购买次数
    /// </summary>
    public int Sp_buyNum;

    /// <summary>
    /// 最大体力值
    /// </summary>
    public int max_energy;

    /// <summary>
    /// 体力恢复时间
    /// </summary>
    public float Sp_Recover_Time;

    /// <summary>
    /// 体力恢复单位时间
    /// </summary>
    public int Sp_Recover_Unit_Time;

    /// <summary>
    /// 体力恢复单位时间增加值
    /// </summary>
    public int Sp_Recover_Unit_Value;

    /// <summary>
    /// 防御方阻挡值
    /// </summary>
    public int blockValue;

    /// <summary>
    /// 捐献公会点
    /// </summary>
    public int guildDonation;

    /// <summary>
    /// 攻击方阻挡值
    /// </summary>
    public int attackBlockValue;

    /// <summary>
    /// 是否有移动能力
    /// </summary>
    public bool IsStatic;

    public string skill;

    /// <summary>
    /// 类型
    /// </summary>
    public int m_type;

    /// <summary>
    /// 公共CD
    /// </summary>
    public float public_cd;

    /// <summary>
    /// 回复数量
    /// </summary>
    public int hp_num;

    /// <summary>
    /// 掉落灵魂数
    /// </summary>
    public float drop_soul;

    /// <summary>
    /// ai
    /// </summary>
    private List<int> ai_type;

    /// <summary>
    /// 扫荡-当前掷骰子次数
    /// </summary>
    public int queromitDiceTimes;

    /// <summary>
    /// 扫荡-道具掷骰子次数购买数量
    /// </summary>
    public int QueromitDice_buyNum;

    /// <summary>
    /// 扫荡-恢复时间
    /// </summary>
    public float QueromitDice_Recover_time;

    /// <summary>
    /// 扫荡-单位恢复时间
    /// </summary>
    public int QueromitDice_Recover_Unit_Time;

    /// <summary>
    /// 扫荡-恢复值
    /// </summary>
    public int QueromitDice_Recover_Unit_Value;

    /// <summary>
    /// 是否兼容本地字段(兼容返回true)
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        if (_filedName == "ai_type")
        {
            return true;
        }

        return false;
    }
}
