/*
 * Keeps the client's live task objectives in m_taskDic, keyed by task id, and drives task flow
 * from that table. Server updates arrive through UpdateTaskObjective. It creates an objective on
 * first sight, applies the new state, drops finished or expired tasks, auto-accepts NPC-less
 * main-line tasks and refreshes the task windows. Gameplay hooks match events against the task in
 * m_currentTaskId, or against unfinished tasks, and submit progress through the request manager.
 * QuickTask sets m_currentTaskId before starting pathfinding or a plot dialogue. The hooks and
 * NpcDialogue(1) read that id, so a quick-task click has to come first for them to act.
 */
using System.Collections.Generic;

using System.Linq;

using UnityEngine;
public class HKTaskManager : HKSingletonMonoBehaviour<HKTaskManager>
{

	// key:taskId
	public Dictionary<int, HKTaskObjective> m_taskDic = new Dictionary<int, HKTaskObjective>();
	public HKTaskObjective m_finishTaskObjective;
	/// <summary>
	/// Set true only when a dialogue callback moves into a new chapter's instance. ClearData resets
	/// it to false.
	/// </summary>
	public bool m_openLayerOfQuick = false;

	/// <summary>
	/// True from the moment a plot dialogue window opens until callback index 2 runs for that
	/// dialogue.
	/// </summary>
	public bool m_talkWithSomethingOfTask = false;

	/// <summary>
	/// Zero means no task is being followed, and every progress hook returns at once. QuickTask
	/// sets it. ClearData clears it, and so does SetProgressWindow in the main city.
	/// </summary>
	public int m_currentTaskId = 0;

	/// <summary>
	/// Task tied to the open NPC dialogue. NpcDialogue fills it only while it is zero, so the first
	/// task wins until callback index 2 submits or ClearTaskDataWithNpc runs. Callback index 1
	/// looks up table data with it.
	/// </summary>
	private int m_taskIdWithNpc = 0;
	#region 模块
	void Start()
	{

	}

	#endregion

	#region 创建指定类型任务
	/// <summary>
	/// A known id is ignored, so the existing objective and its cached counts survive a repeat
	/// server update. When CreateTaskObjective returns null nothing is stored, and a later
	/// GetTaskById for that id returns null.
	/// </summary>
	public void AddTaskObjective(int _taskId)
	{
		
		if (!m_taskDic.ContainsKey(_taskId))
		{
			//生成对象
			HKTaskObjective hkTaskOjective = CreateTaskObjective(_taskId);
			if (hkTaskOjective != null)
				m_taskDic.Add(_taskId, hkTaskOjective);
		}
	}
	#endregion

	#region 创建个任务实体
	/// <summary>
	/// Chooses the concrete objective class from the table row's target type. When the row is
	/// missing it logs an error and returns null, so the caller must handle null.
	/// </summary>
	public HKTaskObjective CreateTaskObjective(int _taskId)
	{
		Table_TaskModel mo = HKTaskDataManager.GetInstance().GetDataById(_taskId);
		if (mo == null)
		{
			Debug.LogError("Table_TaskModel 查找失败 看看任务类型是不是配错了 id = " + _taskId);
			return null;
		}

		switch (mo.local_target_type)
		{
			case HKTaskDefine.HKTargetType.KillMonster:
				{
					HKTaskObjective taskObjective = new HKTaskObjective_KillNum(_taskId);
					return taskObjective;
				}
			case HKTaskDefine.HKTargetType.CollectThing:
				{
					HKTaskObjective taskObjective = new HKTaskObjective_CollectNum(_taskId);
					return taskObjective;
				}
			case HKTaskDefine.HKTargetType.TalkingWithSomething:
				{
					HKTaskObjective taskObjective = new HKTaskTypeObject_TalkingWithSomeThing(_taskId);
					return taskObjective;
				}
			// Any other target type is split by the row's own IsTaskTypeObjectTotal check into one
			// of two generic objective classes.
			default:
				if (mo.IsTaskTypeObjectTotal())
				{
					HKTaskObjective total = new HKTasObjectTotal_Dic(_taskId);
					return total;
				}
				else
				{
					HKTaskObjective other = new HKTaskTypeObjectTotal(_taskId);
					return other;
				}
		}


	}
	#endregion

	#region 获取指定类型实例
	/// <summary>
	/// Returns null and logs when the id is not in m_taskDic, including tasks already removed for
	/// finishing or expiring.
	/// </summary>
	public HKTaskObjective GetTaskById(int _taskId)
	{
		HKTaskObjective taskObjective = null;
		if (m_taskDic.TryGetValue(_taskId, out taskObjective))
		{
			return taskObjective;
		}
		HKDebug.Log("获取任务实例失败：" + _taskId,"g","HKDEBUG");
		return null;
	}

