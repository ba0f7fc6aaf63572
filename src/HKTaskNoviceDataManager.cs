/*
 * Keeps the runtime state of the novice task guides: it loads the task_novice table into
 * taskNovice, keyed by task id, and keeps m_wantGuideIdList, the ordered queue of guides still to
 * run. RefreshTaskState adds or removes ids as the server reports state changes, then calls
 * SortGuideId to reorder the queue. The query methods then read the head of the queue
 * (GetFirsTaskNovice, GetFirstConstraintGuide) or the selected ids m_wantGuideId and m_guidingId.
 * LoadAllData must run before any lookup, because taskNovice starts as null.
 */
using System;
using System.Collections.Generic;
using Ixion;
using Ixion.LinqLite;
using UnityEngine;
/// <summary>
/// 任务引导数据管理流程
/// </summary>
public class HKTaskNoviceDataManager : HKSingletonMonoBehaviour<HKTaskNoviceDataManager>
{
    /// <summary>
    /// 起始的引导表ID，用于判断是否第一次进入场景
    /// </summary>
    public const int m_startGuideId = 1;
    /// <summary>
    /// 所有引导任务列表
    /// </summary>
    public Dictionary<int, Table_TaskNovice> taskNovice = null;
    /// <summary>
    /// 是否完成了所有引导
    /// </summary>
    public bool m_finishAllGuide;
    /// <summary>
    /// 需要执行的引导任务
    /// </summary>
	public List<int> m_wantGuideIdList = new List<int>();

    /// <summary>
    /// 变身引导ID
    /// </summary>
	public int m_bianshenGuideId = 250;
    /// <summary>
    /// 教怎么点技能按钮的引导ID
    /// </summary>
	public int m_guideClickSkillId = 255;
    /// <summary>
    /// 副本阵型布置引导ID
    /// </summary>
	public int m_dungeonArrangeGuide = 170;
	/// <summary>
	/// 自动战斗引导ID
	/// </summary>
	public int m_autofightGuideId = 50;
	/// <summary>
	/// 教战斗点击技能按钮ID
	/// </summary>
	public int m_dailyGuideId = 18;
	/// <summary>
	/// 教副本布置技能按钮ID
	/// </summary>
	public int m_DungeonMercenArrangeTaskId = 30;
	/// <summary>
	/// 教进入副本战斗引导ID
	/// </summary>
	public int m_DungeonGuideId = 19;
	/// <summary>
	/// 教进入副本ID
	/// </summary>
	public int m_dungeonOfGuideId = 17;
	/// <summary>
	/// 需要执行的引导
	/// </summary>
    public int m_wantGuideId = -1;
	/// <summary>
	/// 当前运行中的引导
	/// </summary>
	public int m_guidingId = -1;
	/// <summary>
	/// 加载所有引导任务数据
	/// </summary>
	public void LoadAllData(Action _onLoad)
	{
		if (string.IsNullOrEmpty("DataBaseTables/task_novice"))
        {
			return;
		}
		// The existing dictionary is reused on reload, so references to it held elsewhere stay
		// valid.
		if (null == taskNovice)
		{
			taskNovice = new Dictionary<int, Table_TaskNovice>();
		}
		else
		{
			taskNovice.Clear();
		}
		// The loaded config is tried first, and the asset bundled under Resources is the fallback.
		// If neither exists the method returns without invoking _onLoad.
		var tableModel = (HKTableTaskNoviceModel)HKResLoad.GetInstance().LoadConfig("task_novice");
		if (null == tableModel)
		{
			var configModel = Resources.Load<HKTableTaskNoviceModel>("DataBaseTables/task_novice");
			if (null == configModel)
			{
				return;
			}
			tableModel = configModel;
		}
		foreach (var data in tableModel.Datas)
		{
			// When rows share an id, the first row is kept and later rows are skipped.
			if (!taskNovice.ContainsKey(data.id))
			{
                data.m_force = 1 == data.task_force ? true : false;
                data.m_isConstraint = 1 == data.constraint ? true : false;

                // Constraint overrides force. For example, task_force=1 with constraint=1 ends as
                // m_force=false and m_isConstraint=true.
                if(data.m_isConstraint)
                {
                    data.m_force = false;
                }
				taskNovice.Add(data.id, data);
			}
		}
		// The callback runs only after a table has actually been loaded.
		if (null != _onLoad)
		{
			_onLoad();
		}
    }

