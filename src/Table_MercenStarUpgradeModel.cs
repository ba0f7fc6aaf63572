using System;

/// <summary>
/// 佣兵升星表的一行：品级与星级对应的升星消耗(道具与同名佣兵数量)，都为0表示已满星
/// </summary>
[Serializable]
public class Table_MercenStarUpgradeModel : HKDataModelInterface
{
    public int grade;//品级
    public int star;//星级
    public int item_id;//消耗道具
    public int item_num;//消耗道具数量
    public int mercen_model_num;//消耗同名佣兵数量

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return grade; }
        set { grade = value; }
    }

    public int ASSIST_KEY
    {
        get { return star; }
        set { star = value; }
    }

    /// <summary>
    /// LUID is the keys as a string. Setting it has no effect.
    /// </summary>
    public string LUID
    {
        get { return string.Format("{0},{1}", grade, star); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
