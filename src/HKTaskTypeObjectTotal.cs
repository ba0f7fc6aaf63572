/// <summary>
/// Update overwrites only the task state and overall progress, adding nothing to the per-key
/// dictionaries.
/// </summary>
public class HKTaskTypeObjectTotal : HKTaskObjective
{
    public HKTaskTypeObjectTotal(int _taskId) : base(_taskId)
    {

    }

    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
