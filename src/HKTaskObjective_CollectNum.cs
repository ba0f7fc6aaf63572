using UnityEngine;


public class HKTaskObjective_CollectNum : HKTaskObjective
{

    public HKTaskObjective_CollectNum(int _taskId) : base(_taskId)
    {
    }

    /// <summary>
    /// Writes the same progress to both the COLLECTNUM entry and the COLLECTNUM_CACHE entry; the
    /// two always hold equal values after each call.
    /// </summary>
    public override void UpdateData(HKTaskDefine.HKTaskState _state, int _taskProgress)
    {
        if (m_taskProNumDic.ContainsKey((int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM))
        {
            m_taskProNumDic[(int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM] = _taskProgress;
        }
        else
        {
            m_taskProNumDic.Add((int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM, _taskProgress);
        }
        // The cache uses its own event key in a separate dictionary, so TaskProNum stays at one
        // for this type.
        if (m_cacheNumDic.ContainsKey((int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM_CACHE))
        {
            m_cacheNumDic[(int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM_CACHE] = _taskProgress;
        }
        else
        {
            m_cacheNumDic.Add((int)HKTaskDefine.HKTASK_EVENT.COLLECTNUM_CACHE, _taskProgress);
        }
        m_taskState = _state;
        m_progress = _taskProgress;
    }
}
