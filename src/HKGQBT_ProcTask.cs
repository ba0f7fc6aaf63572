/*
 * A counted branch task. ToParam reads the target count from otherParam, AddProc raises the
 * counter and finishes the task once it reaches the target, and GetInfo shows the current and
 * target counts, or a completed label.
 */
using UnityEngine;

/// <summary>
/// 进度型支线任务
/// </summary>
public class HKGQBT_ProcTask : HKGQBranchTaskTriggerBase
{
    public override void ToParam(string _param)
    {
        base.ToParam(_param);
        int parsedMax = -1;
        // If otherParam is not an integer, the task ends at once as a normal finish and never
        // waits for progress.
        if(int.TryParse(myParam.otherParam, out parsedMax))
        {
            procMax = parsedMax;
            procIndex = 0;
        }
        else
        {
            HKDebug.Error(" 事件：" + myParam.title + "解析错误.直接让他完成了" , HKDebug.LogLevel.HKDEBUG);
            //连参数都解析错了就直接结束了这个支线事件
            Quit(GQBranchTaskFinishType.NormalFinish);
        }
    }

    public override string GetInfo()
    {
        // A target of 0 or less shows as completed right away.
        if (procIndex >= procMax)
        {
            return myParam.info + " 已完成";
        }
        return "[7EADB8]" + myParam.info + " [c7e8ef]"+ procIndex + "[2fdcd6] / [-]" + procMax;

    }

    public override void AddProc()
    {
        procIndex++;
        if (procIndex >= procMax)
        {
            Quit(GQBranchTaskFinishType.NormalFinish);
        }
        HKDebug.Log("任务:" + GetTitle() + "进度:" + procIndex + "/" + procMax, HKDebug.LogLevel.green);
    }

    private int procMax;
    private int procIndex;
}
