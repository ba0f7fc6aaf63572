/*
 * A branch task that finishes normally on its first progress call.
 */
using UnityEngine;

/// <summary>
/// 泛用型支线任务
/// </summary>
public class HKGQBT_NormalTrigger : HKGQBranchTaskTriggerBase
{
    public override void AddProc()
    {
        //进度直接完成了
        Quit(GQBranchTaskFinishType.NormalFinish);
    }
}
