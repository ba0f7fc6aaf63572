/*
 * Keeps the single active in-level branch task and its task window as static state. SetTask parses
 * a JSON parameter into a trigger and sets the trigger's finish callback to clear the active task.
 * For timed tasks it also starts a repeating one-second refresh, then it opens the task window.
 * AddProc passes progress to the trigger and redraws the window. Each refresh reads the title,
 * info and remaining time from the trigger and sends them to the window.
 */
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 关卡内支线任务系统
/// </summary>
public class HKGQBranchTaskManager {


    private static HKGQBranchTaskTriggerBase currentTrigger = null;

    private static HKGuanQiaTaskWindow taskWindow;

    /// <summary>
    /// Maps a task type to a new trigger. None and any type not listed return null, which SetTask
    /// reports as an error.
    /// </summary>
    public static HKGQBranchTaskTriggerBase GetTaskInstance(HKGQBranchTaskTriggerBase.GQBranchTaskType _type)
    {
        switch (_type)
        {
            case HKGQBranchTaskTriggerBase.GQBranchTaskType.NormalTask:
                return new HKGQBT_NormalTrigger();
            case HKGQBranchTaskTriggerBase.GQBranchTaskType.ProcTask:
                return new HKGQBT_ProcTask();
            default:
                return null;
        }
    }

    /// <summary>
    /// Shared handle for the repeating refresh timer. The finish callback of a timed task cancels
    /// it.
    /// </summary>
    private static vp_Timer.Handle handle = new vp_Timer.Handle();
    private static void UpdateInfo()
    {
        if(currentTrigger == null || taskWindow == null)
        {
            return;
        }

        string title = currentTrigger.GetTitle();
        string info = currentTrigger.GetInfo();
        // For timed tasks this call also advances the elapsed time and may call Quit, which runs
        // the finish callback and sets currentTrigger to null.
        int time = currentTrigger.GetSurplusTime();

        // Checked again because the GetSurplusTime call above can end the task and clear
        // currentTrigger.
        if (currentTrigger == null)
        {
            return;
        }
        if (currentTrigger.isLimitTime)
        {
            taskWindow.SetInfo(title, info, time);
        }
        else
        {
            taskWindow.SetInfo(title, info);
        }
        HKDebug.Log(title + ":" + info + "剩余" + time, HKDebug.LogLevel.green);
    }

    public static void AddProc()
    {
        if (currentTrigger != null)
        {
            currentTrigger.AddProc();
            UpdateInfo();
        }
    }


    public static void SetTask(string _param)
    {
        HKGQBranchTaskTriggerBase.GQBranchTaskType type = HKGQBranchTaskTriggerBase.GetTypebyParam(_param);
        currentTrigger = GetTaskInstance(type);

        if (currentTrigger == null)
        {
            HKDebug.Error("看到联系小刚，配置了未知的任务类型:" + type, HKDebug.LogLevel.HKDEBUG);
            return;
        }

        currentTrigger.ToParam(_param);
        currentTrigger.Init((result) =>
         {
             HKDebug.Log("事件因为原因:" + result.ToString() + "结束了", HKDebug.LogLevel.green);
             UpdateInfo();
             if (currentTrigger.isLimitTime)
             {
                 handle.Cancel();
             }
             currentTrigger = null;
         });
        //把计时刷新单独拎出来，以免有交互影响
        if (currentTrigger.isLimitTime)
        {
            // Delay 0, repeat without end (-1) every 1 second, bound to handle so the finish
            // callback can cancel it.
            vp_Timer.In(0, () =>
            {
                UpdateInfo();
            }, -1, 1f,handle);
        }

        //CreateWindow
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuanQiaTaskWindow);
        // The window component is cached only the first time; later calls keep the first
        // reference.
        if (win != null && taskWindow == null)
        {
            taskWindow = win.GetComponent<HKGuanQiaTaskWindow>();
        }
        //如果之前没有这个窗口，也不会显示出来.等待事件唤醒
        //如果已经有了这个窗口，就可以刷新一下内容
        UpdateInfo();
        HKDebug.Log("设置了任务：" + currentTrigger.GetTitle() + "内容：" + currentTrigger.GetInfo(), HKDebug.LogLevel.green);
    }

}
