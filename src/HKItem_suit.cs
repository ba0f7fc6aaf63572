/*
 * Holds the suit table as a list of suit_table rows, which HKScriptableObject reaches through
 * GetDatas. Each row names a suit and lists up to four bonus property ids, each paired with a
 * pro_act_num value.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKItem_suit : HKScriptableObject<suit_table>
{
    public List<suit_table> Datas = new List<suit_table>();

    public override string GetPrimaryNameByServer()
    {
        // The primary key name is left to the base class, while the assist key name is null.
        return base.GetPrimaryNameByServer();
    }
    public override string GetAssistNameByServer()
    {
        return null;
    }
    protected override List<suit_table> GetDatas()
    {
        return Datas;
    }
}

[System.Serializable]
public class suit_table : HKDataModelInterface
{
    public int id;
    public string suit_name;
    public string suit_name_i18n;

    public int add_pro_id_one;
    public int pro_act_num_one;
    public int add_pro_id_two;
    public int pro_act_num_two;
    public int add_pro_id_three;
    public int pro_act_num_three;
    public int add_pro_id_four;
    public int pro_act_num_four;

    /// <summary>
    /// ASSIST_KEY is fixed at -1 and LUID mirrors id as a string. Their setters discard values, so
    /// only writes to PRIMARY_KEY change the row.
    /// </summary>
    public int ASSIST_KEY { get { return -1; } set { } }
    public string LUID { get { return this.id.ToString(); } set { } }
    public int PRIMARY_KEY { get { return this.id; } set { this.id = value; } }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // The local field is always reported as not handled.
        return false;
    }
}
