/*
 * Defines the chat-expression table asset and its rows. The table returns its Datas list to the
 * base through GetDatas and has no assist key column. Each row is keyed by id and uses the id text
 * as its LUID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//表情
public class HKTableChat_expression : HKScriptableObject<ChatExpressionModel>
{
    
    public List<ChatExpressionModel> Datas = new List<ChatExpressionModel>();

    
    public override string GetAssistNameByServer()
    {
        return null;
    }

    protected override List<ChatExpressionModel> GetDatas()
    {
        return Datas;
    }

}

[Serializable]
public class ChatExpressionModel : HKDataModelInterface
{
    public int id;

    public string expression;

    public string expression_name_i18n;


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

    public int ASSIST_KEY
    {
        get;set;
    }

    public string LUID
    {
        get { return this.id.ToString(); }
        set { }
    }

    /// <summary>
    /// Always returns false, so no field of this row gets special local handling.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