	#region  数据获取
	/// <summary>
	/// 获取引导任务接函数ID
	/// </summary>
	public int GetGuide_idByModelId(int _guideId)
	{
		// This returns 0 when no row has the given guide_id, and otherwise the id of the first
		// matching row.
		int mGuide_id = 0;
		Table_TaskNovice _newbieGuide = GetTaskNoviceModelByGuideId(_guideId);
		if (null != _newbieGuide)
		{
			mGuide_id = _newbieGuide.id;
		}
		return mGuide_id;
	}
    /// <summary>
    /// 通过引导任务ID获取数据
    /// </summary>
    /// <param name="_taskNoviceId">任务ID</param>
	public Table_TaskNovice GeTaskNoviceModelById(int _taskNoviceId)
	{
        Table_TaskNovice _table_Task_Novice = null;
		// This returns null for an unknown id and throws if taskNovice has not been created by
		// LoadAllData yet.
		if (taskNovice.TryGetValue(_taskNoviceId, out _table_Task_Novice))
		{
            return _table_Task_Novice;
		}
		return _table_Task_Novice;
    }
    /// <summary>
    /// 通过引导ID获取数据
    /// </summary>
	public Table_TaskNovice GetTaskNoviceModelByGuideId(int _taskGuideId)
	{
		Table_TaskNovice _table_Task_Novice = null;
		int[] idArr = taskNovice.Keys.ToArray();
		if (null == idArr)
		{
			return null;
		}
		// This is a linear scan in key order, so if several rows share a guide_id the first one
		// found is returned.
		foreach (var id in idArr)
		{
			_table_Task_Novice = taskNovice[id];
			if (_table_Task_Novice.guide_id == _taskGuideId)
			{
				return _table_Task_Novice;
			}
        }
        return null;
    }
    /// <summary>
    /// 刷新任务状态
    /// </summary>
    public void RefreshTaskState(int _taskNoviceId, int _taskState)
    {
        Table_TaskNovice _table_Task_Novice = GeTaskNoviceModelById(_taskNoviceId);
        if (null == _table_Task_Novice)
        {
            HKDebug.Error("未找到引导任务数据 id = "+_taskNoviceId);
            return;
        }
        // The raw server value is cast directly to the enum without any range check.
        _table_Task_Novice.m_taskState = (Table_TaskNovice.TaskNoviceState)_taskState;

        HKDebug.Log("更新引导任务状态 " + _table_Task_Novice.id + " 状态= " + _table_Task_Novice.m_taskState);
	    // The mercenary arrangement task is never queued or dequeued; only its state is stored.
	    // Its reward is claimed automatically in DungeonMercenArrangeGetAwardAuto.
	    if (_taskNoviceId != m_DungeonMercenArrangeTaskId)
        {
            // A Finish state removes the id from the queue, and any other state adds it if absent,
            // so each id appears at most once.
            if (_table_Task_Novice.m_taskState == Table_TaskNovice.TaskNoviceState.Finish)
            {
                if (m_wantGuideIdList.Contains(_taskNoviceId))
                {
                    m_wantGuideIdList.Remove(_taskNoviceId);
                }
            }
            else
            {
                if (!m_wantGuideIdList.Contains(_taskNoviceId))
                {
                    m_wantGuideIdList.Add(_taskNoviceId);
                }
            }
        }
        else
        {
                HKDebug.Log("该引导任务为"+_table_Task_Novice.task_name_i18n+"不进行显示,任务状态"+_table_Task_Novice.m_taskState);
        }
        // The queue is re-sorted after every change so that its head is always the guide to run
        // next.
        SortGuideId();
    }
#endregion
    /// <summary>
    /// 标记为该任务已经执行过
    /// </summary>
    public Table_TaskNovice SetTaskGuided(int _taskId)
    {
        // This returns the row, or null if the id is unknown. In the unknown case nothing is
        // marked.
        Table_TaskNovice _table_Task_Novice = GeTaskNoviceModelById(_taskId);
        if (_table_Task_Novice != null)
        {
            _table_Task_Novice.m_guided = true;
            HKDebug.Log("标记引导过 id = " + _taskId);
        }
        return _table_Task_Novice;
    }

