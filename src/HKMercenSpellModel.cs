using System;

/// <summary>
/// 佣兵技能表的一行：按技能等级区分的技能数据
/// </summary>
[Serializable]
public class HKMercenSpellModel : HKSpellDataBase
{
    /// <summary>
    /// 技能等级
    /// </summary>
    public int skill_level;
    /// <summary>
    /// 升到下一级需要的技能点
    /// </summary>
    public int next_level_skill_point;

    /// <summary>
    /// 同一技能id的各等级以技能等级区分
    /// </summary>
    public override int ASSIST_KEY
    {
        get { return skill_level; }
        set { skill_level = value; }
    }
}
