/// <summary>
/// On update, only the given state and overall progress are stored; no per-key progress entries are
/// kept.
/// </summary>
public class HKTasObjectTotal_Dic : HKTaskObjective
{
    public HKTasObjectTotal_Dic(int _taskId) : base(_taskId)
    {

    }

    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
