/*
 * Receives the title state: the equipped and displayed title ids, then a counted list of owned
 * titles with their end times. Names are looked up only for logging. The raw ids and the (id, end
 * time) pairs go to TitleInfoBack, and after that call returns, event 1144 is broadcast with no
 * argument.
 */
using HKNetCore;
using System.Collections.Generic;

public class C103501_TitleInfoBack
{
    public static void parseData()
    {
        int _current = HKNetWorkMessageBack.ReadInt();//现在正装的称号
        int _display = HKNetWorkMessageBack.ReadInt();//现在副装的称号
        TitleModel _currentMo = HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(_current);
        // An id with no model only skips the log; the id is still passed on unchanged.
        if (_currentMo != null)
        {
            HKDebug.Log("当前称号：" + _currentMo.title_name);
        }
        TitleModel _displayMo = HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(_display);
        if (_displayMo != null)
        {
            HKDebug.Log("显示称号：" + _displayMo.title_name);
        }
        int _titleCount = HKNetWorkMessageBack.ReadInt();//称号数量
        List<KeyValuePair<int, int>> _titleStartEndTime = new List<KeyValuePair<int, int>>();
        HKDebug.Log("已开启称号数量：" + _titleCount);
        for (int i = 0; i < _titleCount; i++)
        {
            int _id = HKNetWorkMessageBack.ReadInt();//称号ID
            int _endtime = HKNetWorkMessageBack.ReadInt();//到期时间
            // The pairs keep the order in which they were read.
            _titleStartEndTime.Add(new KeyValuePair<int, int>(_id, _endtime));
            HKDebug.LogBlue("称号：" + _id + "到期时间：" + _endtime);
        }
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().TitleInfoBack(_current, _display, _titleStartEndTime);
        HKEventSystem.getInstance().broadcastEvent(1144, null);
    }

}
