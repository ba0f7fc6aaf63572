/*
 * Keeps the buff odds table in memory under a text key built from group, buff id and buff level,
 * so GetLszcBuffOddsModelById can find a row by those three numbers. LoadAllData clears the
 * dictionary, loads the table from the config loader or else from Resources, fills the dictionary
 * and then calls the optional callback. Lookups return null before loading or for an unknown
 * combination.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 狼神装备抽奖 数据管理
/// </summary>
public class HKLSZCBuffOddsDataManager : HKSingletonMonoBehaviour<HKLSZCBuffOddsDataManager>
{
    #region 变量
    private readonly Dictionary<string, Table_LszcBuffOddsModel> lszcBuffOaddsModes = new Dictionary<string, Table_LszcBuffOddsModel>();
    #endregion

    #region 加载玩法数据
    /// <summary>
    /// 加载所有玩法数据
    /// </summary>
    /// <param name="_loadFinishEvent"></param>
    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/shilian_model")) return;
        lszcBuffOaddsModes.Clear();
        HKTableLszcBuffOddsModel tableData = (HKTableLszcBuffOddsModel)HKResLoad.GetInstance().LoadConfig("lszc_buff_odds");
        if (tableData == null)
        {
            tableData = Resources.Load<HKTableLszcBuffOddsModel>("DataBaseTables/lszc_buff_odds");
        }
        // When both sources fail, it logs and returns without calling _loadFinishEvent.
        if (tableData == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        string key;
        foreach (Table_LszcBuffOddsModel model in tableData.Datas)
        {
            // For id_group 2, buff_id 1007 and buff_level 1 the key is "2,1007,1"; two rows with
            // the same three values make Dictionary.Add throw.
            key = string.Format("{0},{1},{2}", model.id_group, model.buff_id, model.buff_level);
            lszcBuffOaddsModes.Add(key, model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 通过组ID、buffID、buff等级 获取 HKLSZCBuffOddsModel
    /// </summary>
    /// <param name="_id_group"></param>
    /// <param name="_buff_id"></param>
    /// <param name="_buff_level"></param>
    /// <returns></returns>
    public Table_LszcBuffOddsModel GetLszcBuffOddsModelById(int _id_group, int _buff_id, int _buff_level)
    {
        // The key is built in the same format as in LoadAllData, so the two must change together.
        string key = string.Format("{0},{1},{2}", _id_group, _buff_id, _buff_level);
        Table_LszcBuffOddsModel model;
        if (lszcBuffOaddsModes.TryGetValue(key, out model))
        {
            return model;
        }
        return null;
    }

    #endregion

}
