/*
 * Defines a serializable row of sprite info keyed by id, and the table asset that holds these
 * rows. The id is exposed as PRIMARY_KEY and, as a string, as LUID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SpriteInfoModel :HKDataModelInterface
{
    public int id;
    
    public string sprite_name;

    public string sprite_name_i18n;

    public int element_id;

    public string element_name;

    public string element_name_i18n;

    public int remote_ability;

    public int dodged_ability;

    public int hurt_ability;

    public int restored_ability;

    public string sprite_info;

    public string sprite_info_i18n;
    /// <summary>
    /// 辅助键key
    /// </summary>
    public int ASSIST_KEY { get; set; }

    /// <summary>
    /// 唯一ID名称
    /// </summary>
    public string LUID { get { return id.ToString(); } set { } }

    /// <summary>
    /// 主键key
    /// </summary>
    public int PRIMARY_KEY { get { return id; } set { id = value; } }

    /// <summary>
    /// 接收服务器信息List<List<Dictionary<string, object>>>兼容赋值
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // Always returns false, so no server field is treated as a compatible local field.
        return false;
    }
}

public class HKTableSpriteInfoModel : HKScriptableObject<SpriteInfoModel>
{
    public List<SpriteInfoModel> Datas = new List<SpriteInfoModel>();

    protected override List<SpriteInfoModel> GetDatas()
    {
        return Datas;
    }

    public override string GetPrimaryNameByServer()
    {
        // Tells the base table that rows from the server are keyed by their id field.
        return "id";
    }

    public override string GetAssistNameByServer()
    {
        // Null, so this table has no assist key.
        return null;
    }
}
