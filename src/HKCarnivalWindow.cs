/*
 * Carnival window: one tab per day from HKTaskDailyManager.carnivalData, two task rows for the
 * selected day and first sub-tab, and a 3D model for those tasks. OnOpen builds the tabs through
 * init while the static isInit is false, then calls OnTabClick, which stores the day, moves the
 * highlight and calls RefreshData. RefreshData updates tip markers, sorts the day's tasks by
 * order_id and fills both rows. Row buttons come back through OnGetReward and OnFindPath, which
 * turn away tasks whose welfare_day lies after Carnival_ToDay. OnClose clears isInit so the next
 * open rebuilds the tabs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HKCarnivalWindow : HKUIWindowBase
{
    /// <summary>
    /// Static, so shared by every window instance; true from init until OnClose.
    /// </summary>
    public static bool isInit = false;

    /// <summary>
    /// Last unlocked day, 1-based; init overwrites this starting value.
    /// </summary>
    private int Today = 2;

    public GameObject tabPrefab;
    public List<HKCarnivalTab> cacheMainTabList;

    public GameObject subItemPrefab;
    public GameObject rewardItemPrefab;

    public UISprite tabSelectSp;

	public UIGrid tabGrid;
    public UISlider tabSlider;

    public GameObject canvas1;
    public HKActivity3DModelCanvas modelCanvas;

    public HKCarnivalItem item1;
    public HKCarnivalItem item2;

    public UILabel timeLabel;
    private HKSimpleTicks validityTicks;
    
    public UISprite closeMask;
    public HKCarnivalTab subTab1;
    /// <summary>
    /// Selected day, 1-based; 0 before the first open.
    /// </summary>
    private int currDay;

    private List<HKCarnivalItem> cacheItemList = new List<HKCarnivalItem>();

    void Awake()
    {
        // Clicks on the mask close the window, and both rows report back into this window's
        // handlers.
        UIEventListener.Get(closeMask.gameObject).onClick += OnWinClick;

        item1.onFindPath = OnFindPath;
        item1.onGetReward = OnGetReward;

        item2.onFindPath = OnFindPath;
        item2.onGetReward = OnGetReward;
    }

    void OnWinClick(GameObject go)
    {
        // Mask clicks are ignored while the model canvas reports safeLock.
        if (modelCanvas != null && modelCanvas.safeLock)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CarnivalWindow, true);
    }

    void init()
    {
        HKCarnivalWindow.isInit = true;

        this.timeLabel.text = string.Empty;

        // Today is capped at the number of configured days; e.g. Carnival_ToDay 9 with 7 days
        // gives 7, so the last tab is selected.
        Today = Mathf.Min(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Carnival_ToDay , HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().carnivalData.Count);

        int daySize = HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().carnivalData.Count;
        GameObject tabGo;
        HKCarnivalTab HKCarnivalTab;
		lastTab = null;
        // Tabs are pooled like reward items: existing ones are reused by index, and extra ones are
        // instantiated under tabGrid.
        for (var i = 0; i < daySize; i++)
        {
            if (i < cacheMainTabList.Count)
            {
                HKCarnivalTab = cacheMainTabList[i];
            }
            else
            {
                tabGo = Instantiate(this.tabPrefab);
				tabGo.transform.parent = this.tabGrid.transform;
				tabGo.transform.localPosition = Vector3.zero;
				tabGo.transform.localScale = Vector3.one;

                HKCarnivalTab = tabGo.GetComponent<HKCarnivalTab>();
                cacheMainTabList.Add(HKCarnivalTab);
            }
            HKCarnivalTab.onTabClick = OnTabClick;
            // Tab index i holds day i + 1, so days up to Today are normal and later days are
            // tinted black. The tint is set before selection so SetSelectState sees it.
            if (i < Today)
            {
                HKCarnivalTab.SetBlackAndWhite(false);
            }
            else
            {
                HKCarnivalTab.SetBlackAndWhite(true);
            }
            HKCarnivalTab.Data = i + 1;
			HKCarnivalTab.SetSelectState(HKCarnivalTab.Data == Today);
			// lastTab ends as the tab for Today, which OnOpen then passes to OnTabClick.
			if (HKCarnivalTab.Data == Today)
			{
				lastTab = HKCarnivalTab;
			}
        }
		tabGrid.repositionNow = true;

        // With more than 5 days, the strip is scrolled to its end 0.2 seconds later.
        if (Today > 5)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.2f, () => { tabSlider.value = 1; });
        }
    }

    private HKCarnivalTab lastTab;

    /// <summary>
    /// The previous tab is deselected first so only one tab shows the select background.
    /// </summary>
    private void OnTabClick(HKCarnivalTab tab)
    {
        this.currDay = tab.Data;

        if (lastTab != null)
        {
            lastTab.SetSelectState(false);
        }
        lastTab = tab;
        lastTab.SetSelectState(true);
        
        RefreshData();

    }

    public override void OnOpen() 
    {
        base.OnOpen() ;

        if (!HKCarnivalWindow.isInit)
        {
            init();
        }

        // currDay here only selects the sub-tab key below; OnTabClick at the end sets it to
        // lastTab's day.
        if (currDay == 0)
        {
            currDay = Today;
        }
        
        // JoyPanel stays banned while this window is open and is unbanned in OnClose.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow,false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);

        List<int> dayList = HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().carnivalData.Keys.ToList();
		if (dayList.Count == 0 || !dayList.Contains(this.currDay))
		{
			HKDebug.Error("开服狂欢 找不到对应的 model 数据" , "HKDEBUG");
		}
        // The sub-tab takes the first key in the day's dictionary enumeration, so only that group
        // is shown.
        Dictionary<int, List<Table_TaskDailyModel>> subTaskDict = HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().carnivalData[this.currDay];
        List<int> subList = subTaskDict.Keys.ToList();
        this.subTab1.Data = subList[0];

        OnTabClick(lastTab);
    }

    public void RefreshData()
    {
        CheckMainTabTip();
        CheckSubTabTip();

        List<HKTaskViewData> viewList = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(currDay, subTab1.Data);
        // Sorting by order_id fixes which task goes to item1 and which to item2.
        viewList = viewList.OrderBy(l => l.taskDailyData.model.order_id).ToList();

        // Both rows are filled only when exactly two tasks exist; any other count clears both and
        // leaves the model unchanged.
        if (viewList.Count != 2)
        {
            item1.SetData(null , null);
            item2.SetData(null , null);
            return;
        }

        item1.SetData(viewList[0] , rewardItemPrefab);
        item2.SetData(viewList[1], rewardItemPrefab);

        HKActivity3DModelVo vo = null;
        // The model comes from the first task in order_id order that has a 3D model entry.
        for (int i = 0; i < viewList.Count; i++)
        {
            vo = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().GetCarnival3DModelVo(viewList[i].taskId);
            if (vo != null)
            {
                break;
            }
        }

        if (vo == null)
        {
            HKDebug.Error("连续登陆找不到对应的显示数据" , "HKDEBUG");
            return;
        }

        modelCanvas.SetData(vo);
    }

    private void CheckMainTabTip()
    {
        List<HKTaskViewData> viewList = new List<HKTaskViewData>();
        HKCarnivalTab tab;
        HKTaskViewData viewData;
        bool isTip = false;
        for (int i = 0; i < cacheMainTabList.Count; i++)
        {
            tab = cacheMainTabList[i];
            isTip = false;
            // Only unlocked days can show a tip, and each day is queried with sub-tab key 0 rather
            // than subTab1.Data.
            if (tab.Data <= Today)
            {
                viewList = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(tab.Data, 0);
                for (int j = 0; j < viewList.Count; j++)
                {
                    viewData = viewList[j];
                    if (viewData.taskDailyData.canGetReward())
                    {
                        isTip = true;
                        break;
                    }
                }
            }
            
            tab.ShowTip(isTip);
        }
    }

    /// <summary>
    /// Same check as the main tabs, but for the selected day and the current sub-tab.
    /// </summary>
    private void CheckSubTabTip()
    {
        bool isTip = false;
        if (currDay <= Today)
        {
            List<HKTaskViewData> viewList = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(currDay, subTab1.Data);
            for (int j = 0; j < viewList.Count; j++)
            {
                HKTaskViewData viewData = viewList[j];
                if (viewData.taskDailyData.canGetReward())
                {
                    isTip = true;
                    break;
                }
            }
        }
        this.subTab1.ShowTip(isTip);
    }


    private void OnGetReward(HKCarnivalItem _item)
    {
        if (_item != null)
        {
            // A task whose welfare_day lies after Carnival_ToDay only gets a message with that
            // day; e.g. welfare_day 5 on day 3 sends no request.
            if (_item.Data.taskDailyData.model.welfare_day > HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Carnival_ToDay)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("第{0}天登录可领取", _item.Data.taskDailyData.model.welfare_day), false);
                return;
            }
            HKDebug.Log("请求领取日常任务奖励:" + _item.Data.taskId , "g" , "HKDEBUG");
           
            HKRequestManager.getInstance().reqGetTaskDailyReward(_item.Data.taskId);
        }
    }

    void OnFindPath(HKCarnivalItem _item)
    {
        if (_item != null)
        {
            if (_item.Data.taskDailyData.model.welfare_day > HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Carnival_ToDay)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("第{0}天充值后可领取", _item.Data.taskDailyData.model.welfare_day), false);
                return;
            }
            // The recommend window list is cleared before event 1091 is broadcast with the task
            // view.
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().recommendWinList.Clear();
            HKEventSystem.getInstance().broadcastEvent(1091 , _item.Data);
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // The canvas is closed and isInit is reset, so the next OnOpen rebuilds the tabs and
        // selects Today again; ShowRecommendWin runs last.
        this.modelCanvas.OnClose();

        HKCarnivalWindow.isInit = false;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);

        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.CarnivalWindow);
    }
}
