using UnityEngine;


public class HKTaskObjective_KillNum : HKTaskObjective
{

    public HKTaskObjective_KillNum(int _taskId) : base(_taskId)
    {

    }

    /// <summary>
    /// Stores progress under the KillKey key, adding it on first call and overwriting afterwards,
    /// so the dictionary holds one entry at most.
    /// </summary>
    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        if (m_taskProNumDic.ContainsKey((int)HKTaskDefine.KeyEnum.KillKey))
        {
            m_taskProNumDic[(int)HKTaskDefine.KeyEnum.KillKey] = _taskProgress;
        }
        else
        {
            m_taskProNumDic.Add((int)HKTaskDefine.KeyEnum.KillKey, _taskProgress);
        }
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
