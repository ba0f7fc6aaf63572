using System;

/// <summary>
/// 佣兵光环表的一行：按光环id与等级区分，升到下一级消耗光环碎片
/// </summary>
[Serializable]
public class HKMercenHalo : HKDataModelInterface
{
    public int id;
    public int level;
    public string halo_name_i18n;
    public string icon;
    public int halo_debris_id;      //光环碎片道具
    public int next_level_debris;   //升到下一级需要的碎片，0为已满级

    #region HKDataModelInterface implementation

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
    /// LUID is id and level as a string. Setting it has no effect.
    /// </summary>
    public string LUID
    {
        get { return string.Format("{0},{1}", id, level); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
