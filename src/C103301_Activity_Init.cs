/*
 * Reads a list of activity tab records from the server and passes it to HKActivityDataManager. A
 * leading byte selects the use: 0 builds the data with Init, 1 updates tab tips, and any other
 * value reads the list but discards it. After either case the city activity tip is rechecked, and
 * the menu buttons are refreshed if the menu window is open.
 */
using System.Collections.Generic;
using HKNetCore;
using Object = UnityEngine.Object;

/// <summary>
/// 103301_Activity_Tags_Init.cs
/// </summary>
public class C103301_Activity_Init
{
    public static void parseData()
    {
        int _type = HKNetWorkMessageBack.ReadByte();
        List<HKActivityData> _datas = new List<HKActivityData>();

        {
            // The size is one byte, so one message carries at most 255 records.
            var _size = HKNetWorkMessageBack.ReadByte();

            for (var i = 0; i < _size; i++)
            {
                HKActivityData _data = new HKActivityData();

                // The six fields of a record must be read in this order to match the message
                // layout.
                _data.type = HKNetWorkMessageBack.ReadByte();
                _data.welfare_type = HKNetWorkMessageBack.ReadByte();
                _data.tab_name = HKNetWorkMessageBack.ReadString();
                _data.time_type = HKNetWorkMessageBack.ReadByte();
                _data.pic1 = HKNetWorkMessageBack.ReadString();
                _data.showTip = (HKNetWorkMessageBack.ReadByte() == 1);
                HKDebug.Log("Activity:" + _data.welfare_type);
                _datas.Add(_data);
            }
        }

        if (0 == _type)
        {
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Init(_datas);
        }
        else if (1 == _type)
        {
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().UpdateTabTip(_datas);
        }

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckActivityShowTip();
        HKMenuWindow _menuWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
        // The menu refresh here also requires IsOpen, not just an existing window.
        if(_menuWind!=null && _menuWind.IsOpen)
        {
            _menuWind.ShowFunctionButton();
        }
    }

}
