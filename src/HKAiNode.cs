/*
 * Base class for AI behaviour nodes owned by one sprite logic object. A node holds a NodeState
 * that subclasses update through currentNodeState and return from Process. Groups read
 * IsCompletion and HasFailure to decide when to finish and pop a node. Enter and Finish bracket a
 * node's life; here they, like the state setter, only write debug logs when HKAi_Behavior.isDebug
 * is set.
 */
using UnityEngine;

public class HKAiNode
{
	public enum NodeState
	{
		Idle,
		Active,
		Completion,
		Failed,
		// Names some nodes use for their first tick: the state a new node starts in.
		Wait = Idle,
		Invalid = Idle
	}

    public struct HKAINODENAMES
    {
        public const string None = "未命名节点";
        public const string Battle = "组合：战斗行为";
        public const string Idle = "节点：默认未装配节点";
        public const string MoveToPos = "节点：移动到坐标";
        public const string MoveToHero = "组合：靠近玩家目标";
        public const string Linger = "组合：徘徊";
        public const string  Translation="节点：看向目标平移";
        public const string NormalAttack = "组合：普通攻击";
        public const string Back = "节点：退后";
        public const string SkillToPos = "节点：技能移动到某地";
        public const string PlaySkill = "节点：释放一个技能";
        public const string BraveBattle = "组队:勇敢战斗";
        public const string StaticBattle = "节点：原地攻击";
        public const string FllowTarget = "节点：紧紧跟随";
        public const string HeroPVP = "组合：英雄pvp";
        public const string SpritePVP = "组合：精灵pvp";
        public const string FightMove = "组队：战术移动(A过去)";
    }

   public HKSpriteL ownerL;    
		
	/// <summary>
	/// Starts at the enum default, Idle, so a fresh node reports IsIdle until its state is changed.
	/// </summary>
	private NodeState nodeState;

    public HKAiNode(	HKSpriteL _spriteMonsterL)
	{
        // With a null owner the error is logged and ownerL stays null.
        if (_spriteMonsterL == null)
        {
            HKDebug.Error("传入的怪物逻辑是空的。", "HKDEBUG");
            return;
        }
	    ownerL = _spriteMonsterL;
	}

    /// <summary>
    /// 当前节点的状态
    /// </summary>
    public NodeState currentNodeState
	{
		get
		{
			return nodeState;
		}
		set
		{
			// Every assignment passes through here, so each change is logged in debug mode;
			// HKAiGroupNode compares before assigning to avoid repeat logs.
			nodeState = value;
            if (HKAi_Behavior.isDebug)
            {
                HKDebug.Log(string.Format("【{0}】{1}状态改变成为:【{2}】",ownerL.Data.m_name_i18n, GetName(), value), "g", "HKDEBUG");
            }
			
		}
	}

	public bool IsIdle
	{
		get
		{
			return currentNodeState == NodeState.Idle;
		}
	}

	public bool IsActive
	{
		get
		{
			return currentNodeState == NodeState.Active;
		}
	}

	public bool IsCompletion
	{
		get
		{
			return currentNodeState == NodeState.Completion;
		}
	}

	public bool HasFailure
	{
		get
		{
			return currentNodeState == NodeState.Failed;
		}
	}

	public virtual string GetName()
	{
		return HKAINODENAMES.None;
	}

	/// <summary>
	/// 处理逻辑
	/// </summary>
	/// <returns>The process.</returns>
	public virtual NodeState Process()
	{
		// The default reports the stored state unchanged; HKAi_Back sets currentNodeState first
		// and then returns this.
		return currentNodeState;
	}


	/// <summary>
	/// 进入逻辑
	/// </summary>
	public virtual void Enter()
	{ 
        if (HKAi_Behavior.isDebug)
        {
            HKDebug.Log(ownerL.Data.m_name_i18n + "进入节点:【" + GetName() + "】", "y", "AI");
        }
		
	}

	/// <summary>
	/// 离开逻辑
	/// </summary>
	public virtual void Finish()
	{
        if (HKAi_Behavior.isDebug)
        {
            HKDebug.LogBlue(ownerL.Data.m_name_i18n + "退出节点:【" + GetName() + "】,当前状态：" +currentNodeState, "AI");            
        }
        
    }
	  
	/// <summary>
	/// 设置该节点的信息
	/// </summary>
    public virtual bool HandMeesage(string _msg)
	{
		// Accepts every message by default and does nothing with it.
		return true;
	}

    /// <summary>
    /// 打印树
    /// </summary>
    public virtual void PrintTree(string _title="")
    {
		HKDebug.Log(_title+GetName(), "g", "HKDEBUG");
    }

    /// <summary>
    /// ai逻辑调试运行输出
    /// </summary>
    /// <param name="_str"></param>
    public void Log(string _str)
    {
        if (HKAi_Behavior.isDebug)
        {
            HKDebug.LogBlue(_str,"AI:"+ownerL.Data.m_name_i18n);
        }
    }
}
