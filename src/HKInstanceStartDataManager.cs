/*
 * Loads the instance_stars table into a dictionary keyed by instance id and serves star time
 * limits from it. LoadData clears the dictionary and loads the table through HKResLoad.LoadConfig,
 * with a Resources fallback. It then runs the optional callback. GetStarDes formats the time for a
 * given star as a minutes:seconds string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceStartDataManager : HKSingletonMonoBehaviour<HKInstanceStartDataManager>
{

    private Dictionary<int, TableInstance_Starts> instancesStartsDic = new Dictionary<int, TableInstance_Starts>();

    public void LoadData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/instance_stars"))
        {
            return;
        }

        instancesStartsDic.Clear();   
       
        HKTableInstance_stars table = (HKTableInstance_stars)HKResLoad.GetInstance().LoadConfig("instance_stars");
        if (null == table)
        {
            table = Resources.Load<HKTableInstance_stars>("DataBaseTables/instance_stars");
        }

        if (table.Datas.Count > 0)
        {
            foreach (var data in table.Datas)
            {
                // Only the first row per id is kept; later duplicates are skipped.
                if (!instancesStartsDic.ContainsKey(data.id))
                {
                    instancesStartsDic.Add(data.id, data);
                }          
            }
        }

        if (_loadFinishEvent!=null)
        {
            _loadFinishEvent();
        }

    }
    public TableInstance_Starts GetInstanceStar(int _id)
    {
        TableInstance_Starts tempIns = null;
        if (instancesStartsDic.TryGetValue(_id, out tempIns))
        {
            return tempIns;
        }
        return null;
    }

    public string GetStarDes(int _instanceId, int _starNum)
    {
        string _strTime = string.Empty;
        TableInstance_Starts dataTemp = null;
        // An unknown instance id returns an empty string.
        if (instancesStartsDic.TryGetValue(_instanceId, out dataTemp))
        {
            int _time = 0;
            switch (_starNum)
            {
                case 1:
                    _time = dataTemp.time_1;
                    break;
                case 2:
                    _time = dataTemp.time_2;
                    break;
                case 3:
                    _time = dataTemp.time_3;
                    break;
                // Star numbers other than 1 to 3 leave _time at 0, which shows as 00:00.
                default:
                    break;
            }
            string _minStr;
            // Both parts are padded to two digits. For example, 125 seconds is 2 minutes 5 seconds
            // and shows as 02:05, and 600 seconds shows as 10:00. Minutes are not capped, so 6000
            // seconds shows as 100:00.
            int _intMin = _time / 60;
            if ( _intMin>= 10)
                _minStr = _intMin.ToString();
            else
                _minStr = "0" + _time / 60;
            string _secondStr = (_time % 60) >= 10 ? (_time % 60).ToString() : "0" + _time % 60;
            _strTime = _minStr + ":" + _secondStr;
        }
        return _strTime;
    }

}
