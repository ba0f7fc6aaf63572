/*
 * Gathers the shared event names and numeric event ids, plus BaseEvent subclasses that carry
 * payloads for property, hero and fight events. Each payload class has setters that return the
 * same instance, so an event can be built and filled in one expression. For example, new
 * Commond_HeroInjured(Hero.Injured).SetInjuredNumber(10) yields an event whose injuredNumber is
 * 10.
 */
using jaldatec.events;

public class HKGlobleEventDefine
{
    #region  公共事件

    // 加载场景文字

    public const string LoadingSceneEnter = "LoadingSceneEnter";

    /// <summary>
    /// String keys such as these can be passed to HKEventController's send and listen methods.
    /// </summary>
    public const string SceneLoadEnd = "SceneLoadEnd";

    public const string ProjectorShow = "ProjectorShow";

    #endregion

    #region  公共事件id (HKEventSystem.broadcastEvent)

    public const int OPEN_WINDOW = 1019;            //打开功能窗口(参数 HKModuleDefine.moduleType)
    public const int ENTER_SCENE = 1028;            //选中副本(参数 副本id)
    public const int NPC_CLICKED = 1093;            //寻路到npc(参数 { npcId, NavToNpcType })
    public const int DUNGEON_OPEN_LAYER = 1118;     //地牢打开层(参数 层名)
    public const int sprite_bloodchange = 1201;     //精灵掉血(参数 { HKSpriteData, 伤害 })

    // 队伍类型 (HKTeamListNetData.teamType)
    public const int TEAM_WORLD_BOSS = 1;           //泰坦远征
    public const int TEAM_GUILD_BOSS = 2;           //炼狱秘境
    public const int TEAM_RIFT = 3;                 //时空裂隙

    #endregion

    #region  公共属性变化

    /// <summary>
    /// Enum values like this one are what the payload constructors below take as p_type.
    /// </summary>
    public enum Property
    {
        // 属性改变通知
        Chagne = 0,
    }

    /// <summary>
    /// Carries a changed value: its key, old and new values of type T, and an int hash code. Every
    /// field stays at its default until its setter is called.
    /// </summary>
    public class Commond_Property<T> : BaseEvent
    {
        public string key;

        public T oldValue;

        public T newValue;

        /// <summary>
        /// Set only through SetHashCode; nothing in this class computes it.
        /// </summary>
        public int hashCode;

        public Commond_Property(System.Enum p_type, params object[] p_args) : base(p_type, p_args)
        {
        }

        /// <summary>
        /// Each setter assigns one field and returns this, so calls can be chained in any order.
        /// </summary>
        public Commond_Property<T> SetKey(string _key)
        {
            this.key = _key;
            return this;
        }

        public Commond_Property<T> SetOldValue(T _old)
        {
            this.oldValue = _old;
            return this;
        }

        public Commond_Property<T> SetNewValue(T _new)
        {
            newValue = _new;
            return this;
        }

        public Commond_Property<T> SetHashCode(int _hashCode)
        {
            this.hashCode = _hashCode;
            return this;
        }
    }

    #endregion

    #region 主角

    public enum Hero
    {
        // 受伤
        Injured = 0,
    }

    /// <summary>
    /// Payload for a hero injury, with the amount in injuredNumber, which is 0 until set.
    /// </summary>
    public class Commond_HeroInjured : BaseEvent
    {
        public int injuredNumber;

        public Commond_HeroInjured(System.Enum p_type, params object[] p_args) : base(p_type, p_args)
        {
        }

        public Commond_HeroInjured SetInjuredNumber(int _value)
        {
            this.injuredNumber = _value;
            return this;
        }
    }
    #endregion

    #region 战斗
    public enum Fight
    {
        // 释放技能
        ServerSpriteExecuteSpell = 0,
    }

    /// <summary>
    /// Payload for a spell cast, carrying source and target type and id plus the skill id. All five
    /// ints are 0 unless their setter is called.
    /// </summary>
    public class Commond_ServerSpriteExecuteSpell : BaseEvent
    {
        public int sourceType;
        public int sourceId;
        public int skillId;
        public int targetType;
        public int targetId;
        
        public Commond_ServerSpriteExecuteSpell(System.Enum p_type, params object[] p_args) : base(p_type, p_args)
        {
        }

        public Commond_ServerSpriteExecuteSpell SetSourceType(int _value)
        {
            this.sourceType = _value;
            return this;
        }

        public Commond_ServerSpriteExecuteSpell SetSourceId(int _value)
        {
            this.sourceId = _value;
            return this;
        }

        public Commond_ServerSpriteExecuteSpell SetSkillId(int _value)
        {
            this.skillId = _value;
            return this;
        }

        public Commond_ServerSpriteExecuteSpell SetTargetType(int _value)
        {
            this.targetType = _value;
            return this;
        }

        public Commond_ServerSpriteExecuteSpell SetTargetId(int _value)
        {
            this.targetId = _value;
            return this;
        }
    }
    #endregion
}