	/// <summary>
	/// 是否可以进行变身引导
	/// </summary>
	public bool CanBianShenGuide()
	{
		int _bianShenTaskId = HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().m_bianShenWithTask;
		int _currentTaskId = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId;
		// Both conditions must hold: the current main task is the transformation task, and the
		// running scene is HKInstance_C1S5.
		if (_bianShenTaskId == _currentTaskId)
		{
			string currenctScene = HKToolsUtil.GetCurrentSceneNameByRuntime();
			if (currenctScene == "HKInstance_C1S5")
			{
				return true;
			}
		}
		return false;
	}
    /// <summary>
    /// 是否完成了所有引导
    /// </summary>
    public void IsFinishGuide()
    {
		// The result goes into m_finishAllGuide rather than being returned. An empty table leaves
		// it true.
		foreach (var id in taskNovice.Keys.ToArray())
		{
			Table_TaskNovice _table_Task_Novice = taskNovice[id];
			if (_table_Task_Novice.m_taskState != Table_TaskNovice.TaskNoviceState.Finish)
			{
                m_finishAllGuide = false;
                return;
			}
		}
        m_finishAllGuide = true;
        return;
    }
    /// <summary>
    /// 是否有未领取的引导奖励
    /// </summary>
    public bool HaveNoGetReward()
    {
        foreach (var id in taskNovice.Keys.ToArray())
        {
            Table_TaskNovice _table_Task_Novice = taskNovice[id];
            if (_table_Task_Novice.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward)
            {
				return true;
			}
		}
        return false;
    }
    /// <summary>
    /// 目前应该完成的引导数据
    /// </summary>
    public Table_TaskNovice GuidingTakTableTaskNovice(int _guidingId = -1)
    {
        // Passing -1 keeps the previously stored m_guidingId.
        if (_guidingId != -1)
        {
            m_guidingId = _guidingId;
        }

        Table_TaskNovice data = null;
        // A row is returned only while its id is still queued. Fetching it also marks it guided,
        // which later excludes it from GetFirstConstraintGuide.
        if (m_wantGuideIdList.Contains(m_guidingId))
        {   
            data = GeTaskNoviceModelById(m_guidingId);
            if (data != null)
            {
                data.m_guided = true;
            }
        }
        return data;
    }
    /// <summary>
    /// 当前想要引导的任务
    /// </summary>
    public Table_TaskNovice WantGuideTaskNovice(int _wantGuidId = -1)
    {
        // Passing -1 keeps the previously stored m_wantGuideId, which the BianShengGuide,
        // AutoFightGuide and similar checks compare against.
        if (_wantGuidId != -1)
        {
            m_wantGuideId = _wantGuidId;
        }
        Table_TaskNovice data = null;
        if (m_wantGuideIdList.Contains(m_wantGuideId))
        {
            data = GeTaskNoviceModelById(m_wantGuideId);
        }
        else if (m_wantGuideId == m_DungeonMercenArrangeTaskId)
        {
            data = GeTaskNoviceModelById(m_DungeonMercenArrangeTaskId);
        }
        return data;
    }
    /// <summary>
    /// 获取第一个强制引导任务
    /// </summary>
    public Table_TaskNovice GetFirstConstraintGuide()
    {
        Table_TaskNovice data = null;
        for (int i = 0; i < this.m_wantGuideIdList.Count; ++i)
        {
            if (this.taskNovice.TryGetValue(m_wantGuideIdList[i], out data)) 
            {
                if (data.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo && data.m_isConstraint&&!data.m_guided)
                    return data;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取第一个引导数据
    /// </summary>
    public Table_TaskNovice GetFirsTaskNovice()
    {
        Table_TaskNovice data = null;
        // A constrained guide is preferred. Otherwise the head of the queue is returned. An empty
        // queue yields null.
        if (this.m_wantGuideIdList.Count > 0)
        {
            data = this.GetFirstConstraintGuide();
            if (data != null)
            {
                return data;
            }
            else 
            {
                data = GeTaskNoviceModelById(m_wantGuideIdList[0]);
            }
        }
        return data;
    }
    /// <summary>
    /// 如果挂牌子任务是需要领取奖励的，就自动领取
    /// </summary>
    public void DungeonMercenArrangeGetAwardAuto() {
      Table_TaskNovice dungeonArrangeGuide =  HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GeTaskNoviceModelById(m_DungeonMercenArrangeTaskId);
        if (dungeonArrangeGuide == null) {
            return;
        }
        // The reward request is sent only while the task is in NoGetReward.
        if (dungeonArrangeGuide.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward&& dungeonArrangeGuide.id == m_DungeonMercenArrangeTaskId) {
            HKRequestManager.getInstance().TaskGuideGetReward(m_DungeonMercenArrangeTaskId);//挂牌子任务
        }
    }
    public void SortGuideId()
    {
        // The reward claim runs first, so sorting sees any state the claim has already changed
        // locally.
        DungeonMercenArrangeGetAwardAuto();

        List<int> forceIdList = new List<int>();
        List<int> ToDoIdList = new List<int>();
        List<int> OtherIdList = new List<int>();
        Table_TaskNovice data = null;
        for (int i = 0; i < m_wantGuideIdList.Count; ++i)
        {
            int id = m_wantGuideIdList[i];
            // Ids enter the queue only through RefreshTaskState after a successful lookup, so
            // indexing the dictionary here expects them to still exist.
            data = taskNovice[id];
            if (data.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo)
            {
                if (data.m_isConstraint)
                {
                    forceIdList.Add(id);
                }
                else
                {
                    ToDoIdList.Add(id);
                }
                
            }
            else
            {
                OtherIdList.Add(id);
            }
        }

        if(ToDoIdList.Count >= 2)
        {
            // Negating CompareTo gives descending order. For example, [3, 7] becomes [7, 3].
            ToDoIdList.Sort((int s1, int s2) => -s1.CompareTo(s2));
        }
        if(OtherIdList.Count >= 2)
        {
            OtherIdList.Sort((int s1, int s2) => -s1.CompareTo(s2));
        }
        m_wantGuideIdList.Clear();
        m_wantGuideIdList.AddRange(forceIdList);
        m_wantGuideIdList.AddRange(ToDoIdList);
        m_wantGuideIdList.AddRange(OtherIdList);

        // This moves the first unguided constrained guide to the front. It changes the order only
        // when earlier constrained ids are already guided. For example, [8 (guided), 9] becomes
        // [9, 8].
        var fGuide = GetFirstConstraintGuide();
        if (fGuide != null) 
        {
            if (m_wantGuideIdList.Count == 0)
            {
                m_wantGuideIdList.Add(fGuide.id);
            }
            else
            {
                m_wantGuideIdList.Remove(fGuide.id);
                m_wantGuideIdList.Insert(0, fGuide.id);
            }
        }
    }
    /// <summary>
    /// 是否是变身引导
    /// </summary>
    public bool BianShengGuide()
    {
        if (m_wantGuideId == m_bianshenGuideId)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否是自动战斗引导
    /// </summary>
    public bool AutoFightGuide()
    {
		if (m_wantGuideId == m_autofightGuideId)
		{
			return true;
		}
		return false;
	}
    /// <summary>
    /// 是否是点击技能按钮引导
    /// </summary>
    public bool ClickSkillGuide()
    {
        if (m_wantGuideId == m_guideClickSkillId)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否需要弹窗的阵型引导
    /// </summary>
    public bool DungeonArrangeGuide()
    {
        if (m_wantGuideId == m_dungeonArrangeGuide)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否还有一些强制执行的引导
    /// </summary>
    public bool HaveConstraintGuide()
    {
        // When the global guide flag is off, no constrained guide is ever reported.
        if (!HKApplicationDefine.GuideFlag)
        {
            return false;
        }
        Table_TaskNovice data = GetFirstConstraintGuide();
        if (null != data)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 该引导是否在需要引导中且为该可引导状态
    /// </summary>
    public bool CanToDoGuideTask(int _taskId)
    {
        // Only queued ids are checked, and those came from successful lookups, so data is non-null
        // here.
        if (this.m_wantGuideIdList.Contains(_taskId))
        {
            Table_TaskNovice data = GeTaskNoviceModelById( _taskId);
            if (data.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo)
            {
                return true;
            }
            return false;
        }
        return false;
    }
		/// <summary>
		/// 清空数据
		/// </summary>
		public void ClearData()
		{
			// Rows stay loaded, but every runtime state goes back to Unlock, the guided marks are
			// cleared and the queue is emptied.
			foreach (var id in taskNovice.Keys.ToArray())
			{
				Table_TaskNovice data = taskNovice[id];
				data.m_taskState = Table_TaskNovice.TaskNoviceState.Unlock;
				data.m_guided = false;
			}
			m_wantGuideId = -1;
			m_guidingId = -1;
			m_finishAllGuide = false;
			m_wantGuideIdList.Clear();
		}
}
