using System.Collections.Generic;

/// <summary>
/// Base record for one task: id, state, overall progress and per-event progress keyed by the int
/// value of an HKTaskDefine.KeyEnum. Subclasses decide which keys they fill.
/// </summary>
public class HKTaskObjective
{
    public int m_taskId;                                        // 任务序列号
    public int m_progress;                                      // 任务进度

    public Dictionary<int, int> m_taskProNumDic = new Dictionary<int, int>();       // 任务各项目完成进度字典
    public Dictionary<int, int> m_cacheNumDic = new Dictionary<int, int>();         // 缓存完成进度字典
    public Table_TaskModel m_taskJsonData;                                          // 任务模板数据
    public HKTaskDefine.HKTaskState m_taskState;                                    // 任务状态
    public bool isCommit;                                                           // 是否已提交
    public bool m_showBlinkEffect = true;//显示闪烁效果
    public HKTaskObjective(int _taskId)
    {
        m_taskId = _taskId;
        // Template data is looked up once here, so it reflects the table as loaded when the
        // objective is built.
        m_taskJsonData = HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(m_taskId);
        // Every new objective starts as CanAccept until UpdateData sets a state.
        m_taskState = HKTaskDefine.HKTaskState.CanAccept;
    }

    /// <summary>
    /// 任务进度项目数量
    /// </summary>
    public int TaskProNum()
    {
        // Counts keys, not progress; an objective whose UpdateData never adds a key reports zero.
        return m_taskProNumDic.Count;
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public virtual void UpdateData(HKTaskDefine.HKTaskState _state, int __taskProgress)
    {
        
    }
}
