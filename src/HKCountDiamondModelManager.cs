/*
 * Loads the count_diamond table into a dictionary keyed by row id and answers diamond-cost and
 * count queries from it. LoadAllData must run before any query, and it tries the config loader
 * first and falls back to Resources. In the cost columns, -1 marks a row with no value. The
 * counting methods walk the dictionary's values in enumeration order, and two of them stop at the
 * first row that breaks their condition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKCountDiamondModelManager : HKSingletonMonoBehaviour<HKCountDiamondModelManager>
{
    private readonly Dictionary<int, Table_CountDiamondModel> countDiamondModes = new Dictionary<int, Table_CountDiamondModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/count_diamond"))
        {
            return;
        }
        // Clearing first lets a reload run without hitting duplicate keys. A duplicate id inside
        // one table still makes Add throw.
        this.countDiamondModes.Clear();
        HKTableCountDiamondModel countDiamondModel = (HKTableCountDiamondModel)HKResLoad.GetInstance().LoadConfig("count_diamond");
        if (countDiamondModel == null)
        {
            countDiamondModel = Resources.Load<HKTableCountDiamondModel>("DataBaseTables/count_diamond");
        }
        if (countDiamondModel == null)
        {
            HKDebug.Log("无法加载技能对象", "g", HKDebug.HKProjectDebugDefine.HKDebug);
            return;
        }
        foreach (var item in countDiamondModel.Datas)
        {
            this.countDiamondModes.Add(item.id, item);
        }
        // The callback runs only when the table loaded. A failed load returns before reaching it.
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// Returns the cost column for the given purchase type in row _id. It returns -1 when the id is
    /// missing or the type has no column here, for example PVPVigor or None.
    /// </summary>
    public int GetDiamondById(HKBuySpConfirmUI.styleTypeDefine _typeId, int _id)
    {
        Table_CountDiamondModel modle;
        if(this.countDiamondModes.TryGetValue(_id,out modle))
        {
            switch (_typeId)
            {
                case HKBuySpConfirmUI.styleTypeDefine.Dice:
                    return modle.mishi;
                case HKBuySpConfirmUI.styleTypeDefine.ShiLian:
                    return modle.shilian;
                case HKBuySpConfirmUI.styleTypeDefine.Sp:
                    return modle.sp;
                case HKBuySpConfirmUI.styleTypeDefine.GuildBoss:
                    return modle.guild_boss;
                case HKBuySpConfirmUI.styleTypeDefine.PVPVigor:
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.Gold:
                    return modle.diamond_buy_gold;
                case HKBuySpConfirmUI.styleTypeDefine.Dungeon_match:
                    return modle.dungeon_match_diamond;
                case HKBuySpConfirmUI.styleTypeDefine.GuildBossRelive:
                    return modle.guild_boss_relive;
                case HKBuySpConfirmUI.styleTypeDefine.Rift:
                    return modle.space_cracks_relive_diamond;
                case HKBuySpConfirmUI.styleTypeDefine.MoRi:
                    return modle.doom;
                default:
                    break;
            }   
        }
        return -1;
    }
    /// <summary>
    /// Counts rows from the start until the first -1 in dungeon_match_diamond. Example: 0, 0, 10,
    /// 20, -1 gives 4.
    /// </summary>
    public int GetDungeonMaxMatch()
    {
        int maxMatch = 0;
        foreach (var item in this.countDiamondModes.Values)
        {
            if(item.dungeon_match_diamond==-1)
            {
                break;
            }
            maxMatch++;
        }
        return maxMatch;
    }
    /// <summary>
    /// Counts only the leading rows whose dungeon_match_diamond is 0. For 0, 0, 10, 20, -1 the
    /// count is 2.
    /// </summary>
    public int GetDungeonFreeMatchMax()
    {
        int freeMatchCount = 0;
        foreach (var item in this.countDiamondModes.Values)
        {
            if (item.dungeon_match_diamond == 0)
            {
                freeMatchCount++;
            }
            else
            {
                break;
            }
        }
        return freeMatchCount;
    }
    /// <summary>
    /// Counts every row whose column for the type is not -1, without stopping early. Types with no
    /// case here, such as Rift and MoRi, give 0.
    /// </summary>
    public int GetDataNumByType(HKBuySpConfirmUI.styleTypeDefine _typeId)
    {
        int dataNum = 0;
        foreach (var item in this.countDiamondModes.Values)
        {
            switch (_typeId)
            {
                case HKBuySpConfirmUI.styleTypeDefine.None:
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.Dice:
                    if (item.mishi == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.ShiLian:
                    if (item.shilian == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.Sp:
                    if (item.sp == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.GuildBoss:
                    if (item.guild_boss == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.PVPVigor:
                    if (item.vigor == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.Dungeon_match:
                    if (item.dungeon_match_diamond == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.Gold:
                    if (item.diamond_buy_gold == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                case HKBuySpConfirmUI.styleTypeDefine.GuildBossRelive:
                    if (item.guild_boss_relive == -1)
                    {
                        break;
                    }
                    dataNum++;
                    break;
                default:
                    break;
            }
        }
        return dataNum;
    }

    /// <summary>
    /// A missing id returns 0 here, while GetDiamondById returns -1.
    /// </summary>
    public int GetGuildBossRelive(int _id)
    {
        if (this.countDiamondModes.ContainsKey(_id))
        {
            return this.countDiamondModes[_id].guild_boss_relive;
        }
        else
        {
            return 0;
        }
    }
}
