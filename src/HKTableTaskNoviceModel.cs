using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

[Serializable]
public class HKTableTaskNoviceModel : HKScriptableObject<Table_TaskNovice>
{
    /// <summary>
    /// Column names to sync for the novice task table. They match the field names on
    /// Table_TaskNovice.
    /// </summary>
    public static string[] syncFields = new string[] { "id", "constraint", "task_force", "task_type", "task_name_i18n", "task_desc_i18n","trigger_type","trigger_level","trigger_task_id","guide_id","add_gold","add_diamond"};

    /// <summary>
    /// The datas. 客户端解析服务器数据结构使用
    /// </summary>
    public List<Table_TaskNovice> Datas = new List<Table_TaskNovice>();

    /// <summary>
    /// Gets the assist name by server.
    /// </summary>
    /// <returns>The assist name by server.</returns>
    public override string GetAssistNameByServer()
    {
        // This table has no assist key column.
        return null;
    }

    protected override List<Table_TaskNovice> GetDatas()
    {
        return Datas;
    }

}
