using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 狼神装备抽奖 buff 几率表(lszc_buff_odds)
/// </summary>
[Serializable]
public class HKTableLszcBuffOddsModel : HKScriptableObject<Table_LszcBuffOddsModel>
{
    public List<Table_LszcBuffOddsModel> Datas = new List<Table_LszcBuffOddsModel>();

    protected override List<Table_LszcBuffOddsModel> GetDatas() { return Datas; }
}

/// <summary>
/// 一行 buff 几率：组、buff id 与等级，buff 结束时的特效名
/// </summary>
[Serializable]
public class Table_LszcBuffOddsModel : HKDataModelInterface
{
    public int id_group;//组ID
    public int buff_id;
    public int buff_level;
    public string buff_model_end;//结束特效，位于 FX/BUFF/ 下

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return id_group; }
        set { id_group = value; }
    }

    public int ASSIST_KEY
    {
        get { return buff_level; }
        set { buff_level = value; }
    }

    /// <summary>
    /// LUID is the keys as a string. Setting it has no effect.
    /// </summary>
    public string LUID
    {
        get { return string.Format("{0},{1},{2}", id_group, buff_id, buff_level); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
