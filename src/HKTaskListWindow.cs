/*
 * Shows a task window with main-line, branch and daily tabs. A tab click records the type in
 * currStyle, fetches that type's view data from the task managers, fills pooled HKTaskListItem
 * rows and auto-selects the first row. Selecting a row fills the detail panel, decides which
 * go-to, reward and status widgets appear, rebuilds the pooled reward icons and restacks the
 * panel. currItem is the row the go-to and reward buttons act on, and currGo is the tab button
 * kept hidden while selected. Opening and closing slide tweenGo, and isTween drops close clicks
 * during a slide.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class HKTaskListWindow : HKUIWindowBase, HKGuideCommpant
{
    public GameObject tweenGo;
    public GameObject m_backButton;
    public GameObject mainTaskBtn;
    public GameObject branchTaskBtn;
    public UISprite branchTipSp;
    public GameObject everyDayTaskBtn;
    public UISprite dailyTipSp;
    public GameObject m_taskListItem;
    public UIGrid m_mainTaskList;
    public UIGrid m_reward_grid;
    public UIGrid treasure_grid;
    public GameObject m_selectFalg;
    public UILabel selectFalgLabel;
    public UIWidget detailInfoGO;
    public GameObject noTaskLabel;
    public UISprite completeSp;
    public UILabel taskNameLabel;
    public UILabel taskDescLabel;
    public UILabel taskTargetLabel;
    public UILabel taskTargetDescLabel;
    public GameObject treaSureGo;
    public UILabel taskAddGoldLabel;
    public UILabel taskAddExpLabel;
    public UILabel taskAddDiamondLabel;
    public UISprite dragBg;
    public SpringPanel springPanel;
    public UIProgressBar progressBar;
    public UIButton gotoBtn;
    public UILabel gotoLabel;
    public UIButton getRewardBtn;
    /// <summary>
    /// True while an open or close slide runs; CloseLayer ignores clicks until the tween's
    /// onFinished clears it.
    /// </summary>
    public bool isTween = false;
    public GameObject taskListRewardItemPrefab;
    public GameObject taskRewardItemPrefab;
    [HideInInspector]
    public GameObject currGo;
    public HKTaskDefine.HKTaskType currStyle;

    //缓存容器
    public List<HKRewardItem> cacheRewardList = new List<HKRewardItem>();
    /// <summary>
    /// Like cacheRewardList, a pool reused by index: rows beyond the current list are hidden, never
    /// destroyed.
    /// </summary>
    public List<HKTaskListItem> cacheItemDict = new List<HKTaskListItem>();

    /// <summary>
    /// Selected row; null when the list is empty and briefly during each refresh before the first
    /// row is picked.
    /// </summary>
    HKTaskListItem currItem;
    /// <summary>
    /// Hooks the buttons once per instance, before any OnOpen, so tab, close and action clicks work
    /// on every later open.
    /// </summary>
    void Awake()
    {
        //初始化回调
        EventDelegate.Add(gotoBtn.onClick, OnFindPath);
        EventDelegate.Add(getRewardBtn.onClick, OnGetReward);
        UIEventListener.Get(mainTaskBtn).onClick += OnTabClick;
        UIEventListener.Get(branchTaskBtn).onClick += OnTabClick;
        UIEventListener.Get(everyDayTaskBtn).onClick += OnTabClick;
        UIEventListener.Get(m_backButton).onClick += CloseLayer;
    }

    private void Start()
    {
        // Registers with the guide manager under the full type name, which is why this window
        // implements HKGuideCommpant.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, GetType().FullName);
    }

    /// <summary>
    /// One-shot request for the slide-in: OnOpen consumes and resets it, so only the next open
    /// animates; otherwise the panel snaps straight to its open position.
    /// </summary>
    public static bool showTweenEffect = false;
    public override void OnOpen()
    {
        if (showTweenEffect)
        {
            showTweenEffect = false;
            isTween = true;
            // Slides from the origin to (-1900, 0, 0) over 0.3 s; CloseLayer runs the same path in
            // reverse.
            var t = TweenPosition.Begin(tweenGo, 0.3f, new Vector3(-1900, 0, 0));
            t.from = Vector3.zero;
            EventDelegate.Add(t.onFinished, () =>
            {
                detailInfoGO.Invalidate(true);
                isTween = false;
            }, true);
        }
        else
        {
            tweenGo.transform.localPosition = new Vector3(-1900, 0, 0);
        }
        base.OnOpen();
        // Bans the JoyPanel window while this one is open; OnClose removes the ban.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);

        // First open selects the main-line tab; later opens re-run the remembered tab so its list
        // is rebuilt from current data.
        if (currGo == null)
        {
            OnTabClick(mainTaskBtn);
        }
        else
        {
            OnTabClick(currGo);
        }

        CheckDailyTipState();
        CheckBranchTipState();
    }

    public override void OnClose()
    {
        base.OnClose();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);

        HKEventSystem.getInstance().broadcastEvent(1128, null);
    }

    /// <summary>
    /// Picks the list type from the button passed in, then hides that button and moves m_selectFalg
    /// to the button's parent position as the selection mark.
    /// </summary>
    public void OnTabClick(GameObject go)
    {
        if (go == mainTaskBtn)
        {
            selectFalgLabel.text = "主线";
            RefreshList(HKTaskDefine.HKTaskType.MainLine);
        }
        else if (go == branchTaskBtn)
        {
            selectFalgLabel.text = "支线";
            RefreshList(HKTaskDefine.HKTaskType.Branch);
        }
        else if (go == everyDayTaskBtn)
        {
            //是否开启了日常模块
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Task_daily))
            {
                // A locked daily module shows the unlock level from the module-open table and
                // returns before currGo changes, so the previous tab and its list stay as they
                // were.
                Table_ModuleOpenModel model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.Task_daily);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("主角达到[77e8ef]" + "{0}" + "[-]级开启[c7e8ef]" + "{1}" + "[-]功能", model.unlock_level, "日常"), false);
                return;
            }

            selectFalgLabel.text = "日常";
            RefreshList(HKTaskDefine.HKTaskType.Everyday);
        }
        //还原点击按钮状态
        if (currGo != null)
        {
            // Re-shows the previously hidden tab; clicking the same tab again shows it here and
            // hides it again just below.
            currGo.SetActive(true);
        }
        currGo = go;
        currGo.SetActive(false);
        m_selectFalg.transform.localPosition = go.transform.parent.localPosition;
    }

    /// <summary>
    /// Plays the slide back from (-1900, 0, 0) to the origin and only then closes TaskListWindow; a
    /// click while any slide runs is dropped.
    /// </summary>
    void CloseLayer(GameObject go)
    {
        if (isTween)
        {
            return;
        }
        isTween = true;
        var t = TweenPosition.Begin(tweenGo, 0.3f, Vector3.zero);
        t.from = new Vector3(-1900, 0, 0);
        EventDelegate.Add(t.onFinished, () =>
        {
            isTween = false;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskListWindow, true);
        }, true);
    }

    public void RefreshList()
    {
        RefreshList(currStyle);
    }

    void RefreshList(HKTaskDefine.HKTaskType _flagStype)
    {
        // Clears the selection first so CreateTaskLinkItemList takes the first row of the new list
        // as the one to select.
        if (currItem != null)
        {
            currItem.SetSelectState(false);
        }
        currItem = null;

        currStyle = _flagStype;

        List<HKTaskViewData> viewList = new List<HKTaskViewData>();
        if (currStyle == HKTaskDefine.HKTaskType.Everyday)
        {
            viewList = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(0, 0);
        }
        else if (currStyle == HKTaskDefine.HKTaskType.MainLine)
        {
            // Main line lists the chain found under the newest task, filled into viewList through
            // the ref argument; with no newest task the list stays empty.
            HKTaskObjective newestTask = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetNewesTaskData();
            if (newestTask != null)
            {
                HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().FindChildTask(true, newestTask.m_taskId, 1, ref viewList);
            }
        }
        else
        {
            // Any other type is treated as branch, and its tab tip is refreshed before the list is
            // read.
            CheckBranchTipState();
            viewList = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetBranchTaskList();
        }

        CreateTaskLinkItemList(viewList);
        // An empty list swaps the detail panel for the no-task label.
        if (viewList.Count > 0)
        {
            noTaskLabel.gameObject.SetActive(false);
            detailInfoGO.gameObject.SetActive(true);
        }
        else
        {
            noTaskLabel.gameObject.SetActive(true);
            detailInfoGO.gameObject.SetActive(false);
        }
        m_mainTaskList.Reposition();
        // Selects the first row, which fills the detail panel; with no rows the old detail stays
        // but is hidden.
        if (currItem != null)
        {
            TaskLinkItemClick(currItem);
        }
    }

    //创建任务链条列表
    void CreateTaskLinkItemList(List<HKTaskViewData> taskList)
    {
        // For example, with 5 cached rows and 3 tasks, rows 0-2 are refilled and rows 3-4 hidden;
        // with 7 tasks, 2 new rows are instantiated.
        for (int i = 0; i < taskList.Count; i++)
        {
            HKTaskViewData taskData = taskList[i];
            HKTaskListItem t;
            if (i < cacheItemDict.Count)
            {
                t = cacheItemDict[i];
            }
            else
            {
                GameObject itemObject = Instantiate(m_taskListItem);
                t = itemObject.GetComponent<HKTaskListItem>();
                // The click handler is attached only when a row is created, so reused rows are
                // never subscribed twice.
                t.onItemClick += TaskLinkItemClick;
                itemObject.transform.parent = m_mainTaskList.transform;
                itemObject.transform.localScale = Vector3.one;
                itemObject.transform.localPosition = Vector3.zero;
                cacheItemDict.Add(t);
            }
            t.gameObject.name = string.Empty + i;
            t.SetData(taskData, taskListRewardItemPrefab);
            t.gameObject.SetActive(true);

            if (currItem == null)
            {
                currItem = t;
            }
        }

        if (taskList.Count < cacheItemDict.Count)
        {
            for (int i = taskList.Count; i < cacheItemDict.Count; i++)
            {
                cacheItemDict[i].gameObject.SetActive(false);
            }
        }
        //重置滚动条位置
        progressBar.value = 0;
        // Each rebuild resets the scroll bar to 0 and springs the scroll panel to (445, -10, 0).
        springPanel.target = new Vector3(445, -10, 0);
        springPanel.enabled = true;
    }

    //奖励列表
    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData)
    {
        // Each pair's Key names the icon object and goes with Value to SetShowInfo; icons are
        // pooled like the task rows, reused by index with the surplus hidden.
        for (int i = 0; i < _itemListData.Count; i++)
        {
            KeyValuePair<int, int> k = _itemListData[i];
            HKRewardItem t;
            if (i < cacheRewardList.Count)
            {
                t = cacheRewardList[i];
            }
            else
            {
                GameObject itemObject = Instantiate(taskRewardItemPrefab);
                itemObject.transform.parent = m_reward_grid.transform;
                itemObject.transform.localPosition = Vector3.zero;
                itemObject.transform.localScale = Vector3.one;
                t = itemObject.GetComponent<HKRewardItem>();
                cacheRewardList.Add(t);
            }
            t.name = string.Empty + k.Key;
            t.SetShowInfo(k.Key, k.Value, false, true, true);
            t.gameObject.SetActive(true);

        }
        if (_itemListData.Count < cacheRewardList.Count)
        {
            for (int i = _itemListData.Count; i < cacheRewardList.Count; i++)
            {
                cacheRewardList[i].gameObject.SetActive(false);
            }
        }
        m_reward_grid.repositionNow = true;
    }

    //任务链条click回调
    void TaskLinkItemClick(HKTaskListItem _item)
    {
        // Row click handler, also used for auto-selection: moves the highlight from the old row to
        // the new one before filling the detail panel and playing the select sound.
        if (currItem != null)
        {
            currItem.SetSelectState(false);
        }
        currItem = _item;
        currItem.SetSelectState(true);
        SetTaskDetailInfo(_item.task);
        HKAudio.Play("Sound_UI_Item_Selected", 1f);
    }

    //显示详细任务信息
    void SetTaskDetailInfo(HKTaskViewData _task)
    {
        // Fills the text labels first; ReAlign at the end reads their heights and
        // taskTargetDescLabel's text, so it must stay last.
        taskNameLabel.text = _task.name;
        taskDescLabel.text = _task.content_desc;

        taskTargetLabel.text = string.Format("[77e8ef]" + "任务目标:" + "{0}" + "[-]", _task.target_desc);
        //奖励
        taskAddGoldLabel.transform.parent.gameObject.SetActive(_task.add_gold > 0);
        taskAddGoldLabel.text = _task.add_gold.ToString();

        // As with gold, the diamond and exp rows show only for amounts above zero, by toggling
        // each label's parent.
        taskAddDiamondLabel.transform.parent.gameObject.SetActive(_task.add_diamond > 0);
        taskAddDiamondLabel.text = _task.add_diamond.ToString();
        taskAddExpLabel.transform.parent.gameObject.SetActive(_task.add_exp > 0);
        taskAddExpLabel.text = _task.add_exp.ToString();
        treasure_grid.Reposition();

        Dictionary<int, List<KeyValuePair<int, int>>> r = _task.local_add_goods;
        List<KeyValuePair<int, int>> localAddGoodsList = new List<KeyValuePair<int, int>>();
        List<KeyValuePair<int, int>> temp;
        // Goods under key -1 are added first, then those under the hero's occupation; other keys
        // are skipped. E.g. {-1: [(10,1)], 2: [(20,3)]} gives [(10,1),(20,3)] for occupation 2,
        // only [(10,1)] for occupation 3.
        int myHrroOcc = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        int[] occList = { -1, myHrroOcc };
        foreach (var k in occList)
        {
            if (_task.local_add_goods.TryGetValue(k, out temp))
            {
                foreach (var v in temp)
                {
                    localAddGoodsList.Add(new KeyValuePair<int, int>(v.Key, v.Value));
                }
            }
        }

        // Hides every action widget and clears the progress text, so each branch below only turns
        // on what its state needs.
        gotoBtn.gameObject.SetActive(false);
        gotoLabel.gameObject.SetActive(false);
        getRewardBtn.gameObject.SetActive(false);
        completeSp.gameObject.SetActive(false);
        taskTargetDescLabel.text = string.Empty;

        HKTaskObjective taskObj;
        if (currStyle == HKTaskDefine.HKTaskType.MainLine)
        {
            // A known objective gets the go-to button; otherwise a fresh objective is built from
            // the id only for the progress text, and a nonzero premise task with a table row shows
            // which task must be done first.
            taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(_task.taskId);
            if (taskObj != null)
            {
                gotoBtn.gameObject.SetActive(true);
            }
            else
            {
                taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().CreateTaskObjective(_task.taskId);
                if (_task.premise_task_id != 0)
                {
                    Table_TaskModel model = HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(_task.premise_task_id);
                    if (model != null)
                    {
                        gotoLabel.text = string.Format("[5e7479]" + "需要完成" + "<[77e8ef]{0}[-]>" + "[-]", (HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(_task.premise_task_id).name_i18n));
                        gotoLabel.gameObject.SetActive(true);
                    }
                }
            }
            string progStr = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskProgressStr(taskObj);
            taskTargetDescLabel.text = progStr;
        }
        else if (currStyle == HKTaskDefine.HKTaskType.Branch)
        {
            // Branch tasks: go-to for CanAccept or UNFINISHED, the reward button for NoSubmit,
            // nothing for FINISHED, EXPIRED or any other state.
            taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(_task.taskId);
            if (taskObj != null)
            {
                gotoBtn.gameObject.SetActive(false);
                getRewardBtn.gameObject.SetActive(false);
                switch (taskObj.m_taskState)
                {
                    case HKTaskDefine.HKTaskState.CanAccept:
                        gotoBtn.gameObject.SetActive(true);
                        break;
                    case HKTaskDefine.HKTaskState.UNFINISHED:
                        gotoBtn.gameObject.SetActive(true);
                        break;
                    case HKTaskDefine.HKTaskState.NoSubmit:
                        getRewardBtn.gameObject.SetActive(true);
                        break;
                    case HKTaskDefine.HKTaskState.FINISHED:
                        break;
                    case HKTaskDefine.HKTaskState.EXPIRED:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().CreateTaskObjective(_task.taskId);
                if (_task.premise_task_id != 0)
                {
                    Table_TaskModel model = HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(_task.premise_task_id);
                    if (model != null)
                    {
                        gotoLabel.text = string.Format("[5e7479]" + "需要完成" + "<[77e8ef]{0}[-]>" + "[-]", (HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(_task.premise_task_id).name_i18n));
                        gotoLabel.gameObject.SetActive(true);
                    }
                }
            }
            string progStr = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskProgressStr(taskObj);
            taskTargetDescLabel.text = progStr;
        }
        else if (currStyle == HKTaskDefine.HKTaskType.Everyday)
        {
            HKTaskDailyData tData;
            // A daily task missing from GetTaskList(0) leaves everything hidden. Otherwise a
            // claimed reward shows the claimed text and complete sprite; an unclaimed one at count
            // >= done_count, e.g. 5/5, shows the reward button; below that, go-to appears only
            // when link_page is nonzero.
            if (HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskList(0).TryGetValue(_task.taskId, out tData))
            {
                // Appends progress such as "3/5", count against done_count, to the target line.
                taskTargetLabel.text = taskTargetLabel.text + "   [5e7479]" + tData.count + "/" + tData.model.done_count + "[-]";
                //如果奖励已领取
                if (tData.isComplete)
                {
                    gotoLabel.text = "[5e7479]" + "奖励已领取" + "[-]";
                    gotoLabel.gameObject.SetActive(true);
                    completeSp.gameObject.SetActive(true);
                }
                else if (tData.count >= tData.model.done_count)
                {
                    getRewardBtn.gameObject.SetActive(true);
                    completeSp.gameObject.SetActive(true);
                }
                else
                {
                    gotoBtn.gameObject.SetActive(tData.model.link_page != 0);
                }
            }
        }
        CreateRewardList(localAddGoodsList);
        ReAlign();
    }

    public void UpdateTaskDailyData()
    {
        // Refreshes only while the selected row is a daily task, so daily data updates do not pull
        // the user off another tab.
        if (currItem != null && currItem.task.taskDailyData != null)
        {
            RefreshList(HKTaskDefine.HKTaskType.Everyday);
            CheckDailyTipState();
        }
    }

    public void CheckDailyTipState()
    {
        dailyTipSp.gameObject.SetActive(HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().HasFinished(0));
    }
    //更新支线任务
    public void CheckBranchTipState()
    {

        branchTipSp.gameObject.SetActive(HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Branch());
    }

    //根据字体长度重排
    void ReAlign()
    {
        // Stacks the panel downward from the description. E.g. description at y -100 with height
        // 60 puts the target at -200; progress label at local y -30 and target height 24 put the
        // treasure block at -200 - 30 - 24 - 14 = -268, the reward grid at -468 and dragBg height
        // at 548. Empty progress text drops the 30.
        taskTargetLabel.transform.localPosition = new Vector3(taskTargetLabel.transform.localPosition.x, taskDescLabel.transform.localPosition.y - taskDescLabel.height - 40f, 0f);
        treaSureGo.transform.localPosition = new Vector3(treaSureGo.transform.localPosition.x, taskTargetLabel.transform.localPosition.y - (taskTargetDescLabel.text != string.Empty ? Mathf.Abs(taskTargetDescLabel.transform.localPosition.y) : 0) - taskTargetLabel.height - 14f, 0f);

        m_reward_grid.transform.localPosition = new Vector3(m_reward_grid.transform.localPosition.x, treaSureGo.transform.localPosition.y - 200, 0f);
        dragBg.height = Mathf.Abs((int)m_reward_grid.transform.localPosition.y) + 80;

        // The collider is resized to the backdrop and centred half its width right and half its
        // height down from the origin.
        BoxCollider2D boxs = dragBg.GetComponent<BoxCollider2D>();
        if (boxs != null)
        {
            boxs.size = new Vector2(dragBg.width, dragBg.height);
            boxs.center = new Vector2(dragBg.width * 0.5f, -0.5f * dragBg.height);
        }
    }

    void OnGetReward()
    {
        if (currItem != null)
        {
            // Tasks without daily data are submitted as finished; daily tasks request the daily
            // reward by id.
            HKDebug.Log("请求领取日常任务奖励:" + currItem.task.taskId, "g", "HKDEBUG");
            //如果 不是日常任务
            if (currItem.task.taskDailyData == null)
            {
                HKDebug.Log("提交任务.m_taskId = " + currItem.task.taskId, "g", "HKDEBUG");
                HKRequestManager.getInstance().TaskFinishSubmit(currItem.task.taskId);
            }
            else
            {
                HKRequestManager.getInstance().reqGetTaskDailyReward(currItem.task.taskId);
            }
        }
    }

    void OnFindPath()
    {
        if (currItem != null && currItem != null)
        {
            HKEventSystem.getInstance().broadcastEvent(1091, currItem.task);
        }
    }

    /// <summary>
    /// These force a list type without moving the selection marker, hiding the tab button or
    /// changing selectFalgLabel.
    /// </summary>
    void UpdateMainTaskList()
    {
        RefreshList(HKTaskDefine.HKTaskType.MainLine);
    }

    void UpdateBranchTaskList()
    {
        RefreshList(HKTaskDefine.HKTaskType.Branch);
    }

    void UpdateEveryDayTaskList()
    {
        RefreshList(HKTaskDefine.HKTaskType.Everyday);
    }



    #region 新手引导相关

    /// <summary>
    /// Required by HKGuideCommpant; both guide callbacks do nothing here.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }

    #endregion
}
