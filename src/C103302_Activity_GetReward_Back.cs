/*
 * Handles the server reply to claiming an activity reward. The int id is looked up in
 * SingleTabDataDict; an unknown id does nothing. A found record is marked complete. Records of
 * type other than 3 then recheck the city tip, and only while the activity window is active do
 * they refresh it and open a popup. That popup lists rewards taken from the record's local goods
 * table, whose key is an occupation value.
 */
using System.Collections.Generic;
using HKNetCore;
using Object = UnityEngine.Object;


/// <summary>
/// 103302_Activity_GetReward_Back.cs
/// </summary>
public class C103302_Activity_GetReward_Back
{
    public static void parseData()
    {
        HKDebug.Log("领取 活动 返回");
        int _id = HKNetWorkMessageBack.ReadInt();

        HKWelfareData _welfareData;
        if(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().SingleTabDataDict.TryGetValue(_id,out _welfareData))
        {
            // The flag is set before the type check, so it is also set on the type 3 record that
            // is removed next.
            _welfareData.isComplete = true;
            // For type 3 the data is removed and the menu refreshed, and the method returns
            // without showing the reward popup. The menu is refreshed only if its window exists.
            if(_welfareData.type==3)//限时活动领取完之后移除本地数据
            {
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().RemoveData(_welfareData.welfare_type);
                HKMenuWindow _menuWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow,false);
                if(_menuWind!=null)
                {
                    _menuWind.ShowFunctionButton();
                }
                return;
            }
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckActivityShowTip();
            HKActivityWindow _actWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow,false);
            // If the activity window is closed or inactive, no reward popup opens, although the
            // record is already complete.
            if(_actWind!=null&&_actWind.gameObject.activeInHierarchy)
            {
                _actWind.RefreshData(true);
                Dictionary<int, List<KeyValuePair<int,int>>> _local = _welfareData.local_add_goods;
                List<KeyValuePair<int,int>> _rewardList = new List<KeyValuePair<int,int>>();
                // The hero's occupation selects the second key; this line needs the hero to exist.
                int _occ = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
                List<KeyValuePair<int,int>> _record;
                // Entries under key -1 are added first, then those under the hero's occupation.
                // For example, -1 with [(1001,5)] and occupation 2 with [(2001,1)] give
                // [(1001,5),(2001,1)].
                int[] _keyList = { -1, _occ };
                foreach(int key in _keyList)
                {
                    if (_local.TryGetValue(key, out _record))
                    {
                        foreach (KeyValuePair<int,int> _pair in _record)
                        {
                            _rewardList.Add(new KeyValuePair<int,int>(_pair.Key, _pair.Value));
                        }
                    }
                }
                
                if (_rewardList.Count > 0)
                {
                    HKItemDataL _itemData = null;
                    HKItemDataBase _itemBase = null;
                    List<HKItemDataL> _itemDatas = new List<HKItemDataL>();
                    KeyValuePair<int,int> _pair;
                    for (int i = 0; i < _rewardList.Count; i++)
                    {
                        _pair = _rewardList[i];
                        _itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_pair.Key);
                        // Item ids missing from the item table are skipped, so the popup can hold
                        // fewer items than the reward list.
                        if (_itemBase == null)
                        {
                            continue;
                        }
                        _itemData = new HKItemDataL();
                        _itemData.itemModelId = _itemBase.id;
                        _itemData.itemModel = _itemBase;
                        // The count is narrowed to short to fit num, so values outside short's
                        // range do not keep their value.
                        _itemData.num = (short)_pair.Value;
                        _itemDatas.Add(_itemData);
                    }
                    // The popup opens whenever the reward list was non-empty, even if every item
                    // was skipped and the list passed to it is empty.
                    HKGetItemWindow _getItemWindow=HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow,false);
                    _getItemWindow.SetItems(_itemDatas);
                }
            }
        }
    }

}
