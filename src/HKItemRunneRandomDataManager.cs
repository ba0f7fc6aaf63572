/*
 * Keeps the rune random table in memory as a dictionary keyed by row id and answers lookups by id.
 * LoadData has to run first: it asks the config loader for the table, falls back to Resources when
 * that yields null, and copies the non-null rows in. An unknown id then returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKItemRunneRandomDataManager : HKSingletonMonoBehaviour<HKItemRunneRandomDataManager> 
{

    Dictionary<int, ItemRuneRandom> Datas = new Dictionary<int, ItemRuneRandom>();
    public HKItemRunneRandomDataManager()
    {

    }

    /// <summary>
    /// Loads the rune random table, first from HKResLoad and otherwise from Resources; the callback
    /// is invoked once loading is done.
    /// </summary>
    public void LoadData(Action _action)
    {
        if (string.IsNullOrEmpty("DataBaseTables/item_rune_random"))
        {
            return;
        }

        ItemRuneRandomTable tables = (ItemRuneRandomTable) HKResLoad.GetInstance().LoadConfig("item_rune_random");
        if (null == tables)
        {
            tables = Resources.Load<ItemRuneRandomTable>("DataBaseTables/item_rune_random");
        }

        if (null != tables)
        {
            if (tables.Datas.Count > 0)
            {
                // The old entries are cleared only once a table with at least one row is in hand,
                // so a missing or empty table keeps whatever was loaded before.
                Datas.Clear();
                foreach (ItemRuneRandom item in tables.Datas)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    else
                    {
                        // When two rows share an id, the first one read is kept and later ones are
                        // dropped.
                        if (!Datas.ContainsKey(item.id))
                        {
                            Datas.Add(item.id, item);
                        }
                    }
                }
            }
        }

        // The callback runs whether or not a table was found.
        if (_action != null)
        {
            _action();
        }
    }

    public ItemRuneRandom GetItemRuneRandomDataById(int _id)
    {
        ItemRuneRandom model = null;

        if (Datas.TryGetValue(_id, out model))
        {
            return model;
        }
        return null;
    }
}
