/*
 * Parses a byte-counted list of activity rows into a new dictionary keyed by id and installs it as
 * the activity manager's single-tab data. After the swap the manager checks online time and an
 * open activity window is refreshed. The download window, when open, receives just one row from
 * the new data.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;

/// <summary>
/// 103303_Activity_Single_Tab_Data_Back.cs
/// </summary>
public class C103303_Activity_Single_Tab_Data_Back
{
    /// <summary>
    /// Reply to ReqActivitySingleTabData: the rows of one tab, which replace the single-tab data the
    /// activity window shows; the download window shows its tab's row. Fields follow HKWelfareData's order; dueDate is the seconds left, counted
    /// from lastTime.
    /// </summary>
    public static void parseData()
    {
        // A fresh dictionary replaces the old one rather than clearing it, so code still holding
        // the previous dictionary keeps the old rows.
        Dictionary<int, HKWelfareData> _dict = new Dictionary<int, HKWelfareData>();
        var _size = HKNetWorkMessageBack.ReadByte();
        for (var i = 0; i < _size; i++)
        {
            HKWelfareData _data = new HKWelfareData();
            _data.id = HKNetWorkMessageBack.ReadInt();
            _data.type = HKNetWorkMessageBack.ReadByte();
            _data.welfare_type = HKNetWorkMessageBack.ReadByte();
            _data.tab_name = HKNetWorkMessageBack.ReadString();
            _data.activity_desc = HKNetWorkMessageBack.ReadString();
            _data.value = HKNetWorkMessageBack.ReadLong();
            _data.content_desc = HKNetWorkMessageBack.ReadString();
            _data.add_gold = HKNetWorkMessageBack.ReadInt();
            _data.add_diamond = HKNetWorkMessageBack.ReadInt();
            _data.add_sp = HKNetWorkMessageBack.ReadInt();
            _data.add_goods = HKNetWorkMessageBack.ReadString();
            _data.time = HKNetWorkMessageBack.ReadString();
            _data.time_type = HKNetWorkMessageBack.ReadByte();
            _data.show_time = HKNetWorkMessageBack.ReadString();
            _data.style = HKNetWorkMessageBack.ReadByte();
            _data.pic1 = HKNetWorkMessageBack.ReadString();
            _data.pic2 = HKNetWorkMessageBack.ReadString();
            _data.dueDate = HKNetWorkMessageBack.ReadLong();
            // Stamped with Unity's seconds since startup, not read from the stream; the read order
            // resumes with Progress.
            _data.lastTime = Time.time;
            _data.Progress = HKNetWorkMessageBack.ReadLong();
            _data.isComplete = (HKNetWorkMessageBack.ReadByte() == 1);
            _data.SetLocalData();
            // A repeated id overwrites the earlier row, so the dictionary may hold fewer rows than
            // _size.
            _dict[_data.id] = _data;
        }

        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().SingleTabDataDict = _dict;
        // Runs after the swap so the check sees the new rows.
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().CheckOnLineTime();
        HKActivityWindow _actWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow, false);
        if (_actWind != null && _actWind.gameObject.activeInHierarchy)
        {
            _actWind.RefreshData();
        }
        HKDownloadResourceWindow _downWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKDownloadResourceWindow>(HKUIDefine.WindowType.DownloadResourceWindow, false);
        // The download window only gets data when the reply has at least one row; it takes the
        // first value the dictionary enumerates.
        if (_downWind != null && _downWind.gameObject.activeInHierarchy && _dict.Count > 0)
        {
            _downWind.SetData(new List<HKWelfareData>(_dict.Values)[0]);
        }
    }
}
