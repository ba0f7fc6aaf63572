/*
 * Holds ladder state shared through a singleton: page and rank, both sides' sprite data, ranking
 * and battle-log lists, the player's employee layout, and the rival layout split into up to three
 * fight groups. The helper methods read employeeLayoutList to answer questions about deployed
 * mercenaries. InstallRivalGroup rebuilds the rival groups from a fresh list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKLadderDataManager : HKSingletonMonoBehaviour<HKLadderDataManager>
{
    public const int PVPVigor = 10; // pvp消耗体力

    public int page; //当前页面
    public int myRank; //当前排名

    public HKSpriteData myData; //自己的数据结构
    public HKSpriteData rivalData; //敌人数据结构
    public List<HKEmployeeVo> RivalGroupA;
    public List<HKEmployeeVo> RivalGroupB;
    public List<HKEmployeeVo> RivalGroupC;

    /// <summary>
    /// 当前所有排行列表
    /// </summary>
    public List<HKLadderVo> ladderRankingList = new List<HKLadderVo>();
    /// <summary>
    ///     当前英雄排表
    /// </summary>
    public List<HKEmployeeVo> employeeLayoutList = new List<HKEmployeeVo>();
    /// <summary>
    ///     是否自动跟随英雄
    /// </summary>
    public bool AutoFollow = true; 
    /// <summary>
    ///     准备保存列表
    /// </summary>
    public List<HKEmployeeVo> waitingLayoutSaveList = new List<HKEmployeeVo>();
    /// <summary>
    ///     准备排行列表
    /// </summary>
    public List<HKEmployeeVo> rivalEmployeeLayoutList = new List<HKEmployeeVo>();

    public List<HKLadderBattleLogVo> top3Data = new List<HKLadderBattleLogVo>();//前3名

    public List<HKLadderBattleLogVo> myLog = new List<HKLadderBattleLogVo>();//自己的战斗记录

    public int CurrFightGroup = 2; //当前战斗组的组别 从0开始 没有服务器给的

    /// <summary>
    /// Adds up the level of every Mercen entry in the layout, skipping entries without mercenData.
    /// Two mercenaries of level 10 and 15 give 25.
    /// </summary>
    public int GetMercenTotalLevel()
    {
        int value = 0;
        for (int i = 0; i < employeeLayoutList.Count; i++)
        {
            HKEmployeeVo vo = employeeLayoutList[i];
            if (vo.type == EmployeeType.Mercen && vo.mercenData != null)
                value += vo.mercenData.level;
        }
        return value;
    }

    /// <summary>
    /// 佣兵是否出战
    /// </summary>
    public bool IsFight_Mercen(int _id)
    {
        // Unlike GetMercenTotalLevel, this method and GetMercenIds read mercenData without a null
        // check, so every Mercen entry must have it set.
        for (int i = 0; i < employeeLayoutList.Count; i++)
        {
            HKEmployeeVo vo = employeeLayoutList[i];
            if (vo.type == EmployeeType.Mercen && vo.mercenData.id == _id)
                return true;
        }
        return false;
    }

    public List<int> GetMercenIds()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < employeeLayoutList.Count; i++)
        {
            HKEmployeeVo vo = employeeLayoutList[i];
            if (vo.type == EmployeeType.Mercen)
                ids.Add(vo.mercenData.id);
        }
        return ids;
    }

    /// <summary>
    /// Resets CurrFightGroup to 2, sorts the rivals by attack_order from highest down, and deals
    /// them out in pairs. Positions 0-1 go to group A, 2-3 to B and 4-5 to C; rivals from the
    /// seventh on stay only in rivalEmployeeLayoutList.
    /// </summary>
    public void InstallRivalGroup(List<HKEmployeeVo> tempList)
    {
        CurrFightGroup = 2;
        // OrderByDescending is stable, so rivals with equal attack_order keep their input order.
        // The result is a new list, and tempList is left unchanged.
        rivalEmployeeLayoutList = tempList.OrderByDescending(l => l.attack_order).ToList();
        // Each group is created once and then cleared, so callers holding a group list see it
        // refilled rather than replaced.
        if (RivalGroupA == null)
            RivalGroupA = new List<HKEmployeeVo>();
        if (RivalGroupB == null)
            RivalGroupB = new List<HKEmployeeVo>();
        if (RivalGroupC == null)
            RivalGroupC = new List<HKEmployeeVo>();
        RivalGroupA.Clear();
        RivalGroupB.Clear();
        RivalGroupC.Clear();
        for (int i = 0; i < rivalEmployeeLayoutList.Count; i++)
        {
            if (i < 2)
                RivalGroupA.Add(rivalEmployeeLayoutList[i]);
            else if (i < 4)
                RivalGroupB.Add(rivalEmployeeLayoutList[i]);
            else if (i < 6)
                RivalGroupC.Add(rivalEmployeeLayoutList[i]);
        }
    }
}
