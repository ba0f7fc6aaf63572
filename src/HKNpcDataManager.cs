/*
 * Loads the NPC table, first via HKResLoad and then from Resources, and keys its rows by id.
 * Lookups and the main-city filter read only this dictionary, so LoadAllData must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPC表, 按NPC id
/// </summary>
public class HKNpcDataManager : HKSingletonMonoBehaviour<HKNpcDataManager>
{
    //主城场景id
    public const int MainCity = 1;
    //军需商NPC id
    public const int JunXuShang = 1001;

    private Dictionary<int, Table_NpcModel> npcs = new Dictionary<int, Table_NpcModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableNpcModel table = (HKTableNpcModel)HKResLoad.GetInstance().LoadConfig("npc");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableNpcModel>("DataBaseTables/npc");
        }
        npcs.Clear();
        if (table != null)
        {
            foreach (Table_NpcModel _model in table.Datas)
            {
                // Rows with a repeated id are skipped, so the first one wins.
                if (!npcs.ContainsKey(_model.id))
                {
                    npcs.Add(_model.id, _model);
                }
            }
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该NPC时返回null
    /// </summary>
    public Table_NpcModel GetNpcDataById(int _npcId)
    {
        Table_NpcModel model = null;
        npcs.TryGetValue(_npcId, out model);
        return model;
    }

    /// <summary>
    /// 主城场景中的NPC, 按NPC id
    /// </summary>
    public Dictionary<int, Table_NpcModel> GetAllMainCityNpcs()
    {
        // A new dictionary holds the NPCs whose scene_id equals MainCity (1). Adding or removing
        // entries in it does not change npcs.
        Dictionary<int, Table_NpcModel> result = new Dictionary<int, Table_NpcModel>();
        foreach (var pair in npcs)
        {
            if (pair.Value.scene_id == MainCity)
            {
                result.Add(pair.Key, pair.Value);
            }
        }
        return result;
    }
}
