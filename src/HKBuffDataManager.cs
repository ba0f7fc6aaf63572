/*
 * Loads the buff table and serves lookups from it. LoadAllBuffData fills two dictionaries keyed by
 * buff id: one holds every level row of a buff, the other holds its effect and audio stage data.
 * It then calls the given callback. GetBuffDataById, the two stage-data getters and
 * GetMaxLevelById only read those dictionaries, so they return null or 0 until loading has run.
 * The static factories turn a looked-up HKBuffData into the runtime object for its id: CreateBuff
 * builds client buffs and CreateServerBackBuff builds the ServerBackBaseBuff family, which reads
 * its stage data back through this singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HK BUff管理器
/// </summary>
public class HKBuffDataManager : HKSingletonMonoBehaviour<HKBuffDataManager>
{
    public delegate void LoadBuffDataFinishHandle();

    #region 变量
    /// <summary>
    /// Each buff id maps to its rows in table order, one per level; GetBuffDataById scans this list
    /// for a matching buff_level.
    /// </summary>
    private readonly Dictionary<int, List<HKBuffData>> buffDatas = new Dictionary<int, List<HKBuffData>>();

    /// <summary>
    /// One stage-data record per buff id; when the table repeats an id, the first record is kept
    /// and later ones are ignored.
    /// </summary>
    private readonly Dictionary<int, Local_BuffData> localBuffDatas = new Dictionary<int, Local_BuffData>();
    #endregion


    #region 加载buff数据
    /// <summary>
    /// 加载所有buff数据
    /// </summary>
    /// <param name="_loadBuffDataFinish"></param>
    public void LoadAllBuffData(Action _loadBuffDataFinish)
    {
        if (string.IsNullOrEmpty("DataBaseTables/buff")) return;
        // The config loader is tried first, and the Resources asset at DataBaseTables/buff is used
        // only when it returns null.
        HKTableBuffModel tableBuffModes = (HKTableBuffModel)HKResLoad.GetInstance().LoadConfig("buff");
        if (tableBuffModes == null)
        {
            tableBuffModes = Resources.Load<HKTableBuffModel>("DataBaseTables/buff");
        }
        if (tableBuffModes.Datas.Count > 0)
        {
            foreach (HKBuffData item in tableBuffModes.Datas)
            {
                List<HKBuffData> tempList;
                // Rows sharing an id are grouped into one list, created the first time the id
                // appears.
                if (!buffDatas.TryGetValue(item.id, out tempList))
                {
                    tempList = new List<HKBuffData>();
                    buffDatas.Add(item.id, tempList);
                }
                // nameColor must hold at least three comma-separated channel values from 0 to 255,
                // or the rgb indexing throws; each value is divided by 255 for Unity's 0–1 range,
                // so "255,128,0" gives (1, 0.502, 0, 1).
                if (item.nameColor != null && item.nameColor.Length != 0)
                {
                    string[] rgb = item.nameColor.Split(',');
                    float r = float.Parse(rgb[0]);
                    float g = float.Parse(rgb[1]);
                    float b = float.Parse(rgb[2]);
                    item.ColorByName = new Color(r / 255, g / 255, b / 255, 1); //字体颜色
                }
                tempList.Add(item);
            }

            // Stage data is only read when Datas has rows, and null entries are skipped.
            foreach (Local_BuffData localbuffdata in tableBuffModes.LocalDatas)
            {
                if (localbuffdata == null) continue;
                Local_BuffData tempLocalBufflData;
                if (!localBuffDatas.TryGetValue(localbuffdata.buffId, out tempLocalBufflData))
                {
                    localBuffDatas.Add(localbuffdata.buffId, localbuffdata);
                }
            }
        }

        // The callback runs even when the table had no rows.
        if (_loadBuffDataFinish != null) _loadBuffDataFinish();
    }
    #endregion

    #region 通过ID 取得buff数据
    /// <summary>
    /// Returns the first row for _buffId whose buff_level equals _level (1 by default); an unknown
    /// id or level logs both numbers and returns null.
    /// </summary>
    public HKBuffData GetBuffDataById(int _buffId, int _level = 1)
    {
        if (buffDatas != null && buffDatas.Count > 0)
        {
            List<HKBuffData> lstBuffData = null;
            if (buffDatas.TryGetValue(_buffId, out lstBuffData))
            {
                foreach (HKBuffData item in lstBuffData)
                {
                    if (item.buff_level == _level)
                    {
                        return item;
                    }
                }
            }
        }
        HKDebug.Log(_buffId + " " + _level,"g","HKDEBUG");
        return null;
    }

    /// <summary>
    /// Returns null when nothing is loaded or the id has no stage data; ServerBackBaseBuff checks
    /// for null and an empty list before iterating.
    /// </summary>
    public List<BuffEffectStage> GetBuffLocalEffectDataById(int _buffId)
    {
        if (localBuffDatas != null && localBuffDatas.Count > 0)
        {
            Local_BuffData localData = null;
            if (localBuffDatas.TryGetValue(_buffId, out localData))
            {
                return localData.buffEffects;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup as the effect getter, but returns the audio stages of the record.
    /// </summary>
    public List<BuffAudioStage> GetBuffLocalAudioDataById(int _buffId)
    {
        if (localBuffDatas != null && localBuffDatas.Count > 0)
        {
            Local_BuffData localData;
            if (localBuffDatas.TryGetValue(_buffId, out localData))
            {
                return localData.buffSounds;
            }
        }
        return null;
    }
    #endregion

    #region 创建buff
    /// <summary>
    /// Maps a buff id to its client-side class; null data or any id not listed yields null, so
    /// callers must handle a buff with no implementation.
    /// </summary>
    public static HKBuffL CreateBuff(HKBuffData _buffData)
    {
        if (_buffData != null)
        {
            switch (_buffData.id)
            {
                case 1001:  //眩晕
                    return new Buff_1001(_buffData);
                case 1002:  //毒
                    return new Buff_1002(_buffData);
                case 1003:  //激光灼烧
                    return new Buff_1003(_buffData);
                case 1004:  //攻速提升
                    return new Buff_1004(_buffData);
                case 1005:  //移速提升
                    return new Buff_1005(_buffData);
                case 1006:  //护盾
                    return new Buff_1006(_buffData);
                case 1007:  //冰冻
                    return new Buff_1007(_buffData);
                case 1008:  //恐惧
                    return new Buff_1008(_buffData);
                case 1009:  //霸体抗性
                    return new Buff_1009(_buffData);
                case 1010:  //虚弱
                    return new Buff_1010(_buffData);
                case 1011:  //封禁-普通攻击类型
                    return new Buff_1011(_buffData);
                case 1012:  //封禁-法术攻击类型
                    return new Buff_1012(_buffData);
                case 1999:  //物品提升测试BUFF
                    return new Buff_1999(_buffData);
                case 2501:   //敌方阵亡,玩家回复血量
                    return new Buff_2501(_buffData);
                case 1501:   //废墟大乱斗 法术引起
                    return new Buff_1501(_buffData);
                case 1502:   //废墟大乱斗 法术增强
                    return new Buff_1502(_buffData);
                case 1503:   //废墟大乱斗 转职增强
                    return new Buff_1503(_buffData);
                case 1014:
                    return new Buff_1014(_buffData);
                case 1013:
                    return new Buff_1013(_buffData);

                default:
                    return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Only ids 1007 and 1011 have dedicated classes; every other id gets a plain
    /// ServerBackBaseBuff, which still plays the stage effects and sounds. Null data returns null.
    /// </summary>
    public static ServerBackBaseBuff CreateServerBackBuff(HKBuffData _buffData)
    {
        if (_buffData != null)
        {
            switch (_buffData.id)
            {
                case 1007:  //冰冻
                    return new ServerBuff_1007(_buffData);
                case 1011:  //封禁-普通攻击类型
                    return new ServerBuff_1011(_buffData);

                default:
                    return new ServerBackBaseBuff(_buffData);
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Counts the level rows of an id and subtracts one, so an id with three rows returns 2. An
    /// unknown id returns 0, the same as an id with a single row.
    /// </summary>
    public int GetMaxLevelById(int _id)
    {
        List<HKBuffData> lstBuffData;
        if (buffDatas.TryGetValue(_id, out lstBuffData))
        {
            return lstBuffData.Count - 1;
        }
        return 0;
    }
}
