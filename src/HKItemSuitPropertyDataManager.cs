/*
 * Loads suit property rows into Datas keyed by id, using the config loader or else Resources.
 * HKItemDataL.SuitId fetches four of these rows per suit through GetItemSuitProperty. A load
 * clears earlier rows, skips null rows, keeps the first row for a repeated id, and calls the
 * callback even if no config was found.
 */
using System.Collections.Generic;

public class HKItemSuitPropertyDataManager : HKSingletonMonoBehaviour<HKItemSuitPropertyDataManager>
{
    public Dictionary<int, item_suit_property> Datas = new Dictionary<int, item_suit_property>();
    public void LoadAddData(System.Action _loadEvent)
    {
        if (string.IsNullOrEmpty("DataBaseTables/item_suit_property"))
        {
            HKDebug.Log("item suit property no found", "g", "HKDEBUG");
            return;
        }
        HKItem_suit_property suitConfig = (HKItem_suit_property)HKResLoad.GetInstance().LoadConfig("item_suit_property");
        if (suitConfig == null)
        {
            suitConfig = UnityEngine.Resources.Load<HKItem_suit_property>("DataBaseTables/item_suit_property");
        }
        Datas.Clear();
        if (null != suitConfig && suitConfig.Datas.Count > 0)
        {
            for (int i = 0; i < suitConfig.Datas.Count; ++i)
            {
                item_suit_property item = suitConfig.Datas[i];
                if (item == null)
                {
                    continue;
                }
                if (!Datas.ContainsKey(item.id))
                {
                    Datas.Add(item.id, item);
                }
            }
        }
        if (_loadEvent != null)
        {
            _loadEvent();
        }
    }
    //////////////////////////////////////////////////////////////////////////
    public item_suit_property GetItemSuitProperty(int _id)
    {
        item_suit_property item = null;
        // Unknown ids give null, so any of an item's four suit property models can be null even
        // while its suit row exists.
        if (Datas.TryGetValue(_id, out item))
        {
            return item;
        }
        return null;
    }
}