	/// <summary>
	/// True only when task 1012 is present and UNFINISHED. The log line runs on every false result,
	/// including when the task exists in another state.
	/// </summary>
	public bool GetBianShenObjective()
	{
		HKTaskObjective taskObjective = null;
		if (m_taskDic.TryGetValue(1012, out taskObjective))
		{
			if (taskObjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
				return true;
		}
		HKDebug.Log("获取任务实例失败：" + 1012,"g","HKDEBUG");
		return false;
	}
	#endregion

	#region 任务进度
	//获取任务进度字符串
	public string GetTaskProgressStr(HKTaskObjective _taskObjective)
	{
		// A null objective yields an empty string rather than an error.
		if (_taskObjective == null )
		{
			return string.Empty;
		}

		HKTaskObjective taskObjective = _taskObjective;
		Table_TaskModel taskData = taskObjective.m_taskJsonData;

		switch (taskData.local_target_type)
		{
			case HKTaskDefine.HKTargetType.KillMonster:
				{
					string str = string.Empty;
					// Each pass overwrites str, so with several monster targets only the name of
					// the last key enumerated is shown. The count comes from TaskProNum, not from
					// the dictionary values.
					foreach (KeyValuePair<int,int> kv in taskData.local_target_Dic)
					{
						HKDebug.LogMagenta("击杀怪物id = " + kv.Key);
						HKMonsterData hkMonsterData = HKSpriteBaseModelManager.GetInstance ().GetMonsterDataById (kv.Key);
						str = hkMonsterData.m_name_i18n;
					}
					return string.Format("[7eadb8]{0}[-][C7E8EF]    {1}[2FDCD6]/[-]{2}[-]", HKI18NDefine.Translate_70+str, taskObjective.TaskProNum(), taskData.local_progressTotal);
				}
			case HKTaskDefine.HKTargetType.CollectThing:
				{
					string str = string.Empty;
					foreach (KeyValuePair<int,int> kv in taskData.local_target_Dic)
					{
						HKItemDataBase hkItemDataBase = HKItemDataManager.GetInstance ().GetItemDataById (kv.Key);
						str = hkItemDataBase.name_i18n;
					}
				// The collected count is read from the local cache slot that TaskWithCollectThing
				// increments and ResetCache restores. For example, a cache of 3 with a total of 5
				// shows the item label followed by "3/5".
				return string.Format("[7eadb8]{0}[-][C7E8EF]    {1}[2FDCD6]/[-]{2}[-]",HKI18NDefine.Translate_39+str, taskObjective.m_cacheNumDic[201], taskData.local_progressTotal);
				}
			default:
				{
					// Rows flagged OnlyDesc show just the target description. Otherwise "
					// progress/total" is appended, e.g. m_progress 2 and total 4 give the
					// description plus " 2/4" in colour markup.
					if (taskData.OnlyDesc())
		             	return taskData.target_desc_i18n;
					else
					{
						string descStr =taskData.target_desc_i18n;
						string desc = string.Format("[C7E8EF] {0}/{1}[-]", taskObjective.m_progress, taskData.local_progressTotal);
						return descStr+desc;
					}
				}
		}
	}
	#endregion

	#region 任务层 （机关、怪物、动态障碍物）上报进度
	/// <summary>
	/// Reports a world event (monster, area and so on) for the current task only. The default
	/// target id of 0 matches only when the table really uses 0 as a key or target id.
	/// </summary>
	public void SendTaskProgress(int _taskTargetId = 0)
	{
		if (m_currentTaskId == 0)
		{
			return;
		}
		HKDebug.LogBlue("发送任务 id = " + m_currentTaskId+" 目标id = "+_taskTargetId);
		HKTaskObjective objective = null;
		if (m_taskDic.TryGetValue(m_currentTaskId, out objective))
		{
			switch (objective.m_taskJsonData.local_target_type)
			{
				case HKTaskDefine.HKTargetType.KillMonster:
					{
						// A kill submits once, on the first matching key, and only while the task
						// is UNFINISHED. The return stops further keys from submitting again.
						foreach(int key in objective.m_taskJsonData.local_target_Dic.Keys)
						{
							if (key == _taskTargetId)
							{
								if (objective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
								{
									HKRequestManager.getInstance().TaskProgressSubmit(m_currentTaskId);
									return;
								}
							}
						}
						break;
					}
					
				case HKTaskDefine.HKTargetType.ReachArea:
					{
						// Area arrival compares the single local_targetId and submits without
						// checking the task state.
						if (_taskTargetId == objective.m_taskJsonData.local_targetId)
						{
							HKDebug.Log("到达区域id = " + m_currentTaskId,"g","HKDEBUG");
							HKRequestManager.getInstance().TaskProgressSubmit(m_currentTaskId);
						}
						break;
					}
				// Find-NPC and mechanism targets are accepted here but send nothing.
				case HKTaskDefine.HKTargetType.FindNpc:
					{
						break;
					}
					
				case HKTaskDefine.HKTargetType.UseJiGuan:
					{
						break;
					}
				default:
					{
                        break;
					}
			}
		}
	}

	/// <summary>
	/// Submits progress for the current task only when its target type is PlayerDead; otherwise a
	/// death is ignored.
	/// </summary>
	public void TaskWithDead()
	{
		if (m_currentTaskId == 0)
        {
            return;
        }
		HKTaskObjective objective = null;
		if (m_taskDic.TryGetValue(m_currentTaskId, out objective))
		{
			if (objective.m_taskJsonData.local_target_type == HKTaskDefine.HKTargetType.PlayerDead)
            {
				HKRequestManager.getInstance().TaskProgressSubmit(m_currentTaskId);
            }
		}
	}

	/// <summary>
	/// Counts a collected item locally without any server request. The item id must be one of the
	/// task's target keys, and counting stops at the required amount.
	/// </summary>
	public void TaskWithCollectThing(int _mumId)
	{
		if (m_currentTaskId == 0)
        {
            return;
        }
		HKTaskObjective objective = null;
		if (m_taskDic.TryGetValue(m_currentTaskId, out objective))
		{
			if (!objective.m_taskJsonData.local_target_Dic.ContainsKey(_mumId))
			{
				return;
			}

			// The required amount for this item is compared with the shared cache slot. For
			// example, required 5 and cached 5 returns, while cached 4 goes on to become 5.
			if (objective.m_taskJsonData.local_target_Dic[_mumId] <= objective.m_cacheNumDic[201])
			{
				return;
			}

			HKTaskDefine.HKTargetType type = objective.m_taskJsonData.local_target_type;
			switch (type)
			{
				case HKTaskDefine.HKTargetType.CollectThing:
				{
					objective.m_cacheNumDic[201] = objective.m_cacheNumDic[201] + 1;
					break;
				}
				
				default:
					{
					
					break;
					 }
			}
			
			
		}
	}

	/// <summary>
	/// Restores the collect cache from the task's other progress slot, which discards local
	/// increments made since that slot was last set.
	/// </summary>
	public void ResetCache()
	{
		if (m_currentTaskId == 0)
        {
            return;
        }
		HKTaskObjective objective = null;
		if (m_taskDic.TryGetValue(m_currentTaskId, out objective))
		{
			HKTaskDefine.HKTargetType type = objective.m_taskJsonData.local_target_type;
			switch (type)
			{
				case HKTaskDefine.HKTargetType.CollectThing:
				{
					// Only collect tasks have their cache overwritten; other target types keep
					// their cache as is.
					objective.m_cacheNumDic[201] = objective.m_taskProNumDic[101] ;
					break;
				}
				
				default:
					{
					
					break;
					 }
			}
		}
	}
	#endregion

	#region 查找指定类型任务数据
	/// <summary>
	/// Returns the first main-line task that is neither finished nor expired, in dictionary
	/// enumeration order. With several candidates the pick is not ordered by id. Returns null when
	/// none is live.
	/// </summary>
	public HKTaskObjective GetNewesTaskData()
	{
		//主线任务

		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{
			if (hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.FINISHED
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.EXPIRED)
			{
				HKDebug.Log("主线 " + hkTaskOjective.m_taskId + " 状态 " + hkTaskOjective.m_taskState);
				return hkTaskOjective;
			}
		}
		return null;
	}

    /// <summary>
    /// Same search as GetNewesTaskData, narrowed to tasks whose row names this instance model id
    /// and reports IsEnterInatance.
    /// </summary>
    public HKTaskObjective GetMainTaskObjectiveOfInstanceBylId(int _instanceModelId)
    {
        // 主线任务  状态
        foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (hkTaskOjective.m_taskJsonData.instance_id == _instanceModelId
            && hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine
            && hkTaskOjective.m_taskJsonData.IsEnterInatance()
            && hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.FINISHED
            && hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.EXPIRED)
            {
                HKDebug.Log("主线 " +  hkTaskOjective.m_taskId+ " 状态 " +  hkTaskOjective.m_taskState);
                return hkTaskOjective;
            }
        }
        return null;
    }

    /// <summary>
    /// True when any main-line task is in NoSubmit, i.e. done but not yet handed in.
    /// </summary>
    public bool HaveNoCommitTask_Story()
    {
        //主线任务
        foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine
            && hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Same check as above, across every task type.
	/// </summary>
	public bool HaveNoCommitTask()
    {
        foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// NoSubmit check limited to tasks whose type is not MainLine.
	/// </summary>
	public bool HaveNoCommitTask_Branch()
    {
		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (hkTaskOjective.m_taskJsonData.local_task_type != HKTaskDefine.HKTaskType.MainLine
			&&hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
            {
                return true;
            }
        }
        return false;
    }
	
    /// <summary>
    /// Can submit several tasks in one call: every UNFINISHED task of the given target type whose
    /// required count is reached. For example, a required count of 3 submits with _targetNum 3 or
    /// more and does nothing with 2. Target types other than the two equip-light ones never submit.
    /// </summary>
    public void CommitTaskOfEquipLight(HKTaskDefine.HKTargetType _targetType, int _targetNum)
    {
        foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (_targetType == hkTaskOjective.m_taskJsonData.local_target_type && hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
            {
                if (_targetType == HKTaskDefine.HKTargetType.EquipLight_Instensify)
                {
                    if (_targetNum >= hkTaskOjective.m_taskJsonData.local_targetCount)
                    {
                        HKRequestManager.getInstance().TaskProgressSubmit(hkTaskOjective.m_taskId);
                    }
                }
                else if (_targetType == HKTaskDefine.HKTargetType.EquipLight_inlay)
                {
                    if (_targetNum >= hkTaskOjective.m_taskJsonData.local_targetCount)
                    {
                        HKRequestManager.getInstance().TaskProgressSubmit(hkTaskOjective.m_taskId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True as soon as a main-line task is NoSubmit, or EnterMainCityNum equals 1. It is also true
    /// for a CanAccept or UNFINISHED main-line task while the award window is inactive. Without any
    /// main-line task it is always false.
    /// </summary>
    public bool CanRefreshProgress()
    {
		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
        {
            if (hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine)
            {
				if (hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit || HKApplicationDefine.EnterMainCityNum == 1)
				{
					return true;
				}

				if (hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.CanAccept || hkTaskOjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
				{
					GameObject go = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.TaskAwardWindow, true);
					if (go.activeSelf == false)
					{
						return true;
					}
				}
            }
        }
		return false;
    }
	
	#endregion
	#region 查找指定类型任务数据
	/// <summary>
	/// Looks up a live non-main-line task by id by scanning the values.
	/// </summary>
	public HKTaskObjective GetBranchTaskData(int _taskId)
	{

		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{

			if (hkTaskOjective.m_taskJsonData.local_task_type != HKTaskDefine.HKTaskType.MainLine
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.FINISHED
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.EXPIRED
			&& hkTaskOjective.m_taskId == _taskId)
			{
				HKDebug.Log("主线 " + hkTaskOjective.m_taskId + " 状态 " + hkTaskOjective.m_taskState);
				return hkTaskOjective;
			}

		}
		return null;
	}
	#endregion

	#region 查询任务房子
	/// <summary>
	/// Builds a fresh list on each call. It holds live tasks of the given type and is empty, never
	/// null, when none match.
	/// </summary>
	public List<HKTaskObjective> GetTaskData(HKTaskDefine.HKTaskType _flagStype)
	{
		List<HKTaskObjective> tempList = new List<HKTaskObjective>();

		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{
			if (_flagStype == hkTaskOjective.m_taskJsonData.local_task_type
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.FINISHED
			&& hkTaskOjective.m_taskState != HKTaskDefine.HKTaskState.EXPIRED)
			{
				tempList.Add(hkTaskOjective);
			}
		}
		return tempList;
	}

	#endregion

	#region 查询任务对于npc 服务器每个npc可以有 多个主线任务id 例如 id：1，3，5
	//多个支线任务id
	//如果拆分为  多个key，value进行存储
	//有两个数组
	public HKTaskObjective GetTaskObjectiveByNpcId(int _npcId, int _taskType)
	{
		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{
			if (hkTaskOjective.m_taskJsonData.begin_npc_id == _npcId || hkTaskOjective.m_taskJsonData.end_npc_id == _npcId)
			{
				if (_taskType == 1)
				{
					if (hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine)
					{
						return hkTaskOjective;
					}
				}
				else if (_taskType == 0)
				{
					if (hkTaskOjective.m_taskJsonData.local_task_type != HKTaskDefine.HKTaskType.MainLine)
					{
						return hkTaskOjective;
					}
				}
				else if (_taskType == -1)
				{
					if (hkTaskOjective.m_taskJsonData.local_task_type != HKTaskDefine.HKTaskType.MainLine)
					{
						return hkTaskOjective;
					}
				}

			}
		}
		return null;
	}

	/// <summary>
	/// Looks only at the first task enumerated that is tied to this NPC: 1 for main line, 2 for any
	/// other type, -1 when no task names the NPC.
	/// </summary>
	public int CurrentTaskWithNpc(int _npcId)
	{
		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{
			if (hkTaskOjective.m_taskJsonData.begin_npc_id == _npcId || hkTaskOjective.m_taskJsonData.end_npc_id == _npcId)
			{
				if (hkTaskOjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine)
				{
					return 1;
				}
				else
				{
					return 2;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the table id of the first task enumerated that names this NPC as giver or receiver,
	/// or -1.
	/// </summary>
	public int TaskIdWithNpc(int _npcId)
	{

		foreach (HKTaskObjective hkTaskOjective in m_taskDic.Values)
		{
			if (hkTaskOjective.m_taskJsonData.begin_npc_id == _npcId || hkTaskOjective.m_taskJsonData.end_npc_id == _npcId)
			{
				return hkTaskOjective.m_taskJsonData.id;
			}
		}
		return -1;
	}

	#endregion

	#region 从策划提供得数据中依次获取任务’
	/// <summary>
	/// 获取支线任务列表
	/// </summary>
	/// <returns></returns>
	public List<HKTaskViewData> GetBranchTaskList()
	{
		// Each live Branch task is passed with maxNum 1 into the shared tempList. The list already
		// holds at least one entry after each add, so successor tasks are never followed here and
		// every branch task contributes only itself.
		List<HKTaskObjective> hkTaskObjectiveList = GetTaskData(HKTaskDefine.HKTaskType.Branch);
		List<HKTaskViewData> tempList = new List<HKTaskViewData>();

		for (int i = 0; i < hkTaskObjectiveList.Count; i++)
		{
			FindChildTask(false, hkTaskObjectiveList[i].m_taskId, 1, ref tempList);
		}
		// 按部就班。不提交、服领取 排序
		List<HKTaskViewData> returnList = tempList.OrderBy(l=>l.taskId)
		.OrderByDescending(l=>l.taskObjective!=null)
		.OrderByDescending(l=>l.taskObjective!=null && l.taskObjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit).ToList();

		// The sorts above are stable and the last one is the primary key. Tasks in NoSubmit come
		// first, then entries that have a live objective, each group in ascending id. For example,
		// ids 7 (UNFINISHED), 3 (NoSubmit) and 5 (UNFINISHED) come out as 3, 5, 7.
		return returnList;
	}

	/// <summary>
	/// Rebuilds and sorts the whole branch list on every call just to return its head, or null when
	/// it is empty.
	/// </summary>
	public HKTaskViewData GetFirstBranchTaskData()
	{
		List<HKTaskViewData> tempList = GetBranchTaskList();
		if(tempList.Count > 0)
		{
			return tempList[0];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// 依次获取连续性任务列表
	/// </summary>
	/// <param name="taskId"></param>
	/// <returns></returns>
	public void FindChildTask(bool isStory, int taskId, int maxNum, ref List<HKTaskViewData> taskList)
	{
		// Id 0 ends a chain, as does an id with no table row at the next check.
		if (taskId == 0)
		{
			return;
		}

		Table_TaskModel hkTaskJsonData = HKTaskDataManager.GetInstance().GetDataById(taskId);

		if (hkTaskJsonData != null)
		{
			// Stops at the first task of the wrong kind: story mode keeps only MainLine rows and
			// branch mode drops them. Successors of a rejected task are not visited.
			if (isStory)
			{
				if (hkTaskJsonData.local_task_type != HKTaskDefine.HKTaskType.MainLine)
				{
					return;
				}
			}
			else
			{
				if (hkTaskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine)
				{
					return;
				}
			}

			HKTaskViewData taskData = new HKTaskViewData();

			taskData.taskId = hkTaskJsonData.id;
			taskData.name = hkTaskJsonData.name_i18n;
			taskData.add_gold = hkTaskJsonData.add_gold;
			taskData.add_diamond = hkTaskJsonData.add_diamond;
			taskData.add_exp = hkTaskJsonData.add_exp;
			taskData.local_add_goods = hkTaskJsonData.local_add_goods;
			taskData.target_desc = hkTaskJsonData.target_desc_i18n;
			taskData.content_desc = hkTaskJsonData.content_desc_i18n;
			taskData.premise_task_id = hkTaskJsonData.premise_task_id;
			// Null when the task has no live objective, such as a future task in the chain. The
			// branch sort then places it after the entries that have one.
			taskData.taskObjective = HKTaskManager.GetInstance().GetTaskById(taskId);

			taskList.Add(taskData);
			// -1 means no limit. The limit counts every entry in taskList, including ones added by
			// earlier calls that share the list.
			if (maxNum != -1)
			{
				if (taskList.Count >= maxNum)
				{
					return;
				}
			}

			// Successors are visited depth-first in table order, so each branch of next ids is
			// walked fully before its sibling.
			for (int i = 0; i < hkTaskJsonData.local_next_ids.Count; ++i)
			{
				FindChildTask(isStory, hkTaskJsonData.local_next_ids[i], maxNum, ref taskList);
			}
		}
	}
	#endregion

	/// <summary>
	/// A talking-type objective starts a plot dialogue in place. Every other type routes the player
	/// toward an NPC or into automatic pathfinding.
	/// </summary>
	private void QuickTask(HKTaskObjective _taskObjective)
	{
		HKTaskObjective tempObjective = _taskObjective;

		int npcId = tempObjective.m_taskJsonData.begin_npc_id;
		int submitNpcId = tempObjective.m_taskJsonData.end_npc_id;

		// Matched by exact runtime type name, so only that class, not a subclass, takes the
		// dialogue branch.
		if (tempObjective.GetType().FullName == "HKTaskTypeObject_TalkingWithSomeThing")
		{
			//打开对话界面
			//进入某个关卡
			//播放进入关卡对话
			//监听关卡回调
			//关卡对话结束 发包通知进度更新

			//UI载入
			HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
			//断线重连关掉这个状态
			HKTaskManager.GetInstance().m_talkWithSomethingOfTask = true;

			//载入关卡
			HKGuanQiaPlay.GetInstance().LordGuanQia(tempObjective.m_taskJsonData.plot_config_id);
			//让其他所有玩家消失
			HKSpriteManager.GetInstance().ShowOrHideOtherPlayers(false, true);

			// Index 0 accepts the task if it is still CanAccept. Index 1 only checks that table
			// data exists for m_taskIdWithNpc. Index 2 submits if the task is UNFINISHED, clears
			// the dialogue flag and shows other players again. The objective is fetched again when
			// the callback fires, so its state reflects server updates since registration.
			HKGuanQiaPlay.GetInstance().RegistTrapCallback("CallBack", index =>
			{
				HKTaskObjective fixedTaskObjective = GetTaskById(tempObjective.m_taskId);
				switch (index)
				{
					case 0:
						{
							if (fixedTaskObjective != null)
							{
								if (fixedTaskObjective.m_taskState == HKTaskDefine.HKTaskState.CanAccept)
								{
									HKDebug.Log("Npc任务接取 " + tempObjective.m_taskId,"g","HKDEBUG");
									HKRequestManager.getInstance().TaskAccept(tempObjective.m_taskId);
								}
							}
							break;
						}
					case 1:
						{
							HKDebug.LogMagenta("现在任务id = " + m_taskIdWithNpc);
							Table_TaskModel hkTaskJsonData = HKTaskDataManager.GetInstance().GetDataById(m_taskIdWithNpc);
							if (hkTaskJsonData == null)
							{
								HKDebug.Log("找不到任务数据 id = " + m_taskIdWithNpc,"g","HKDEBUG");
								return;
							}
							break;
						}
					case 2:
						{
							if (fixedTaskObjective != null)
							{
								if (fixedTaskObjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
								{
									HKDebug.Log("Npc任务接取任务进度提交。。。" + tempObjective.m_taskId,"g","HKDEBUG");
									HKRequestManager.getInstance().TaskProgressSubmit(tempObjective.m_taskId);
								}
							}

							m_talkWithSomethingOfTask = false;
							//让其他所有玩家显示
							HKSpriteManager.GetInstance().ShowOrHideOtherPlayers(true, false);
							break;
						}
					case 3:
						{
							break;
						}
					default:
						{
							break;
						}
				}

               
            });

			//当前状态 关卡机关
			int trapId = tempObjective.m_taskJsonData.local_state_trigger_id[(int)tempObjective.m_taskState];

			// The trap id comes from the row's per-state array, indexed by the task state's
			// integer value. A negative entry means this state loads no trap.
			if (trapId >= 0)
			{
			HKDebug.Log("加载机关 = " + trapId,"g","HKDEBUG");
				//机关id
				HKGuanQiaPlay.LordTrap(trapId);
			}

		}
		else
		{
			if (npcId > 0)
			{
				HKNpcL npcL = HKSpriteManager.GetInstance().npcL;
				if (npcL != null)
				{

					//如果进入的是同一个npc 请播放当前的任务 进度或 领取一类的对话
					int npcState = CurrentTaskWithNpc(npcL.Data.id);
					// When the nearby NPC is tied to any task, the dialogue for the current task
					// plays instead of pathfinding, and NpcDialogue decides whether anything
					// opens.
					if (npcState > 0)
					{
						NpcDialogue(1);
						return;
					}
				}
				//需要走非连续性任务寻路                                 //还需要传 类型
				int[] npcParam = { npcId, 1 };
				// Pathfinding toward the giver NPC is requested through the event system with the
				// NPC id and 1.
				HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HotFixKeyType.HKTaskQuickSpritePath, npcParam);
			}
			else
			{
				//否则需要走连续性任务寻路npc
				HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HotFixKeyType.HKTaskQuickAutoWayFinding, m_currentTaskId);
			}
		}
	}

	#region 快捷任务寻路

	/// <summary>
	/// Picks the newest main-line task, or the given branch task, and returns when none is live.
	/// Level-up targets only show a tip window and leave m_currentTaskId unchanged. In every other
	/// case m_currentTaskId is set first so the private overload and NpcDialogue(1) work on this
	/// task.
	/// </summary>
	public void QuickTask(bool _mainLineTask, int _taskId = 0)
	{
		HKTaskObjective besidesTask = null;
		if (_mainLineTask)
		{
			besidesTask = GetNewesTaskData();
		}
		else
		{
			besidesTask = GetBranchTaskData(_taskId);
		}

		if (besidesTask == null)
		{
			return;
		}

		if (besidesTask.m_taskJsonData.local_target_type == HKTaskDefine.HKTargetType.UpgradeLevel)
		{
			HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskUpgradeLevelTipWindow, false);
			return;
		}

		m_currentTaskId = besidesTask.m_taskJsonData.id;
		HKDebug.LogMagenta("点击快捷任务id = " + m_currentTaskId);
		int npcId = besidesTask.m_taskJsonData.begin_npc_id;
		int submitNpcId = besidesTask.m_taskJsonData.end_npc_id;

		switch (besidesTask.m_taskState)
		{
			//有叹号
			case HKTaskDefine.HKTaskState.CanAccept:
				{
					// CanAccept and UNFINISHED take the same route; the private overload and
					// NpcDialogue sort out accept versus progress.
					QuickTask(besidesTask);
					break;
				}
			//有问号
			case HKTaskDefine.HKTaskState.UNFINISHED:
				{
					QuickTask(besidesTask);
					//任务没有提示
					break;
				}
			//有问号
			case HKTaskDefine.HKTaskState.NoSubmit:
				{
					//只查询提交NPC
					if (submitNpcId > 0)
					{
						//需要走非连续性任务寻路
						int[] npcParam = { submitNpcId, 1 };
						// A NoSubmit task only paths to the receiving NPC, and nothing happens
						// when that id is not positive.
						HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HotFixKeyType.HKTaskQuickSpritePath, npcParam);
					}

					break;
				}
			case HKTaskDefine.HKTaskState.FINISHED:
				break;
			case HKTaskDefine.HKTaskState.EXPIRED:
				break;
			default:
				break;
		}
	}
	#endregion


	/// <summary>
	/// Type 1 uses the current task and type -1 the first non-main-line task tied to the nearby
	/// NPC. Any other value finds no task and returns. m_taskIdWithNpc is filled only while it is
	/// zero, so an earlier dialogue task keeps priority.
	/// </summary>
	public void NpcDialogue(int _npcType)
	{
		//0.有问号分别 客户端对话状态
		//1.客户端对话结束后，发送结束对话状态
		//2. 检测所有任务状态

		HKNpcL npcL = HKSpriteManager.GetInstance().npcL;
		if (npcL == null)
		{
			return;
		}

		HKTaskObjective tempObjective = null;
		if (_npcType == 1)
		{
			tempObjective = HKTaskManager.GetInstance().GetTaskById(m_currentTaskId);
			if (m_taskIdWithNpc == 0)
			{
				m_taskIdWithNpc = m_currentTaskId;
			}
		}
		else if (_npcType == -1)
		{
			tempObjective = GetTaskObjectiveByNpcId(npcL.Data.id, 0);
			if (tempObjective == null)
			{
				return;
			}
			if (m_taskIdWithNpc == 0)
			{
				m_taskIdWithNpc = tempObjective.m_taskId;
			}
		}

		if (tempObjective == null)
		{
			return;
		}

		int npcId = tempObjective.m_taskJsonData.begin_npc_id;
		int submitNpcId = tempObjective.m_taskJsonData.end_npc_id;
		int plot_config_id = tempObjective.m_taskJsonData.plot_config_id;
		int curNpcId = npcL.Data.id;

		// A dialogue opens only for the right NPC and state. CanAccept and UNFINISHED need the
		// giver, NoSubmit needs the receiver. For example, a NoSubmit task while standing at a
		// different giver leaves npcState at -1 and nothing opens.
		if (curNpcId == npcId || curNpcId == submitNpcId)
		{
			int npcState = -1;
			switch (tempObjective.m_taskState)
			{
				case HKTaskDefine.HKTaskState.CanAccept:
					if (curNpcId == npcId)
					{
						npcState = 0;
					}
					break;
				case HKTaskDefine.HKTaskState.UNFINISHED:
					if (curNpcId == npcId)
					{
						npcState = 1;
					}
					break;
				case HKTaskDefine.HKTaskState.NoSubmit:
					if (curNpcId == submitNpcId)
					{
						npcState = 2;
					}
					break;
				case HKTaskDefine.HKTaskState.FINISHED:
					break;
				case HKTaskDefine.HKTaskState.EXPIRED:
					break;
				default:
					break;
			}

			if (npcState >= 0)
			{

				//UI载入
				HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
				//断线重连关掉这个状态
				HKTaskManager.GetInstance().m_talkWithSomethingOfTask = true;

				//载入关卡
				HKGuanQiaPlay.GetInstance().LordGuanQia(plot_config_id);
				//让其他所有玩家消失
				HKSpriteManager.GetInstance().ShowOrHideOtherPlayers(false, true);
                HKDebug.Log("加载关卡配置 。。。。。"+plot_config_id,"g","HKDEBUG");

				// Index 0 accepts. Index 1 may open a new chapter. Index 2 clears the level,
				// submits if the task is UNFINISHED, then restores other players and the dialogue
				// flag. m_taskIdWithNpc is reset only when the submit actually happens.
				HKGuanQiaPlay.GetInstance().RegistTrapCallback("CallBack", index =>
				{

                    HKDebug.Log("立新配置回调 index = "+index,"g","HKDEBUG");

					// Looks up the task captured at dialogue start when the callback fires, so
					// accept and submit go to the dialogue's own task.
					HKTaskObjective fixedTaskObjective = GetTaskById(tempObjective.m_taskId);
					switch (index)
					{
						case 0:
							{
								if (fixedTaskObjective != null)
								{
									if (fixedTaskObjective.m_taskState == HKTaskDefine.HKTaskState.CanAccept)
									{
										HKDebug.Log("Npc任务接取 " + tempObjective.m_taskId,"g","HKDEBUG");
										HKRequestManager.getInstance().TaskAccept(tempObjective.m_taskId);
									}
								}
								break;
							}
						case 1:
							{
								HKDebug.LogMagenta("现在任务id = " + m_taskIdWithNpc);
								Table_TaskModel hkTaskJsonData = HKTaskDataManager.GetInstance().GetDataById(m_taskIdWithNpc);
								if (hkTaskJsonData == null)
								{
									HKDebug.Log("找不到任务数据 id = " + m_taskIdWithNpc,"g","HKDEBUG");
									return;
								}

								//如果判定进入下一章节 展示章节界面
								bool enter = tempObjective.m_taskJsonData.IsEnterInatance();
								// Entering an instance records its chapter as current, closes and
								// bans the joystick panel, and broadcasts the chapter-change popup
								// with the instance id.
								if (enter)
								{
									m_openLayerOfQuick = true;
									int tempInstanceId = tempObjective.m_taskJsonData.instance_id;

									int chapterId = HKInstanceModelManager.GetInstance().GetInstanceModelById(tempInstanceId).chapter_id;
									HKApplicationDefine.CurrentChapterId = chapterId;

									HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
									
									HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
									HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HotFixKeyType.PopUpWindowsWithChapterChange, tempInstanceId);
								}
								break;
							}
						case 2:
							{
								HKGuanQiaPlay.GetInstance().ClearGuanQia();

								if (fixedTaskObjective != null)
								{
									if (fixedTaskObjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
									{
										HKDebug.Log("Npc任务接取任务进度提交。。。" + tempObjective.m_taskId,"g","HKDEBUG");
										m_taskIdWithNpc = 0;
										HKRequestManager.getInstance().TaskProgressSubmit(tempObjective.m_taskId);
									}
								}

								m_talkWithSomethingOfTask = false;
								//让其他所有玩家显示
								HKSpriteManager.GetInstance().ShowOrHideOtherPlayers(true, false);
								break;
							}
						case 3:
							{
								break;
							}
						default:
							{
								break;
							}
					}
				});

				//当前状态 关卡机关
				int trapId = tempObjective.m_taskJsonData.local_state_trigger_id[(int)tempObjective.m_taskState];
				if (trapId >= 0)
				{
				HKDebug.Log("加载机关 = " + trapId,"g","HKDEBUG");
					//机关id
					HKGuanQiaPlay.LordTrap(trapId);
				}

			}
		}
	}


	//此处的清楚时候 状态还在 请求删掉状态
	public void ClearTaskDataWithNpc()
	{
		// Frees the NPC dialogue slot so the next NpcDialogue call can adopt a new task id.
		m_taskIdWithNpc = 0;
	}

	#region 清空数据
	/// <summary>
	/// Drops every objective and the current task id, e.g. before the server resends the task list.
	/// </summary>
	public void ClearData()
	{
		m_taskDic.Clear();
        m_openLayerOfQuick = false;
		m_currentTaskId=0;
	}
	#endregion

	/// <summary>
	/// Every server task update passes through here. The objective is created if needed, the new
	/// state and progress are applied, the task is removed once finished or expired, and the
	/// windows are refreshed. The alert event is broadcast on every path out, including when the
	/// objective could not be created.
	/// </summary>
	public void UpdateTaskObjective(int _taskId, HKTaskDefine.HKTaskState _state, int _taskProgress)
	{
		HKDebug.Log("服务器下发任务id = " + _taskId,"g","HKDEBUG");
		//创建任务流任务实例

		AddTaskObjective(_taskId);

		HKTaskObjective newTaskObjective = HKTaskManager.GetInstance().GetTaskById(_taskId);
		if (newTaskObjective != null)
		{
			HKDebug.Log("服务器确认任务进度id = " + _taskId + " 状态= " + (int)_state,"g","HKDEBUG");
			newTaskObjective.UpdateData(_state, _taskProgress);

			// Finished and expired tasks are dropped both here and from the task data manager, so
			// later lookups by this id return null.
			if (newTaskObjective.m_taskState == HKTaskDefine.HKTaskState.FINISHED ||
			newTaskObjective.m_taskState == HKTaskDefine.HKTaskState.EXPIRED)
			{
				//从队列中删除任务
				m_taskDic.Remove(_taskId);

				//通知模块移除任务节点
				HKTaskDataManager.GetInstance().RemoveTaskData(_taskId);
			}

			HKTaskObjective mainTaskObjective = GetNewesTaskData();
			if (mainTaskObjective != null)
			{
				if (mainTaskObjective.m_taskJsonData.local_task_type == HKTaskDefine.HKTaskType.MainLine &&
				mainTaskObjective.m_taskState == HKTaskDefine.HKTaskState.CanAccept)
				{
					// A main-line task with neither giver nor receiver NPC has no one to accept it
					// from, so it is accepted automatically as soon as it becomes CanAccept.
					if (mainTaskObjective.m_taskJsonData.begin_npc_id == 0
					&&mainTaskObjective.m_taskJsonData.end_npc_id == 0)
					{
						HKRequestManager.getInstance().TaskAccept(mainTaskObjective.m_taskId);
					}
				}
			}

			GameObject taskNotifyMessage = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
			// With no tasks left, or no progress window open, only the alert is sent and the task
			// list window is not refreshed.
			if (HKTaskManager.GetInstance().m_taskDic.Count == 0 || taskNotifyMessage == null)
			{
				HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.EventKeyWord.UpdateAlertSH, 1);
				return;
			}

			HKTaskProgressWindow hkTaskProgressWindow = taskNotifyMessage.GetComponent<HKTaskProgressWindow>();
			if (hkTaskProgressWindow != null)
			{
				// In the main city the progress window updates only when CanRefreshProgress allows
				// it; in every other scene it always updates.
				if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
				{
					bool refreshProgress = CanRefreshProgress();
					if (refreshProgress)
					{
						hkTaskProgressWindow.UpdateProgress();
					}
				} 
				else
				{
					hkTaskProgressWindow.UpdateProgress();
				}
			}

			GameObject taskListGo = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.TaskListWindow, false);
			if (taskListGo != null)
			{
				HKTaskListWindow taskListWindow = taskListGo.GetComponent<HKTaskListWindow>();
				taskListWindow.RefreshList();
			}
		}
		HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.EventKeyWord.UpdateAlertSH, 1);
	}

	/// <summary>
	/// Opening the progress window in the main city clears m_currentTaskId, so the progress hooks
	/// stay idle until the next quick-task click.
	/// </summary>
	public void SetProgressWindow()
	{
		GameObject tempGo = OpenTaskProgressWindow();
		if (tempGo == null)
		{
			return;
		}
		HKTaskProgressWindow progressWindow = tempGo.GetComponent<HKTaskProgressWindow>();
		if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
		{
			m_currentTaskId = 0;
		}
		progressWindow.UpdateProgress();
	}

	#region 任务窗口
	/// <summary>
	/// Returns null in the guide scene, closing the window there, and also when the hero info
	/// window is not open. Otherwise the progress window is reparented under the hero window's
	/// right offset at a fixed position.
	/// </summary>
	public GameObject OpenTaskProgressWindow()
	{
		//进入引导关卡不打开任务进度界面
		if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKInstance_C5S5")
		{
			HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow, true);
			return null;
		}
		//取得主玩家信息界面
		GameObject mainHeroInfoWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
		GameObject taskProgressWindow = null;
		if (mainHeroInfoWindow != null)
		{
			//打开任务进度窗口
			taskProgressWindow = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
			HKHeroInfoWindow heroInfoWindow = mainHeroInfoWindow.GetComponent<HKHeroInfoWindow>();
			if (taskProgressWindow != null && heroInfoWindow != null)
			{
				heroInfoWindow.m_rightOffset.transform.localPosition = new Vector3(227,208,0);
				taskProgressWindow.transform.parent = heroInfoWindow.m_rightOffset;
				taskProgressWindow.transform.localScale = Vector3.one;
				taskProgressWindow.transform.localPosition = Vector3.zero;
			}
		}
		return taskProgressWindow;
	}
	#endregion
}
