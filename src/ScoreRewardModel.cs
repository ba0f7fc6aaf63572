/*
 * Defines a rank-reward table asset keyed by id, with no assist column. Each row covers the ranks
 * rank_min to rank_max and grants gold, diamonds and a reward_goods string. rewardItemDic is
 * marked NonSerialized, so it is left out of the saved data and its initializer gives an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 迷失神殿排名奖励model
/// </summary>
public class HKTableDungeonScoresRewardModel : HKScriptableObject<DungeonScoresRewardModel>
{
    public List<DungeonScoresRewardModel> Datas = new List<DungeonScoresRewardModel>();

    protected override List<DungeonScoresRewardModel> GetDatas()
    {
        return Datas;
    }

    /// <summary>
    /// The server's id column maps to PRIMARY_KEY, and LUID is the same id as text.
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

[Serializable]
public class DungeonScoresRewardModel : HKDataModelInterface
{
    public int id;
    //排名下线
    public int rank_min;
    //排名上线
    public int rank_max;
    //排名奖励金币 
    public int reward_gold;
    //排名奖励钻石
    public int reward_diamond;
    //排名奖励的物品
    public string reward_goods;
    //物资参会order_rewards的物品数据
    [NonSerialized]
    public Dictionary<int, int> rewardItemDic = new Dictionary<int, int>();

    public int ASSIST_KEY
    {
        get; set;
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
    /// Always returns false, so no field, reward_goods included, is processed on load here.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
