/*
 * Loads instance position records from the Position_Instances.json resource into
 * instancePositionDic, keyed by ID. LoadAllData fetches the text through HKResLoad and parses it
 * with LitJson. It turns each record's position strings into Vector3 values through GetVec3ByStr.
 * The dictionary doubles as a loaded flag: LoadAllData refuses to run while it holds entries, so
 * ReLoadAllData empties it first. The callback fires only after a complete load.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

public class HKInstancePositionManager : HKSingletonMonoBehaviour<HKInstancePositionManager>
{
    public Dictionary<int, HKInstancePosition> instancePositionDic = new Dictionary<int, HKInstancePosition>();

    public void ReLoadAllData()
    {
        // Clearing is required, because LoadAllData logs an error and returns without loading
        // while the dictionary is not empty.
        instancePositionDic.Clear();
        LoadAllData(null);
    }

    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("Position_Instances.json"))
        {
            return;
        }

        if (instancePositionDic!=null&&instancePositionDic.Count>0)
        {
            HKDebug.Error("无法重复读取副本数据");
            return;
        }

        TextAsset ta = HKResLoad.GetInstance().Load("Position_Instances.json", false, AssetBundleType.json) as TextAsset;
        // A missing asset, or one that is not a TextAsset, yields null here, and the method
        // returns without calling _onLoad.
        if (null == ta)
        {
            HKDebug.Error("Resources下读取文本数据失败");
            return;
        }


       string jsonData = ta.text;
        // Every occurrence of the text null, JSON nulls included, becomes an empty string, so the
        // (string) casts below receive "" instead of a null value.
        jsonData = jsonData.Replace("null", "\"\"");

        if (string.IsNullOrEmpty(jsonData))
        {
            HKDebug.Log("[HK:" + "<r>" + "]副本数据为空，无法进行解析", "g");
            return;
        }

        JsonData data = JsonMapper.ToObject(jsonData);

        JsonData temp = data["RECORDS"];
        // The loop starts at index 1, so the first element of RECORDS never becomes an entry.
        for (int i = 1; i < temp.Count; i++)
        {
            JsonData tempJ = temp[i];
            if (null != tempJ)
            {
                HKInstancePosition data2 = new HKInstancePosition();
                //副本位置
                data2.InstancePos = GetVec3ByStr((string)tempJ["InstancePos"]);
                // ID is cast straight from a JSON number, while Chapter_id and PointCount below
                // are parsed from strings.
                data2.ID = (int)tempJ["ID"];
                //副本界面显示NPC位置
                if (tempJ.ContainsKey("TaskPosition_1"))
                {
                    // TaskPosition_2 is read whenever TaskPosition_1 exists, without a key check
                    // of its own.
                    data2.TaskPosition_1 = GetVec3ByStr((string)tempJ["TaskPosition_1"]);
                    data2.TaskPosition_2 = GetVec3ByStr((string)tempJ["TaskPosition_2"]);
                }
                //副本所属章节ID
                data2.Chapter_id = int.Parse((string)tempJ["Chapter_id"]);
                //副本拥有的点数量
                data2.PointCount = int.Parse((string)tempJ["PointCount"]);
                // Point keys are 1-based, from Point_1 to Point_PointCount. Absent keys are
                // skipped, so the list can hold fewer than PointCount points.
                for (int n = 1; n <= data2.PointCount; n++)
                {
                    if (tempJ.ContainsKey("Point_" + n))
                    {
                        string positionstr = (string)tempJ["Point_" + n];
                        Vector3 pos = GetVec3ByStr(positionstr);
                        data2.PointVector3List.Add(pos);
                    }

                }
                // Add throws on a duplicate ID, which ends the load partway and keeps the records
                // already added.
                instancePositionDic.Add(data2.ID, data2);

            }
        }

        if (_onLoad!=null)
        {
            _onLoad();
        }
        
    }

    //读取json中的坐标点支持3维空间中的坐标加载（目前为2D平面游戏，用二维坐标就可以）
    private Vector3 GetVec3ByStr(string _vecStr)
    {
        // Only the first two '|' parts are used, as x and y, with z fixed at 0. For example,
        // "3.5|-2" gives (3.5, -2, 0). Fewer than two parts throws IndexOutOfRangeException.
        string[] strArr = _vecStr.Split(new char[] { '|' });
        string temp = string.Empty;
        for (int i = 0; i < strArr.Length; i++)
        {
            temp += strArr[i] + "_";
        }

        Vector3 vec = Vector3.zero;
        // The invariant culture makes '.' the decimal separator whatever the device locale is.
        vec = new Vector3(float.Parse(strArr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(strArr[1], System.Globalization.CultureInfo.InvariantCulture), 0);
        return vec;
    }
}
