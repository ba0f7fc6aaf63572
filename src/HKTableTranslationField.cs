/*
 * Stores rows that pair translation_item with translation_item_i18n in a serializable asset. The
 * base HKScriptableObject gets them through GetDatas, keyed by the "id" column with no assist
 * column. Each row's id doubles as PRIMARY_KEY and as the LUID string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class HKTableTranslationField : HKScriptableObject<TranslationField>
{
    /// <summary>
    /// The datas. 客户端解析服务器数据结构使用
    /// </summary>
    public List<TranslationField> Datas = new List<TranslationField>();

    protected override List<TranslationField> GetDatas()
    {
        return Datas;
    }

    public override string GetPrimaryNameByServer()
    {
        return "id";//必须和DB中列名一致
    }

    public override string GetAssistNameByServer()
    {
        return null;
    }
}

[Serializable]
public class TranslationField : HKDataModelInterface
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    public string translation_item;
    public string translation_item_i18n;


    #region HKDataModelInterface implementation

    /// <summary>
    /// Auto-property with its own storage, independent of id.
    /// </summary>
    public int ASSIST_KEY
    {

        get;
        set;
    }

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

    /// <summary>
    /// Setting PRIMARY_KEY writes id, so LUID changes with it: PRIMARY_KEY = 7 makes LUID "7".
    /// </summary>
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
