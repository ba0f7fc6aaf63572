/*
 * Holds tip-message rows in a serializable asset. The base HKScriptableObject reaches the Datas
 * list through GetDatas, with "id" as the key column and no assist column. Each TipmsgModel row
 * exposes its id both as PRIMARY_KEY and as the LUID text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 提示框和飘窗提示model.
/// </summary>
public class HKTableTipMsgModel : HKScriptableObject<TipmsgModel>
{
    /// <summary>
    /// The datas. 客户端解析服务器数据结构使用
    /// </summary>
    public List<TipmsgModel> Datas = new List<TipmsgModel>();

    protected override List<TipmsgModel> GetDatas()
    {
        return Datas;
    }

    public override string GetPrimaryNameByServer()
    {
        return "id";//必须和DB中列名一致
    }

    /// <summary>
    /// Returning null means no assist column name is supplied.
    /// </summary>
    public override string GetAssistNameByServer()
    {
        return null;
    }
}

[Serializable]
public class TipmsgModel : HKDataModelInterface
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    public string value_i18n;


    #region HKDataModelInterface implementation

    public int ASSIST_KEY
    {

        get;
        set;
    }

    /// <summary>
    /// The setter ignores its value, so LUID always follows id: id 12 gives "12".
    /// </summary>
    public string LUID
    {
        get
        {
            return id.ToString();
        }
        set
        {
        }
    }

    public int PRIMARY_KEY
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    /// <summary>
    /// Returns false for every field name and value.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
