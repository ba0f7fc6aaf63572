/*
 * Holds the task table in memory, keyed by task id, filled from the task config asset and then
 * patched at runtime. LoadAllTaskData rebuilds the dictionary, links each task to its predecessor
 * and then fires the caller's callback. AddTaskData and RemoveTaskData change single entries, and
 * ClearNetData drops every Movement-type entry. GetDataById reads the same dictionary, so it sees
 * whatever the last load or patch left there.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKTaskDataManager : HKSingletonMonoBehaviour<HKTaskDataManager>
{
    public Dictionary<int, Table_TaskModel> taskDataDic = new Dictionary<int, Table_TaskModel>();

	public readonly int m_bianShenWithTask = 10001;
	public readonly int m_autoFightWithTask = 1005;

	//加载完成数据回调
	public delegate void LoadTaskDataFinishHandle();
    /// <summary>
    /// 加载所有任务的静态数据
    /// </summary>
    /// <param name="_loadSpellFinish"></param>
    public void LoadAllTaskData(System.Action _loadSpellFinish)
    {
        // With no task table configured the method returns before clearing anything and never
        // invokes the callback, so a caller waiting on it gets no signal.
        if (string.IsNullOrEmpty(HKResConfig.TableTask))
        {
            return;
        }

        taskDataDic.Clear();

        // The config loader is tried first and the asset under Resources is the fallback; loading
        // stops only when both yield null, and the dictionary is then left empty.
        HKTableTaskModel table_TaskModel = HKResLoad.GetInstance().LoadConfig("task") as HKTableTaskModel;
        if (table_TaskModel == null)
        {
            table_TaskModel = Resources.Load<HKTableTaskModel>("DataBaseTables/task");
        }
        if (table_TaskModel == null)
        {
            HKDebug.Log("无法加载任务对象");
            return;
        }
        foreach (Table_TaskModel _node in table_TaskModel.Datas)
        {
            _node.local_target_type = (HKTaskDefine.HKTargetType)_node.target_type;
            _node.local_task_type = (HKTaskDefine.HKTaskType)_node.task_type;
            _node.SetLocalData();
            // Dictionary.Add throws on a repeated id, so the table must hold unique ids.
            taskDataDic.Add(_node.id, _node);
        }

        // A second pass is needed because a task's next ids can point to tasks later in the table,
        // and every node must already be in the dictionary. If two tasks list the same next id,
        // the one later in Datas writes premise_task_id last and wins.
        foreach (Table_TaskModel _node in table_TaskModel.Datas)
        {
            for (int i = 0; i < _node.local_next_ids.Count; i++)
            {
                if (taskDataDic.ContainsKey(_node.local_next_ids[i]))
                {
                    Table_TaskModel nextTask = taskDataDic[_node.local_next_ids[i]];
                    if (nextTask != null)
                    {
                        nextTask.premise_task_id = _node.id;
                    }
                }
            }
        }

        SortTaskDic();
        if (_loadSpellFinish != null)
        {
            _loadSpellFinish();
        }
    }


    public void SortTaskDic()
    {
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public Table_TaskModel GetDataById(int _id)
    {
        foreach (KeyValuePair<int, Table_TaskModel> keyValuePair in taskDataDic)
        {
            if (keyValuePair.Key == _id)
            {
                return keyValuePair.Value;
            }
        }
        HKDebug.LogOrange("没有找到任务数据id = " + _id);
        return null;
    }

    /// <summary>
    /// 移除数据
    /// </summary>
    /// <param name="_id"></param>
    public void RemoveTaskData(int _id)
    {
        // Only Movement-type tasks are removed; an existing id of any other type is kept without a
        // log, and only an unknown id is logged.
        if (taskDataDic.ContainsKey(_id))
        {
            Table_TaskModel task = taskDataDic[_id];
            if (task.local_task_type == HKTaskDefine.HKTaskType.Movement)
            {
                taskDataDic.Remove(_id);
            }
        }
        else
        {
            HKDebug.LogMagenta("试图移除非活动任务数据 id = " + _id);
        }
    }

    public void AddTaskData(Table_TaskModel _baseData)
    {
        // An existing id is overwritten rather than rejected, so adding the same id twice keeps
        // the newer object.
        if (!taskDataDic.ContainsKey(_baseData.id))
        {
            taskDataDic.Add(_baseData.id, _baseData);
        }
        else
        {
            taskDataDic[_baseData.id] = _baseData;
        }
        HKDebug.Log("添加新的活动事件 = " + _baseData.id);
    }


    /// <summary>
    /// 清理掉服务器下发的任务数据
    /// </summary>
    public void ClearNetData()
    {
        // Keys are copied to an array first because removing from a Dictionary while enumerating
        // it throws.
        int[] taskKeys = taskDataDic.Keys.ToArray();
        for (int i = 0; i < taskKeys.Length; i++)
        {
            int _id = taskKeys[i];
            Table_TaskModel _model = taskDataDic[_id];
            if (_model.local_task_type == HKTaskDefine.HKTaskType.Movement)
            {
                taskDataDic.Remove(_id);
            }
        }
    }
}
