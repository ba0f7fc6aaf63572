/*
 * Loads the daily-task, liveness, liveness-box and weekly-liveness config tables into dictionaries
 * keyed by id, and turns them into lists and flags for the UI. Each LoadAllData first tries
 * HKResLoad.LoadConfig, falls back to Resources.Load and calls its callback only after a table
 * loads. HKTaskDailyManager holds the static task configs. HKTaskDailyDataManager holds the
 * player's per-task progress, and each HKTaskDailyData looks up its config through
 * HKTaskDailyManager when it is built. HKTaskDailyManager must therefore be loaded before
 * HKTaskDailyDataManager.Init runs. Prerequisite tasks, festival day, level range and claim state
 * are then used to filter and order the task and activity lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

//任务数据类
public class HKTaskViewData
{
    public int taskId;
    public string name;
    public string target_desc;
    public string content_desc; 
    public int premise_task_id;
    public int add_gold;
    public int add_diamond;
    public int add_exp;
    /// <summary>
    /// The list builders assign the model's rewardItemDict to this field, so the view shares that
    /// dictionary and editing it changes the loaded config entry.
    /// </summary>
    public Dictionary<int, List<KeyValuePair<int, int>>> local_add_goods = new Dictionary<int, List<KeyValuePair<int, int>>>();

    public HKTaskDailyData taskDailyData;
    public HKTaskObjective taskObjective;

    //随机坐标点
    public Vector3 RandorVector3()
    {
        if(taskDailyData != null)
        {
            // Random.Range with int arguments excludes the upper bound, so index always falls
            // inside m_positionList.
            int index = UnityEngine.Random.Range(0, taskDailyData.model.m_positionList.Count);
            return taskDailyData.model.m_positionList[index];
        }
        // With no daily-task data behind the view, the origin is returned.
        return Vector3.zero;
    }
}



public class HKLiveNessBoxDataManager : HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>
{
    public Dictionary<int, LiveNessBoxModel> activeBoxModels;

    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/liveness_box"))
        {
            return;
        }
        if (null == activeBoxModels)
        {
            activeBoxModels = new Dictionary<int, LiveNessBoxModel>();
        }
        else
        {
            // Clearing before the load means a load that finds no table leaves the dictionary
            // empty and the callback is not invoked.
            activeBoxModels.Clear();
        }

        HKTableLiveNessBoxModel _assetResourceData = HKResLoad.GetInstance().LoadConfig("liveness_box") as HKTableLiveNessBoxModel;
        if (null == _assetResourceData)
        {
            HKTableLiveNessBoxModel old = Resources.Load<HKTableLiveNessBoxModel>("DataBaseTables/liveness_box");
            if (null == old)
            {
                return;
            }
            _assetResourceData = old;
        }
        foreach (var item in _assetResourceData.Datas)
        {
            // When two rows share an id the first one is kept, and only kept rows get
            // AnalysisData.
            if (!activeBoxModels.ContainsKey(item.id))
            {
                item.AnalysisData();
                activeBoxModels.Add(item.id, item);
            }
        }


        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    public LiveNessBoxModel GetLiveNessBoxModel(int _id)
    {
        LiveNessBoxModel _activeNessBoxModel = null;
        if (activeBoxModels.TryGetValue(_id, out _activeNessBoxModel))
        {

        }
        return _activeNessBoxModel;
    }

    /// <summary>
    /// Collects every box whose activity threshold has been reached; with thresholds 20, 40 and 60
    /// and a current value of 45, the ids for 20 and 40 come back. Claim status is not checked
    /// here, and the order follows dictionary enumeration.
    /// </summary>
    public List<int> GetCanGetRewardIdListById(int _currentLiveNessValue)
    {
        List<int> retList = new List<int>();
        if (null == activeBoxModels)
        {
            return retList;
        }

        foreach (LiveNessBoxModel LiveNessBoxModelvalue in activeBoxModels.Values)
        {
            if (_currentLiveNessValue >= LiveNessBoxModelvalue.activity)
            {
                retList.Add(LiveNessBoxModelvalue.id);
                //可领取
            }
        }
        return retList;
    }

    /// <summary>
    /// 最大活跃度
    /// </summary>
    /// <returns></returns>
    public float GetMaxLiveNessValue()
    {
        // Starting at 0 makes the result 0 when no boxes are loaded or every threshold is 0 or
        // lower; the int maximum is returned widened to float.
        int max = 0;
        foreach (LiveNessBoxModel LiveNessBoxModelvalue in activeBoxModels.Values)
        {
            if(max < LiveNessBoxModelvalue.activity)
            {
                max = LiveNessBoxModelvalue.activity;
            }
        }
        return max;
    }
}

public class HKLiveNessDataManager : HKSingletonMonoBehaviour<HKLiveNessDataManager>
{
    public Dictionary<int, LiveNessModel> activeModels;

    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/liveness"))
        {
            return;
        }
        if (null == activeModels)
        {
            activeModels = new Dictionary<int, LiveNessModel>();
        }
        else
        {
            // Same load pattern as the box manager: clear, try the config loader, fall back to
            // Resources, keep the first row per id.
            activeModels.Clear();
        }

        HKTableLiveNessModel _assetResourceData = HKResLoad.GetInstance().LoadConfig("liveness") as HKTableLiveNessModel;
        if (null == _assetResourceData)
        {
            HKTableLiveNessModel old = Resources.Load<HKTableLiveNessModel>("DataBaseTables/liveness");
            if (null == old)
            {
                return;
            }
            _assetResourceData = old;
        }
        foreach (var item in _assetResourceData.Datas)
        {
            if (!activeModels.ContainsKey(item.id))
            {
                item.AnalysisData();
                activeModels.Add(item.id, item);
            }
        }


        if (_onLoad != null)
        {
            _onLoad();
        }
    }
    /// <summary>
    /// 今天可通过几次活动列表
    /// </summary>
    /// <param name="_liveNessId"></param>
    /// <returns></returns>
    public int GetActiveDoneCount(int _liveNessId)
    {
        LiveNessModel liveNessModel = GetLiveNessModelById(_liveNessId);
        if (liveNessModel == null)
        {
            // An unknown id counts as zero allowed completions rather than failing.
            return 0;
        }

        return liveNessModel.done_count;
    }

    public LiveNessModel GetLiveNessModelById(int _liveNessId)
    {
        if(null == activeModels)
        {
            return null;
        }


        LiveNessModel _activeModel = null;
        if(activeModels.TryGetValue(_liveNessId, out _activeModel))
        {

        }
        return _activeModel;
    }

    /// <summary>
    /// Activities whose module is not open are left out entirely. Each remaining one lands in one
    /// of three buckets, and the result is joinable, then not-open, then done.
    /// </summary>
    public List<LiveNessModel> GetLiveNewwModelList()
    {
        List<LiveNessModel> retList = new List<LiveNessModel>();
        List<LiveNessModel> canJoinList = new List<LiveNessModel>();
        List<LiveNessModel> notOpenList = new List<LiveNessModel>();
        List<LiveNessModel> donelist = new List<LiveNessModel>();

        foreach (LiveNessModel _model in activeModels.Values)
        {
            //是否开启
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen((HKModuleDefine.moduleType)_model.model_open_id);

            if (!isOpen)
            {
               
            }
            else
            {
                // Completion comes from the network data singleton, so this list reflects server
                // state at the moment of the call.
                bool finish = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherFinishActive(_model.id);
                // Ids 8 and 10 are only joinable while their event flag is on. When the flag is
                // off they go to the not-open bucket, even if already finished.
                if(_model.id == 8) {//围猎屠魔
                    if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillIsStart) {
                        if (finish) {
                            donelist.Add(_model);
                        } else {
                            canJoinList.Add(_model);
                        }

                    } else {
                        notOpenList.Add(_model);
                    }
                } else if (_model.id == 10) {//公会战
                    if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart) {
                        if (finish) {
                            donelist.Add(_model);
                        } else {
                            canJoinList.Add(_model);
                        }

                    } else {
                        notOpenList.Add(_model);
                    }
                } else {
                    // Any other activity is never put in the joinable bucket here: unfinished ones
                    // go to not-open and finished ones go to done.
                    if (finish)
                    {
                        donelist.Add(_model);
                    }
                    else
                    {
                        notOpenList.Add(_model);
                    }
                }

            }
        }

        // Only the joinable and not-open buckets are ordered by order_id; the done bucket keeps
        // dictionary enumeration order.
        canJoinList.Sort((LiveNessModel s1, LiveNessModel s2) => { return (s1.order_id).CompareTo((s2.order_id)); });
        notOpenList.Sort((LiveNessModel s1, LiveNessModel s2) => { return (s1.order_id).CompareTo((s2.order_id)); });

        retList.AddRange(canJoinList);
        retList.AddRange(notOpenList);
        retList.AddRange(donelist);
        return retList;
    }
}
/// <summary>
/// 活跃度周任务管理
/// </summary>
public class HKLiveNessWeekDataManager : HKSingletonMonoBehaviour<HKLiveNessWeekDataManager>
{
    public Dictionary<int, LiveNessWeekModel> activeWeekModels;
    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/liveness_week"))
        {
            return;
        }
        if (null == activeWeekModels)
        {
            activeWeekModels = new Dictionary<int, LiveNessWeekModel>();
        }
        else
        {
            activeWeekModels.Clear();
        }

        HKTableLiveNessWeekModel _assetResourceData = HKResLoad.GetInstance().LoadConfig("liveness_week") as HKTableLiveNessWeekModel;
        if (null == _assetResourceData)
        {
            HKTableLiveNessWeekModel old = Resources.Load<HKTableLiveNessWeekModel>("DataBaseTables/liveness_week");
            if (null == old)
            {
                return;
            }
            _assetResourceData = old;
        }
        foreach (var item in _assetResourceData.Datas)
        {
            // Unlike the other loaders, rows are stored without calling AnalysisData.
            if (!activeWeekModels.ContainsKey(item.id))
            {
               
                activeWeekModels.Add(item.id, item);
            }
        }


        if (_onLoad != null)
        {
            _onLoad();
        }
    }
}

/// <summary>
/// 日常任务管理
/// </summary>
public class HKTaskDailyDataManager : HKSingletonMonoBehaviour<HKTaskDailyDataManager>
{
    public Dictionary<int, HKTaskDailyData> taskDailyData;

    /// <summary>
    /// Reads the hero level first. On the very first call the dictionary is only created empty, and
    /// pruning and adding run only on later calls.
    /// </summary>
    public void Init()
    {
        int level = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        if (null == taskDailyData)
        {
            taskDailyData = new Dictionary<int, HKTaskDailyData>();
        }
        else
        {               
            //检测是否需要删除以前的等级无法显示的
            List<int> removeList = new List<int>();
            // Ids are collected from a snapshot and removed afterwards, because removing while
            // enumerating Values would throw InvalidOperationException.
            List<HKTaskDailyData> list = taskDailyData.Values.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                // Drops tasks with no progress whose level cap the hero has passed. At level 30, a
                // task capped at 25 with count 0 is removed, but with count 2 it stays.
                if(list[i].count == 0 && list[i].model.max_level_limit < level)
                {
                    removeList.Add(list[i].model.task_id);
                }
            }
            while (removeList.Count > 0)
            {
                taskDailyData.Remove(removeList[0]);
                removeList.RemoveAt(0);
            }


            //检测是否添加新的任务
            List<Table_TaskDailyModel> _foreachList = HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().GetTaskDailyDataByLevel(level);
            HKTaskDailyData _taskDaily;
            Table_TaskDailyModel _taskModel;
            for (int i = 0; i < _foreachList.Count; i++)
            {
                _taskModel = _foreachList[i];
                // Existing entries keep their progress; only configs newly in the level range get
                // a fresh HKTaskDailyData with count 0.
                if (taskDailyData.ContainsKey(_taskModel.task_id))
                {
                    continue;
                }
                _taskDaily = new HKTaskDailyData(_taskModel.task_id);
                taskDailyData.Add(_taskModel.task_id, _taskDaily);
            }
        }
    }

    /// <summary>
    /// Starts from the singleton's GetTaskList, which applies the day, completion and prerequisite
    /// filters. A subType of 0 means no task-type filter.
    /// </summary>
    public List<HKTaskViewData> GetTaskDailyList(int _day = 0, int subType = 0)
    {
        Dictionary<int, HKTaskDailyData> _foreachData = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskList(_day);
        List<HKTaskViewData> _dataList = new List<HKTaskViewData>();      
        List<HKTaskDailyData> fill = _foreachData.Values.ToList();
        for (int i = 0; i < fill.Count; i++)
        {
            HKTaskDailyData data = fill[i];
                if (data.model.welfare_day != _day)
                {
                    continue;
                }
            
            if (subType != 0 && data.model.task_type != subType)
            {
                continue;
            }
            HKTaskViewData newData = new HKTaskViewData();
            newData.taskId = data.model.task_id;                
            newData.name = data.model.task_name_i18n;            
            newData.add_gold = data.model.add_gold;
            newData.add_diamond = data.model.add_diamond;
            newData.add_exp = data.model.add_exp;
            newData.local_add_goods = data.model.rewardItemDict;
            newData.target_desc = data.model.target_desc_i18n;
            newData.content_desc = data.model.task_desc_i18n;
            newData.taskDailyData = data;
            _dataList.Add(newData);
        }
        // LINQ OrderBy is stable and each call re-sorts the whole list, so the last key is
        // primary. Claimable tasks come first, then incomplete before complete, then ascending
        // order_id. For example, a claimable task with order 5 precedes an unclaimable one with
        // order 1.
        _dataList = _dataList.OrderBy(l => l.taskDailyData.model.order_id).OrderBy(l =>l.taskDailyData.isComplete).OrderByDescending(l => l.taskDailyData.canGetReward()).ToList();
        return _dataList;
    }
    /// <summary>
    /// 获取优先级最高的日常任务
    /// </summary>
    /// <param name="includeWait"></param>
    /// <returns></returns>
    public HKTaskViewData GetFirstTaskDailyData(bool includeWait)
    {
        // With the module closed, the first task is still returned when includeWait is set and the
        // module is queued in waitShowEffectList; otherwise null.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Task_daily))
        {
            if (includeWait)
            {
                if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().waitShowEffectList.Contains(HKModuleDefine.moduleType.Task_daily))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        // Always reads day 0 with no type filter, so the result is the top regular daily task by
        // the GetTaskDailyList ordering.
        List<HKTaskViewData> list = GetTaskDailyList(0);
        if (list.Count > 0)
        {
            return list[0];
        }
        return null;

    }

    /// <summary>
    /// Reports whether any task for the given day is ready to claim. It scans taskDailyData
    /// directly, so prerequisites are not considered, and it stops at the first match.
    /// </summary>
    public bool HasFinished(int _day = 0)
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Task_daily))
        {
            return false;
        }
        bool retVal = false;
        List<HKTaskDailyData> list = taskDailyData.Values.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            HKTaskDailyData _dataValue = list[i];
                if (_dataValue.model.welfare_day != _day)
                {
                    continue;
                }

            if (_dataValue.canGetReward())
            {               
                retVal = true;
                break;
            }
        }
        return retVal;
    }
    /// <summary>
    /// 获取今天的可领取任务
    /// </summary>
    /// <param name="_day"></param>
    /// <returns></returns>
    public Dictionary<int, HKTaskDailyData> GetTaskList(int _day = 0)
    {
        Dictionary<int, HKTaskDailyData> retList = new Dictionary<int, HKTaskDailyData>();
        if (null != taskDailyData)
        {
            HKTaskDailyData _foreachValue;
            List<HKTaskDailyData> list = taskDailyData.Values.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                HKTaskDailyData _dataValue = list[i];
                    if (_dataValue.model.welfare_day != _day)
                    {
                        continue;
                    }

                // Completed regular tasks (day 0) are hidden, while completed festival tasks stay
                // so they can still be shown.
                if (_dataValue.model.welfare_day == 0 && _dataValue.isComplete)
                {
                    continue;
                }

                // A be_task_id of 0 means no prerequisite. Otherwise the task is listed only when
                // its prerequisite is tracked and complete; an untracked prerequisite hides it.
                if (_dataValue.model.be_task_id == 0)
                {
                    retList.Add(_dataValue.model.task_id, _dataValue);
                }
                else if (taskDailyData.ContainsKey(_dataValue.model.be_task_id))
                {
                    _foreachValue = taskDailyData[_dataValue.model.be_task_id];
                    if (_foreachValue.isComplete)
                    {
                        retList.Add(_dataValue.model.task_id, _dataValue);
                    }
                }
            }
        }
        
        return retList;
    }

   

    //npc是否有可提交的任务
    public int TaskDailyWithNpc(int _npcid)
    {
        foreach (HKTaskDailyData taskvalue in taskDailyData.Values)
        {
            if(taskvalue.model.npc_id == _npcid)
            {
                if (taskvalue.isComplete == false)
                {
                    return _npcid;
                }
            }
        }
        return -1;
    }
}

public class HKTaskDailyData
{
    /// <summary>
    /// Progress counter compared against the config's done_count; Init also uses a value of 0 to
    /// decide which outgrown tasks to prune.
    /// </summary>
    public int count;
    public Table_TaskDailyModel model;//配置表
    public bool isComplete = false;//是否已经完成 完成了则不显示任务
    public bool m_showBlinkEffect = true; //由于任务界面tween做的比较复杂 导致每次点击都会闪 这里做一个状态 点击过了就不再闪了

    /// <summary>
    /// Resolves its config through HKTaskDailyManager at construction, so that table must already
    /// be loaded for model to be non-null.
    /// </summary>
    public HKTaskDailyData(int _taskId)
    {
        model = HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().GetTaskDailyDataById(_taskId);
        count = 0;
    }
   
    /// <summary>
    /// Claimable once progress reaches the target and the task is not yet marked complete. With
    /// done_count 3, a count of 3 or more is claimable and a count of 2 is not.
    /// </summary>
    public bool canGetReward()
    {
        if (isComplete || count < model.done_count)
        {
            return false;
        }
        return true;
    }
}


public class HKTaskDailyManager : HKSingletonMonoBehaviour<HKTaskDailyManager> 
{
    /// <summary>
    /// Every task config keyed by task_id, including festival ones.
    /// </summary>
    public Dictionary<int, Table_TaskDailyModel> Data = new Dictionary<int, Table_TaskDailyModel>();
    /// <summary>
    /// Festival configs only, grouped first by welfare_day and then by task_type.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<Table_TaskDailyModel>>> carnivalData = new Dictionary<int, Dictionary<int, List<Table_TaskDailyModel>>>();

    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/task_daily"))
        {
            return;
        }
        HKTableTaskDailyModel _assetResourceData = HKResLoad.GetInstance().LoadConfig("task_daily") as HKTableTaskDailyModel;
        if (null == _assetResourceData)
        {
            _assetResourceData = Resources.Load<HKTableTaskDailyModel>("DataBaseTables/task_daily");
        }
        string rewardItems;
        Table_TaskDailyModel item;
        // Data is not cleared beforehand, so on a repeated load ids already present keep their
        // earlier config.
        for (int i = 0; i < _assetResourceData.Datas.Count; i++)
        {
            item = _assetResourceData.Datas[i];

            if (!Data.ContainsKey(item.task_id))
            {
                rewardItems = item.add_goods;
                // Reward parsing fills rewardItemDict only when add_goods is non-empty; otherwise
                // the dictionary stays as the model created it.
                if (!string.IsNullOrEmpty(rewardItems))
                {
                    item.AnalysisData(item.rewardItemDict,rewardItems);
                }
                item.AnalysisPostionData();
                Data.Add(item.task_id, item);

                // Rows with welfare_day 0 are regular daily tasks and go only into Data; any other
                // day is also indexed for festival lookups.
                if (item.welfare_day != 0)
                {
                    //节日数据
                    if (!carnivalData.ContainsKey(item.welfare_day))
                    {
                        carnivalData.Add(item.welfare_day, new Dictionary<int, List<Table_TaskDailyModel>>());
                    }

                    Dictionary<int, List<Table_TaskDailyModel>> value = carnivalData[item.welfare_day];

                    if (!value.ContainsKey(item.task_type))
                    {
                        value.Add(item.task_type, new List<Table_TaskDailyModel>());
                    }

                    value[item.task_type].Add(item);
                }                
            }
        }

        if (_onLoad != null)
        {
            _onLoad();
        }
    }
    public Table_TaskDailyModel GetTaskDailyDataById(int _taskId) {
        Table_TaskDailyModel retTable_TaskDailyModel = null;
        if (Data.TryGetValue(_taskId, out retTable_TaskDailyModel)) {
            return retTable_TaskDailyModel;
        }
        return null;
    }

    /// <summary>
    /// Both level bounds are inclusive: a config with limits 10 to 20 matches levels 10 and 20 and
    /// not 21.
    /// </summary>
    public List<Table_TaskDailyModel> GetTaskDailyDataByLevel(int _level)
    {
        List<Table_TaskDailyModel> retList = new List<Table_TaskDailyModel>();
        foreach (Table_TaskDailyModel taskvalue in Data.Values)
        {
            if (_level >= taskvalue.min_level_limit && _level <= taskvalue.max_level_limit)
            {
                retList.Add(taskvalue);
            }

        }

        return retList;
    }

    /// <summary>
    /// Linear scan over all configs, festival ones included, in dictionary enumeration order.
    /// </summary>
    public List<Table_TaskDailyModel> GetTaskDailyDataByType(int type)
    {
        List<Table_TaskDailyModel> list = new List<Table_TaskDailyModel>();
        foreach (Table_TaskDailyModel taskvalue in Data.Values)
        {
            if (taskvalue.task_type == type)
            {
                list.Add(taskvalue);
            }

        }

        return list;
    }

    public List<Table_TaskDailyModel> GetDateByDayAndType(int day, int type)
    {
        Dictionary<int, List<Table_TaskDailyModel>> value = null;
        if (carnivalData.TryGetValue(day, out value))
        {
            List<Table_TaskDailyModel> date = null;
            if (value.TryGetValue(type, out date))
            {
                // Returns the stored list itself, so callers that modify it change carnivalData.
                // An unknown day or type yields a new empty list instead.
                return date;
            }
        }
        return new List<Table_TaskDailyModel>();
    }

}
