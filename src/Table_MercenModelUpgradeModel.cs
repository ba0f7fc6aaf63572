/*
 * Upgrade row keyed only by level: PRIMARY_KEY maps to level, ASSIST_KEY stays -1, and LUID gives
 * the level as text, e.g. 12 becomes "12".
 */
using System;

/// <summary>
/// 佣兵升级表的一行: 该等级升到下一级需要的经验
/// </summary>
[Serializable]
public class Table_MercenModelUpgradeModel : HKDataModelInterface
{
    public int level;
    public int exp;

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return level; }
        set { level = value; }
    }

    public int ASSIST_KEY
    {
        get { return -1; }
        // Assignments are discarded, so this row never gets a secondary key.
        set {  }
    }

    public string LUID
    {
        get { return level.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
