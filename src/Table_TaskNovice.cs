/*
 * Holds one novice-task row. Its first twelve fields match the syncFields of
 * HKTableTaskNoviceModel, which stores these rows, while the m_ fields hold client-side state that
 * is not in that list. Rows key on id through PRIMARY_KEY and LUID.
 */
using System;
using UnityEngine;

[Serializable]
public class Table_TaskNovice : HKDataModelInterface
{
    /// <summary>
    /// 任务状态枚举
    /// </summary>
    public enum TaskNoviceState { 
        Unlock,//未解锁
        ToDo,//未完成
        NoGetReward,//未领取奖励
        Finish//完成
    }

	#region model
		public int id;
		public int constraint;
		public int task_force;
		public int task_type;
		public string task_name_i18n;
		public string task_desc_i18n;
		public int trigger_type;
		public int trigger_level;
		public int trigger_task_id;
		public int guide_id;
		public int add_gold;
		public int add_diamond;

    /// <summary>
    /// 强制新手
    /// </summary>
    public bool m_force;
    /// <summary>
    /// 是否约束任务
    /// </summary>
    public bool m_isConstraint;
    //任务状态
    public TaskNoviceState m_taskState;

    /// <summary>
    /// 是否已完成指引
    /// </summary>
    public bool m_guided;//是否已完成指引
                            
    #endregion

    #region HKDataModelInterface implementation
    
    public int PRIMARY_KEY
    {
        get{ return id; }
        set{ id = value; }
    }

    public int ASSIST_KEY
    {

        get;
        set;
    }
    
    /// <summary>
    /// The setter discards its value; LUID always mirrors id.
    /// </summary>
    public string LUID
    {
        get{ return id.ToString();}
        set {}
    }

    /// <summary>
    /// Returns false for every field name and value.
    /// </summary>
    public bool CompatibleLocalFiled (string _filedName, object _fieldValue)
    {
        return false;
    }
    
    #endregion
}
