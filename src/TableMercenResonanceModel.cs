/*
 * Holds one resonance row keyed by level alone: PRIMARY_KEY reads and writes level, ASSIST_KEY is
 * fixed at -1, and LUID is the level as text.
 */
using System;

/// <summary>
/// 佣兵共鸣表的一行: 每个共鸣等级的属性加成百分比和升到下一级的经验
/// </summary>
[Serializable]
public class TableMercenResonanceModel : HKDataModelInterface
{
    public int level;
    public float resonance_percent;//属性加成百分比
    public int next_level_exp;//升到下一级需要的经验

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return level; }
        set { level = value; }
    }

    public int ASSIST_KEY
    {
        get { return -1; }
        set {  }
    }

    public string LUID
    {
        get { return level.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // Always false, so no local field counts as compatible for this row.
        return false;
    }

    #endregion
}
