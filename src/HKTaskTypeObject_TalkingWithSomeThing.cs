/// <summary>
/// Update overwrites only the task state and overall progress; the per-key progress dictionaries
/// are left untouched.
/// </summary>
public class HKTaskTypeObject_TalkingWithSomeThing : HKTaskObjective
{
    public HKTaskTypeObject_TalkingWithSomeThing(int _taskId) : base(_taskId)
    {

    }

    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
