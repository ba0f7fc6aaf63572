/*
 * Applies one daily task progress change to the dictionary that C100821_TaskDailyData_Back
 * installed on HKTaskDailyDataManager, and shows reward tips when a known task first becomes
 * complete. Unknown ids are added as new entries without tips. Afterwards it redraws the task list
 * window only when it is active on the Everyday tab, rechecks the carnival tip and view for tasks
 * with a non-zero welfare_day, and broadcasts the Everyday data-finished event.
 */
using System.Collections.Generic;

/// <summary>
/// 日常任务刷新
/// </summary>
public class C100822_TaskDailyUpdate_Back
{
    public static void parseData()
    {
    	// The dictionary must already exist, so this update depends on the full snapshot having
    	// been handled first.
    	Dictionary<int, HKTaskDailyData> dict = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().taskDailyData;
    
        int taskId = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int progress = HKNetCore.HKNetWorkMessageBack.ReadInt();
        bool isComplete = (HKNetCore.HKNetWorkMessageBack.ReadSbyte() == 1);

        HKTaskDailyData taskDailyDataModel = null;
        if (dict.TryGetValue(taskId, out taskDailyDataModel))
        {
			// Tips are shown only on the false-to-true transition, so a repeated complete update
			// for the same task shows nothing.
			if( isComplete && taskDailyDataModel.isComplete == false ) 
			{
				List<KeyValuePair<int, int>> itemRewardList = new List<KeyValuePair<int, int>>();
				
				List<KeyValuePair<int, int>> itemList;
				int occupation = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
				// Reward lists are looked up under key -1 and under the hero's occupation, and
				// both are shown when present. For example, with occupation 2 the keys tried are
				// -1 and then 2.
				int[] keyArr = new int[]{-1, occupation};
				foreach(int key in keyArr)
				{
                    if (taskDailyDataModel.model.rewardItemDict.TryGetValue(key, out itemList))
					{
                        foreach (KeyValuePair<int, int> itemData in itemList)
						{
							
							HKItemDataBase itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemData.Key);
							// Reward items with no item data are skipped.
							if( itemBase == null )
								continue;

                            // Stone items use a separate coloring helper for their name;
                            // everything else uses the general one with the same message format.
                            if (itemBase.kind == HKItemDefine.ItemKind.Stone)
							{
                                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("获得 {0} x [77e8ef]{1}[-]", HKItemDefine.ColoringWidthGradeFontColor_Stone_str(itemBase.name_i18n, (byte)itemBase.grade), "[77e8ef]" + itemData.Value + "[-]"), false);
							}
							else
							{
                                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("获得 {0} x [77e8ef]{1}[-]", HKItemDefine.ColoringWidthGradeFontColor_str(itemBase.name_i18n, (byte)itemBase.grade), "[77e8ef]" + itemData.Value + "[-]"), false);
							}
						}
					}
				}
			}

            // State and count are stored only after the tips, because the check above compares
            // against the old completion flag.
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
        HKTaskListWindow taskListWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTaskListWindow>(HKUIDefine.WindowType.TaskListWindow, false);
		// The window is updated only when it exists, is active in the hierarchy and is showing the
		// Everyday list.
		if (taskListWin != null 
			&& taskListWin.gameObject.activeInHierarchy && taskListWin.currStyle == HKTaskDefine.HKTaskType.Everyday) {
            taskListWin.UpdateTaskDailyData();
        } 


        //刷新每日活动（狂欢福利）
        HKCarnivalWindow carnivalWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCarnivalWindow>(HKUIDefine.WindowType.CarnivalWindow, false);
        // The carnival tip is rechecked whenever the window object exists, but the view itself is
        // refreshed only when it is active.
        if (taskDailyDataModel != null
            && taskDailyDataModel.model.welfare_day != 0
            && carnivalWin != null)
        {
            //回写红点信息
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckCarnivalShowTip();

            if (carnivalWin.gameObject.activeInHierarchy)
            {
                carnivalWin.RefreshData();
            }
        }

        HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASK_UPDATE_STAR_OR_EVERYDAY_DATA_FINISH, HKTaskDefine.HKTaskType.Everyday);
    }
}
