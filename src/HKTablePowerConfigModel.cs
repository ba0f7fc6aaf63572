/*
 * Defines the power configuration table, whose Table_PowerConfigModel rows are keyed only by
 * property_id and carry a name and an exchange_value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class HKTablePowerConfigModel : HKScriptableObject<Table_PowerConfigModel>
{
    public List<Table_PowerConfigModel> Datas = new List<Table_PowerConfigModel>();
    /// <summary>
    /// Lists all three fields of Table_PowerConfigModel.
    /// </summary>
    public static string[] powerConfigModeSyncFields = new string[] { "property_id", "property_name", "exchange_value" };
    /// <summary>
    /// Returns null because rows have no second key column; ASSIST_KEY in the row is a free auto
    /// property.
    /// </summary>
    public override string GetAssistNameByServer()
    {
        return null;
    }
    protected override List<Table_PowerConfigModel> GetDatas()
    {
        return Datas;
    }
    public HKTablePowerConfigModel()
    {
    }

}
[Serializable]
public class Table_PowerConfigModel : HKDataModelInterface
{
    public int property_id;
    public string property_name;
    public float exchange_value;
    public int PRIMARY_KEY
    {
        get
        {
            return property_id;
        }
        set
        {
            property_id = value;
        }
    }
    public int ASSIST_KEY
    {
        get;
        set;
    }
    /// <summary>
    /// LUID is just property_id as text, and its setter discards the value.
    /// </summary>
    public string LUID
    {
        get
        {
            return property_id.ToString();
        }
        set
        {
        }
    }
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
