/*
 * Loads the suit table into a dictionary keyed by suit id, trying the config loader first and
 * Resources as a fallback, and answers lookups by id for HKItemDataL.SuitId. Datas is cleared
 * before it is filled, so a reload replaces earlier rows. Null rows are skipped and the first row
 * for a repeated id wins. The callback fires even when no config was found, which leaves Datas
 * empty.
 */
using System.Collections.Generic;

public class HKItemSuitDataBaseManager : HKSingletonMonoBehaviour<HKItemSuitDataBaseManager>
{
    //////////////////////////////////////////////////////////////////////////
    public Dictionary<int, suit_table> Datas = new Dictionary<int, suit_table>();
    public void LoadAddData(System.Action _loadEvent)
    {
        if (string.IsNullOrEmpty("DataBaseTables/item_suit"))
        {
            HKDebug.Log("item suit not found", "g", "HKDEBUG");
            return;
        }
        HKItem_suit suitConfig =(HKItem_suit)HKResLoad.GetInstance().LoadConfig("item_suit");
        if (suitConfig == null)
        {
            suitConfig = UnityEngine.Resources.Load<HKItem_suit>("DataBaseTables/item_suit");
        }
        Datas.Clear();
        if (null != suitConfig && suitConfig.Datas.Count > 0)
        {
            for (int i = 0; i < suitConfig.Datas.Count; ++i)
            {
                suit_table item = suitConfig.Datas[i];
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
    public suit_table GetSuitTable(int _id)
    {
        suit_table suit = null;
        // Unknown ids return null, which also leaves an item's four suit property models null.
        if (Datas.TryGetValue(_id, out suit))
        {
            return suit;
        }
        return null;
    }
}
