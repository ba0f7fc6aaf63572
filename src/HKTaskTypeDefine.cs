/// <summary>
/// 任务类型定义
/// </summary>
public class HKTaskTypeDefine
{
    /// <summary>
    /// npc身上的任务类型 (HKTaskManager.GetTaskObjectiveByNpcId 的 _taskType): 1 主线, 0 非主线
    /// </summary>
    public class NpcTaskType
    {
        public const int TaskBegin = 1;     //任务对话1: 主线
        public const int TaskIng = 0;       //任务对话2: 非主线
    }
}
