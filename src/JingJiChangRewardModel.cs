/*
 * Table asset and row type for arena rank rewards that HKJingJiChangDataManager loads; each row
 * has an id, an inclusive min_rank..max_rank range and a diamond amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTableJingJiChangRewardModel : HKScriptableObject<JingJiChangRewardModel>
{
    public List<JingJiChangRewardModel> Datas = new List<JingJiChangRewardModel>();

    protected override List<JingJiChangRewardModel> GetDatas()
    {
        return Datas;
    }

    /// <summary>
    /// The server primary key column is id, which matches PRIMARY_KEY on the rows; null means no
    /// assist key.
    /// </summary>
    public override string GetPrimaryNameByServer()
    {
        return "id";
    }

    public override string GetAssistNameByServer()
    {
        return null;
    }
}

[System.Serializable]
public class JingJiChangRewardModel : HKDataModelInterface
{
    public int id;

    public int min_rank;

    public int max_rank;

    public int diamond;

    public int ASSIST_KEY { get; set; }

    /// <summary>
    /// LUID is id as a string; assignments are ignored.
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

    /// <summary>
    /// PRIMARY_KEY reads and writes id directly.
    /// </summary>
    public int PRIMARY_KEY
    {
        get { return id; }
        set { this.id = value; }
    }

    /// <summary>
    /// Returns false for every field name and value.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, System.Object _fieldValue)
    {
        return false;
    }
}
