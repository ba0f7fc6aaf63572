using UnityEngine;


public class HKTaskObjective_CollectNum : HKTaskObjective
{

    public HKTaskObjective_CollectNum(int _taskId) : base(_taskId)
    {
    }

    /// <summary>
    /// Writes the same progress to both the CollectKey entry and the PickUpCollectKey (cache) entry; the
    /// two always hold equal values after each call.
    /// </summary>
    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        if (m_taskProNumDic.ContainsKey((int)HKTaskDefine.KeyEnum.CollectKey))
        {
            m_taskProNumDic[(int)HKTaskDefine.KeyEnum.CollectKey] = _taskProgress;
        }
        else
        {
            m_taskProNumDic.Add((int)HKTaskDefine.KeyEnum.CollectKey, _taskProgress);
        }
        // The cache uses its own event key in a separate dictionary, so TaskProNum stays at one
        // for this type.
        if (m_cacheNumDic.ContainsKey((int)HKTaskDefine.KeyEnum.PickUpCollectKey))
        {
            m_cacheNumDic[(int)HKTaskDefine.KeyEnum.PickUpCollectKey] = _taskProgress;
        }
        else
        {
            m_cacheNumDic.Add((int)HKTaskDefine.KeyEnum.PickUpCollectKey, _taskProgress);
        }
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
