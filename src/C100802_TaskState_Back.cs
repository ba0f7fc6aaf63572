/// <summary>
/// 更新进度
/// </summary>
public class C100802_TaskState_Back
{
    public C100802_TaskState_Back()
    {
    }
    /// <summary>
    /// Reads one objective update (short id, state byte, int progress) and applies it through the
    /// same UpdateTaskObjective call that C100801_TaskData_Back makes per entry. The state byte is
    /// cast directly to HKTaskState.
    /// </summary>
    public static void parseData()
    {
        int targetId = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int state = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int progress = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().UpdateTaskObjective(targetId, (HKTaskDefine.HKTaskState)state, progress);
        HKDebug.LogBlue("任务状态返回 100802 tempId = " + targetId + " tempstate " + state + " 任务进度= " + progress);
    }
}
