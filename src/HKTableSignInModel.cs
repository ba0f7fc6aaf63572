/*
 * Sign-in reward table keyed by id. The container names id as the primary column and none as
 * assist. Each row carries reward_item as text, which GetrewardItemList turns into an
 * item-to-count map on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableSignInModel : HKScriptableObject<Table_SignInModel>
{
    
	public List<Table_SignInModel> Datas = new List<Table_SignInModel>();

	public static string[] syncFields = new string[]{
	"id","type","month","day","reward_gold","reward_exp","reward_diamod","reward_item","vip_level","resign_diamond"
	};

	public override string GetPrimaryNameByServer(){ return "id";}

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_SignInModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_SignInModel : HKDataModelInterface
{
    public int id;
	public int type;
	public int month;
	public int day;
	public int reward_gold;
	public int reward_exp;
	public int reward_diamod;
	public string reward_item;
	public int vip_level;
	public int resign_diamond;

    /// <summary>
    /// Backing field for RewardItemList; GetrewardItemList does not write to it, so a parsed result
    /// is only kept here if a caller assigns it.
    /// </summary>
    Dictionary<int, int> rewardItemList;

    public Dictionary<int, int> RewardItemList
    {
        get { return rewardItemList; }
        set { rewardItemList = value; }
    }

    /// <summary>
    /// Builds a new dictionary on every call; a null or empty reward_item gives an empty map.
    /// </summary>
    public Dictionary<int, int> GetrewardItemList()
    {
        Dictionary<int, int> itemDict = new Dictionary<int, int>();

        if (!string.IsNullOrEmpty(reward_item))
        {
            string[] allItem = reward_item.Split('#');
            foreach (string rewardItem in allItem)
            {
                string[] itemByType = rewardItem.Split('|');
                // Each entry must be "itemId|count": "1001|5#1002|3" yields {1001: 5, 1002: 3}. A
                // repeated item id makes Dictionary.Add throw, and an entry without '|' or with
                // non-numeric text throws too.
                itemDict.Add(int.Parse(itemByType[0]), int.Parse(itemByType[1]));
            }
        }
        return itemDict;
    }

    public int PRIMARY_KEY {
        get { return id; }
        set { id = value; }
    }
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
