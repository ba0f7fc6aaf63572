/*
 * Holds a trap resource path constant, difficulty multipliers and the record of one level run.
 * GuanQiaPlayData gathers identifiers, entry state, drops grouped by source, consumption counts
 * and reward totals. AllDrops merges the five drop sources into one list without repeats, and
 * CloneDrops snapshots the outer group lists into the _Clone fields. HKGuanQiaMonsterTranslate is
 * a component that only holds a config reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstString
{
    public const string TrapPath = "DalroDexTestPre/Traps/";
}

[Serializable]
public class Difficulty
{
    /// <summary>
    /// Defaults to 0, while the other multipliers in this class default to 1.
    /// </summary>
    public float CdRadio;
    public float BaseNumerical = 1; //基础的 血量，攻击
    public float DoubleHitRadio = 1;
    public float QiShouTime = 1;
    public float SkillEffectRadio = 1;
}

/// <summary>
/// 关卡奖励数据
/// </summary>
public class GuanQiaPlayData
{
    public short guanQiaId;
    public short dituId;
    public int OldHeroHp;    //刚进入该关卡英雄的Hp
    public short ReturnCensorShipid = -1;  //通关后检查点ID

    public bool IsCanPass = true;  // 是否可盘口
    public bool BianShenLimit = true;  // 是否能变身
    public GuanQiaState currentState;
    
    public float PassTime = 9999f;
    #region 掉落信息

    /// <summary>
    /// 拾取的掉落
    /// </summary>
    public List<Item> PickUpDraops = new List<Item>();

    /// <summary>
    /// 怪物掉落 的组 所有怪物掉落组 可能有几个怪物组
    /// </summary>
    public List<List<Item>> MonsterDrops = new List<List<Item>>();

    /// <summary>
    /// 精英掉落
    /// </summary>
    public List<List<Item>> EliteDrops = new List<List<Item>>();

    /// <summary>
    /// boss掉落
    /// </summary>
    public List<List<Item>> BossDrops = new List<List<Item>>();

    public List<List<Item>> BreakItem = new List<List<Item>>();

    public List<List<Item>> CoinBoxDrops = new List<List<Item>>();

    //怪物掉落 的组 所有怪物掉落组 可能有几个怪物组
    public List<List<Item>> MonsterDrops_Clone = new List<List<Item>>();

    /// <summary>
    /// 精英掉落
    /// </summary>
    public List<List<Item>> EliteDrops_Clone = new List<List<Item>>();

    /// <summary>
    /// boss掉落
    /// </summary>
    public List<List<Item>> BossDrops_Clone = new List<List<Item>>();

    public List<List<Item>> BreakItem_Clone = new List<List<Item>>();

    public List<List<Item>> CoinBoxDrops_Clone = new List<List<Item>>();

    /// <summary>
    /// 获得关卡所有掉落
    /// </summary>
    public List<Item> AllDrops
    {
        get
        {
            // Builds new lists on every read, so callers can add to or remove from the result
            // without changing the stored groups. Items appear in source order: monster, elite,
            // boss, break, then coin box, each in its group order.
            List<List<Item>> Drops = new List<List<Item>>();
            Drops.AddRange(MonsterDrops);
            Drops.AddRange(EliteDrops);
            Drops.AddRange(BossDrops);
            Drops.AddRange(BreakItem);
            Drops.AddRange(CoinBoxDrops);
            List<Item> Items = new List<Item>();
            foreach (List<Item> Drop in Drops)
            {
                foreach (Item item in Drop)
                {
                    // Contains relies on Item's equality, so only the first occurrence of an item
                    // is kept. For example, an item found in both a monster group and a boss group
                    // appears once, at its monster-group position. Each check scans the whole
                    // result, so cost grows quadratically with item count.
                    if (!Items.Contains(item))
                    {
                        Items.Add(item);
                    }
                }
            }
            return Items;
        }
    }
    public void CloneDrops()
    {
        // The List constructor copies only the outer list, so inner group lists are shared. Groups
        // added to MonsterDrops later are missing from the clone, but items added to an existing
        // group show up in both.
        MonsterDrops_Clone = new List<List<Item>>(MonsterDrops);
        EliteDrops_Clone = new List<List<Item>>(EliteDrops);
        BossDrops_Clone = new List<List<Item>>(BossDrops);
        BreakItem_Clone = new List<List<Item>>(BreakItem);
        CoinBoxDrops_Clone = new List<List<Item>>(CoinBoxDrops);
    }
    #endregion
    #region 血量， 秘宝 消耗
    public byte isPassCensorship;
    public byte UseMedicamentNum;
    public int HeroInjuredNum;
    public int HeroInjuredTimes;
    public byte HeroDeathNum;
    public short ComboCountNum;
    public byte Grade;
    #endregion

    #region 抽奖机会
    public byte EnterTimes;
    #endregion



    #region 金币，经验获取
    public int Coin;
    public int Exp;
    public int threeStarsTime;
    public bool newRecord;  //是否创造新纪录
    public bool isHaveBestRecord;  //是否有最佳纪录
    public string bestRecordRoleName;
    public string bestRecordGuildName;
    public int bestRecordTime=0;
    public int suitAddGold; //套装增加的金币
    public int suitAddExp;
    public int queRomitBuffAddExp;//暗夜飞影类型集魂石附加经验
    public int guildAddGold;
    public int guildAddExp;
    #endregion
}

public class HKGuanQiaMonsterTranslate : MonoBehaviour
{
    public HKGuanQiaConfig config;
}
