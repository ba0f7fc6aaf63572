/*
 * Rebuilds the daily task progress table from a full server snapshot, then refreshes the views
 * that depend on it. A fresh dictionary is assigned to HKTaskDailyDataManager before it is filled,
 * so the manager holds the same object the loop populates and any old entries are dropped. After
 * the loop, the manager's Init runs, an existing task list window is redrawn, and the Everyday
 * data-finished event is broadcast.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 日常任务数据下发
/// </summary>
public class C100821_TaskDailyData_Back
{
    public static void parseData()
    {
		Dictionary<int, HKTaskDailyData> dict = new Dictionary<int, HKTaskDailyData>();
		HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().taskDailyData = dict;
        int num = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < num; i++)
        {
            int taskId = HKNetCore.HKNetWorkMessageBack.ReadShort();
            int progress = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // Only a byte value of 1 counts as complete; any other value reads as not complete.
            bool isComplete = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1) ? true : false;

            HKTaskDailyData taskDailyDataModel = null;
			// A task id repeated in the same message overwrites the earlier entry's state and
			// count, so the last occurrence wins.
			if (dict.TryGetValue(taskId, out taskDailyDataModel))
            {
                taskDailyDataModel.isComplete = isComplete;
                taskDailyDataModel.count = progress;
            }
            else
            {
				taskDailyDataModel = new HKTaskDailyData(taskId);
                taskDailyDataModel.isComplete = isComplete;
                taskDailyDataModel.count = progress;
				dict.Add(taskId, taskDailyDataModel);
            }
        }
        HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().Init();
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TaskListWindow, false);
        if (win != null)
        {
            HKTaskListWindow taskListWindow = win.GetComponent<HKTaskListWindow>();
            if (taskListWindow != null)
            {
                taskListWindow.RefreshList();
            }
        }
        HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASK_UPDATE_STAR_OR_EVERYDAY_DATA_FINISH, HKTaskDefine.HKTaskType.Everyday);
    }
}
