/*
 * Keeps the state behind the activity window. Server tab rows are sorted into welfare, rebate
 * (FANLI) and download dictionaries. Per-item progress lives in SingleTabDataDict. A queue of
 * recommended windows is built from HKGameParam. Init rebuilds the tab dictionaries and refreshes
 * the window if it is showing, while UpdateTabTip and UpdatePorgress copy red-dot flags onto
 * entries already in allDataDict. CheckOnLineTime schedules a coroutine that rechecks tips when
 * the nearest timed item may finish, and ShowRecommendWin pops the queue as each recommended
 * window closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HKActivityDataManager : HKSingletonMonoBehaviour<HKActivityDataManager>
{
    /// <summary>
    /// Keyed by task_daily_id; read through GetCarnival3DModelVo, which returns null for unknown
    /// ids.
    /// </summary>
    public Dictionary<int, HKActivity3DModelVo> Carnival3DModelData = new Dictionary<int, HKActivity3DModelVo>();
    	
    /// <summary>
    /// 所有数据
    /// </summary>
    public Dictionary<int, HKActivityData> allDataDict = new Dictionary<int, HKActivityData>();
    /// <summary>
    /// 单次数据
    /// </summary>
    public Dictionary<int, HKWelfareData> SingleTabDataDict = new Dictionary<int, HKWelfareData>();
    /// <summary>
    /// 下载类型数据
    /// </summary>
    public Dictionary<int, HKActivityData> downloadResourceDict = new Dictionary<int, HKActivityData>();
    /// <summary>
    /// 福利二级页签
    /// </summary>
    public Dictionary<int, HKActivityData> welfareDict = new Dictionary<int, HKActivityData>();
    /// <summary>
    /// 返利二级页签
    /// </summary>
    public Dictionary<int, HKActivityData> fanliDict = new Dictionary<int, HKActivityData>();
    /// <summary>
    /// 嘉年华活动开放时间
    /// </summary>
    public int Carnival_ToDay;
    public long Carnival_Validity_Time;
    public long Carnival_validity_mark;
    public bool Carnival_isOpen;

    public bool innerAD_isOpen;

    public int limitTimeShopValidityTime;
    public float limitTimeShopTimeMark;
    public bool LimitTimeShopIsOpen;
    public bool FaceBookIsOpen;

    /// <summary>
    /// Filled lazily by ParseRecommendWin; the first element is the window to show next.
    /// </summary>
    public List<HKUIDefine.WindowType> recommendWinList = new List<HKUIDefine.WindowType>();
    /// <summary>
    /// Set by GetRecommendWinList after the first parse. ClearData resets it so the next call
    /// parses again, for example after level or VIP changes.
    /// </summary>
    public bool recommendWinInit;

    public Dictionary<int, HKWelfareData> welfareData = new Dictionary<int, HKWelfareData>();
    public GrowupFundVo growupFund;

    /// <summary>
    /// After the wait it rechecks city tips and then calls CheckOnLineTime, which schedules the
    /// next wait. This keeps one timer chain alive while timed items remain unfinished.
    /// </summary>
    IEnumerator DelayRefresh(float _delayTime) {
        yield return new WaitForSeconds(_delayTime);
        HKCityMainManager.GetInstance().CheckActivityShowTip();
        CheckOnLineTime();
    }



    public void CheckOnLineTime() {
        // Cancels any pending refresh so only one timer runs. It also stops any
        // DelayShowRecommendWin coroutine running on this component.
        StopAllCoroutines();
        float min = 0;
        var allData = SingleTabDataDict.Values.ToList();
        for (int i = 0; i < allData.Count; i++)
        {
            HKWelfareData data = allData[i];
            if (data.style == 3)
            {
                if (!data.isComplete && !data.canGetReward())
                {
                    // Estimated progress is the stored progress plus the seconds since it was set.
                    // For example, Progress 50 set at Time.time 100, checked at 130, gives 80;
                    // with value 120 the first such item sets a wait of 40 seconds.
                    double progress = data.Progress + Time.time - data.timeMark;
                    if (min == 0 || min > progress)
                    {
                        min = data.value - (float)progress;
                    }
                }
            }
        }
        // When no style-3 item is still pending, min stays 0 and no coroutine is started.
        if (min > 0)
        {
            StartCoroutine(DelayRefresh(min));
        }
    }

    public void Init(List<HKActivityData> tempList) {
        // welfareDict and fanliDict are recreated here but downloadResourceDict is not, so
        // download entries from earlier calls remain unless RemoveData drops them.
        allDataDict = new Dictionary<int, HKActivityData>();
        welfareDict = new Dictionary<int, HKActivityData>();
        fanliDict = new Dictionary<int, HKActivityData>();
        for (int i = 0; i < tempList.Count; i++)
        {
            HKActivityData tempData = tempList[i];
            if (tempData.type == (int)HKUIDefine.activityType.WELFARE)
            {
                // Remove followed by Add replaces any entry with the same welfare_type, so the
                // last row in tempList wins.
                if (welfareDict.ContainsKey(tempData.welfare_type))
                {
                    welfareDict.Remove(tempData.welfare_type);
                }
                welfareDict.Add(tempData.welfare_type, tempData);
            }
            else if (tempData.type == (int)HKUIDefine.activityType.FANLI)
            {
                if (fanliDict.ContainsKey(tempData.welfare_type))
                {
                    fanliDict.Remove(tempData.welfare_type);
                }
                fanliDict.Add(tempData.welfare_type, tempData);
            }
            else if (tempData.type == (int)HKUIDefine.activityType.DOWNLOADRESOURCE) {
                if (downloadResourceDict.ContainsKey(tempData.welfare_type))
                {
                    downloadResourceDict.Remove(tempData.welfare_type);
                }
                downloadResourceDict.Add(tempData.welfare_type, tempData);
            }
            // A later row with the same welfare_type replaces the earlier one, even across types.
            allDataDict[tempData.welfare_type] = tempData;
        }

        // The window is refreshed only if it exists and is active; otherwise it picks up the data
        // when it next opens.
        HKActivityWindow window = HKUIManager.GetInstance().GetWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow);

        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.Init();
        }
    }

    /// <summary>
    /// Resets the recommend-window queue and the open flags and stops coroutines; the tab
    /// dictionaries are kept.
    /// </summary>
    public void ClearData(){
        recommendWinInit = false;
        innerAD_isOpen = false;
        LimitTimeShopIsOpen = false;
        recommendWinList.Clear();
        StopAllCoroutines();
    }

    public HKActivity3DModelVo GetCarnival3DModelVo(int task_daily_id) {
        if (Carnival3DModelData.ContainsKey(task_daily_id)) { 
            return Carnival3DModelData[task_daily_id];
        }
        return null;
    }
    /// <summary>
    /// Called with the window that just closed. If that window is the head of the queue, the head
    /// is removed; if it is some other window, the queue is left as it is and the current head
    /// opens again. An empty queue clears safeLocl and stops the chain.
    /// </summary>
    public void ShowRecommendWin(HKUIDefine.WindowType closedWin) {
        var winList = GetRecommendWinList();
        if (winList.Count > 0 && closedWin == winList[0]) {
            winList.RemoveAt(0);
        }
        if (winList.Count == 0) {
            HKCityMainManager.safeLocl = false;
            return;
        }

        // WelfareWindow has no window of its own here: it opens ActivityWindow with winStyle 1,
        // while a queued ActivityWindow uses winStyle 2.
        if (winList[0] == HKUIDefine.WindowType.WelfareWindow) {
            HKActivityWindow.winStyle = 1;
            StartCoroutine(DelayShowRecommendWin(HKUIDefine.WindowType.ActivityWindow));
            return;
        }
        if (winList[0] == HKUIDefine.WindowType.ActivityWindow){
            HKActivityWindow.winStyle = 2;
        }
        StartCoroutine(DelayShowRecommendWin(winList[0]));
    }

    /// <summary>
    /// Holds safeLocl true for one frame before opening the window.
    /// </summary>
    IEnumerator DelayShowRecommendWin(HKUIDefine.WindowType win) {
        HKCityMainManager.safeLocl = true;
        yield return 0;
        HKCityMainManager.safeLocl = false;
        HKUIManager.GetInstance().OpenWindow(win);        
    }

    public List<HKUIDefine.WindowType> GetRecommendWinList() {
        if (!recommendWinInit) { 
            ParseRecommendWin();
            recommendWinInit = true;
        }
        return recommendWinList;
    }

    /// <summary>
    /// recommendWinString is split on '|' into entries of the form
    /// "winId#moduleId#minLv-maxLv#minVip-maxVip". For example, "5#12#10-50#0-3" queues window 5
    /// when module 12 is open, hero level is 10..50 and VIP is 0..3, bounds inclusive. Entries with
    /// the wrong number of fields are skipped.
    /// </summary>
    public void ParseRecommendWin() {
        recommendWinList.Clear();
        string recommendWinString = HKGameParam.open_recommend_win;
        if (string.IsNullOrEmpty(recommendWinString))
        {
            return;
        }
        string[] allInfo = recommendWinString.Split('|');
        if (allInfo.Length == 0)
        {
            return;
        }
        // Reads the hero's level and VIP, so the hero must already exist when the list is first
        // requested.
        int level = (int)HKSpriteManager.GetInstance().Hero.Data.level;
        int vip = (int)HKSpriteManager.GetInstance().Hero.Data.VipLevel;
        for (int i = 0; i < allInfo.Length; i++)
        {
            string itemInfo = allInfo[i];
            if (string.IsNullOrEmpty(itemInfo))
            {
                continue;
            }
            string[] detailInfo = allInfo[i].Split('#');
            if (detailInfo.Length != 4)
            {
                continue;
            }
            int winId = -1;
            int moduleId = -1;
            if (int.TryParse(detailInfo[0],out winId) && int.TryParse(detailInfo[1], out moduleId)){
                if (!HKModuleOpenDataManager.GetInstance().IsOpen((HKModuleDefine.moduleType)moduleId))
                {
                    continue;
                }
                string[] levelstr = detailInfo[2].Split('-');
                string[] vipstr = detailInfo[3].Split('-');
                if (levelstr.Length != 2 || vipstr.Length != 2) { 
                    continue;
                }

                // Unlike the ids, the bounds go through int.Parse, which throws a FormatException
                // on non-numeric text.
                if (int.Parse(levelstr[0]) <= level && int.Parse(levelstr[1]) >= level && int.Parse(vipstr[0]) <= vip && int.Parse(vipstr[1]) >= vip)
                {
                    recommendWinList.Add((HKUIDefine.WindowType)winId);
                }
            }
        }
    }
    /// <summary>
    /// Returns the live dictionary, not a copy, or null for an unknown type.
    /// </summary>
    public Dictionary<int,HKActivityData> getActivityListByType(int type) {
        if (type == (int)HKUIDefine.activityType.WELFARE)
        {
            return welfareDict;
        }
        if (type == (int)HKUIDefine.activityType.FANLI)
        {
            return fanliDict;
        }
        if (type == (int)HKUIDefine.activityType.DOWNLOADRESOURCE)
        {
            return downloadResourceDict;
        }
        return null;
    }
    /// <summary>
    /// 获取单次的数据
    /// </summary>
    public List<HKWelfareData> GetSingleData() {
        // Returns a new list, so callers can change it without touching SingleTabDataDict.
        return SingleTabDataDict.Values.ToList();
    }

    public List<HKWelfareData> GetActivityListBySubType(int subType) {
        List<HKWelfareData> temp = new List<HKWelfareData>();
        if (allDataDict == null) {
            HKDebug.Error("福利/活动 进度更新. / 尚未收到初始化");
            return null;
        }
        var singleDataList = SingleTabDataDict.Values.ToList();
        for (int i = 0; i < singleDataList.Count; i++) {
            if (singleDataList[i].welfare_type == subType)
            {
                temp.Add(singleDataList[i]);
            }
        }
        // LINQ OrderBy is stable, so the last sort is the primary key. Claimable items come first,
        // then unfinished before complete, then ascending id. For example, ids 3 (complete), 1
        // (claimable) and 2 (in progress) order as 1, 2, 3.
        temp = temp.OrderBy(l => l.id).OrderBy(l => l.isComplete).OrderByDescending(l => l.canGetReward()).ToList();
        return temp;
    }
    /// <summary>
    /// 判断成长基金购买状态
    /// </summary>
    public bool GetFundBuyState(int subType)
    {
        // Returns true only when no item of this sub-type is claimable or complete; an empty list
        // also gives true.
        List<HKWelfareData> fund = GetActivityListBySubType(subType);
        for (int i = 0; i < fund.Count; i++)
        {
            if (fund[i].canGetReward() || fund[i].isComplete)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Copies only showTip onto entries whose welfare_type is already known; unknown or null rows
    /// are ignored. RefreshData then redraws the window if it is open.
    /// </summary>
    public void UpdateTabTip(List<HKActivityData> tempList)
    {
        if (allDataDict == null)
        {
            HKDebug.Error("福利/活动 进度更新. / 尚未收到初始化");
            return;
        }

        for (int i = 0; i < tempList.Count; i++)
        {
            HKActivityData tempTip = tempList[i];

            if (tempTip != null && allDataDict.ContainsKey(tempTip.welfare_type))
            {
                HKActivityData data = allDataDict[tempTip.welfare_type];
                data.showTip = tempTip.showTip;
            }


        }
        RefreshData();
    }
    /// <summary>
    /// 改变进度信息
    /// </summary>
    public void UpdatePorgress(List<HKActivityData> tempList) {
        if (allDataDict == null)
        {
            HKDebug.Error("福利/活动 进度更新. / 尚未收到初始化");
            return;
        }

        // Same effect as UpdateTabTip: only showTip is copied onto matching entries before
        // RefreshData.
        for (int i = 0; i < tempList.Count; i++)
        {
            HKActivityData tempTip = tempList[i];

            if (tempTip != null && allDataDict.ContainsKey(tempTip.welfare_type))
            {
                HKActivityData data = allDataDict[tempTip.welfare_type];
                data.showTip = tempTip.showTip;
            }
        }
        RefreshData();
    }

    /// <summary>
    /// Init rebuilds the tabs before CheckTip reads them; both run only while the window is active.
    /// </summary>
    public void RefreshData() {
        HKActivityWindow window = HKUIManager.GetInstance().GetWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow);
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.Init();
            window.CheckTip();
        }
    }

    public bool IsOpen_Welfare()
    {
        if (welfareDict != null && welfareDict.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsOpen_LimitTimeShop()
    {
        return LimitTimeShopIsOpen;
    }

    public bool IsOpen_Fanli()
    {
        if (fanliDict != null && fanliDict.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsOpen_DownloadResource()
    {
        // The download tab is offered only on Android or in the Windows editor, whatever the data
        // holds.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor) {
            return false;
        }
        if (downloadResourceDict != null && downloadResourceDict.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes the entry from the download and all-data dictionaries only; welfareDict and
    /// fanliDict are not touched.
    /// </summary>
    public void RemoveData(int welfare_type)
    {
        if (downloadResourceDict != null && downloadResourceDict.ContainsKey(welfare_type))
        {
            downloadResourceDict.Remove(welfare_type);
        }
        if (allDataDict != null && allDataDict.ContainsKey(welfare_type))
        {
            allDataDict.Remove(welfare_type);
        }
    }

    public bool IsOpen_FaceBook()
    {
        return HKGameParam.facebook;
    }
}
