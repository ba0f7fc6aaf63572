using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 标签表
/// </summary>
public class HKTableDungeonLabel : HKScriptableObject<DungeonLabelItem>
{
    /// <summary>
    /// Rows are keyed by label_id, not id.
    /// </summary>
    public List<DungeonLabelItem> Datas = new List<DungeonLabelItem>();

    /// <summary>
    /// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
    /// </summary>
    /// <returns>The primary name by server.</returns>
    public override string GetPrimaryNameByServer()
    {
        // Must match the server column name, or rows will not line up with PRIMARY_KEY.
        return "label_id";
    }

    /// <summary>
    /// 是否辅助主键
    /// </summary>
    /// <returns>The assist name by server.</returns>
    public override string GetAssistNameByServer()
    {
        return null;
    }   

    protected override List<DungeonLabelItem> GetDatas()
    {
        return Datas;
    }

}

/// <summary>
/// 标签条目
/// </summary>
[Serializable]
public class DungeonLabelItem : HKDataModelInterface
{
    /// <summary>
    /// Resources路径
    /// </summary>
    public const string PATH = "DataBaseTables/dungeon_label";

    public int label_id;
    public int label_type;
    public string label_name_i18n;


    /// <summary>
    /// 标签ID
    /// </summary>
    public int PRIMARY_KEY
    {
        get
        {
            // PRIMARY_KEY and LUID both follow label_id.
            return label_id;
        }
        set
        {
            label_id = value;
        }

    }

    public int ASSIST_KEY
    {
        // Plain auto property; the table has no assist column.
        get;
        set;
    }

    /// <summary>
    /// 生成本地标签字典UID
    /// </summary>
    public string LUID
    {
        get { return this.label_id.ToString(); }
        set { }
    }

    /// <summary>
    /// 本地结算方法
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

}
