/*
 * Groups spell-related enums with one static helper that turns a numeric slot index into a
 * shortcut key, logging an error through HKDebug when the index is out of range.
 */
using System;

public class HKSpellDefine
{
    /// <summary>
    /// 技能攻击类型
    /// </summary>
    public enum SpellAttackType
    {
        /// <summary>
        /// Values are explicit and not contiguous: 2 and 3 are left unassigned, so casting those
        /// integers gives no named member.
        /// </summary>
        Physics = 0, //(用于点攻击)
        KeyFrame = 1,

        /// <summary>
        /// 带有子弹型的物理技能
        /// </summary>
        Bullet = 4,

        /// <summary>
        /// 第一个技能，
        /// </summary>
        Mother = 5,

        /// <summary>
        /// 投掷类型技能使用
        /// </summary>
        Interval = 6,
    }

    /// <summary>
    /// 攻击效果类型
    /// </summary>
    public enum SpellDamType
    {
        Normal = 0,   //普通攻击效果
        Critical = 1  //暴击攻击效果
    }

    public enum AttackRangeType
    {
        Point = 0,    //点攻击型
        Line = 1,     //指向型 
        Sector = 2,    //扇形 
        Round = 3         //圆形范围                                 

    }

    public enum AttackStageType
    {
        Start = 0,  //攻击开始
        Hit = 1   //打击阶段

    }

    public enum HKSpellTrigger
    {
        Attack = 0,
        Time = 1,
    }

    public enum SpellShortKey
    {
        NormalAttack,
        Roll,
        Spell01,
        Spell02,
        Spell03,

        /// <summary>
        /// None is last, so its implicit value is 5; it is also what TranslateIndexToShortKey
        /// returns for an unmatched index.
        /// </summary>
        None
    }

    /// <summary>
    /// Static and mutable, so a single value is shared by all code in the process.
    /// </summary>
    public static int NEXT_TRANSLATE_ID = 0;

    /// <summary>
    /// Maps index 1 to NormalAttack and 2 to Roll; 3 to 5 and 6 to 8 both map onto the three spell
    /// keys in order, so 4 and 7 each give Spell02. Index 0, negative values and anything above 8
    /// log an error and return None instead of throwing.
    /// </summary>
    public static SpellShortKey TranslateIndexToShortKey(int _index)
    {
        switch (_index)
        {
            case 3:
            case 6:
                return SpellShortKey.Spell01;
            case 4:
            case 7:
                return SpellShortKey.Spell02;
            case 5:
            case 8:
                return SpellShortKey.Spell03;
            case 1:
                return SpellShortKey.NormalAttack;
            case 2:
                return SpellShortKey.Roll;
            default:
                HKDebug.Error("快捷键转换制定错误");
                return SpellShortKey.None;
        }
    }

    public enum SpellPlayStage
    {
        A1,

        A2,

        A3,

        AttackKeyStage,

        None
    }

    public enum HitMoveType
    {
        Hit = 0,     //普通受击
        Hit_Back = 1,//后仰
        Hit_Down = 2 //倒地
    }

    /// <summary>
    /// Only this enum and none of the others in the class is marked Serializable.
    /// </summary>
    [Serializable]
    public enum SpellHitDirection
    {
        source_front = 0,   //攻击者身前
        target_back = 1,    //被攻击者身后
    }

    public enum SpellStageType
    {
        Spell_Start = 0,    //技能开始
        Spell_End = 1,       //技能结束
        Spell_CD = 2,        //技能进入cd
    }

    public enum SpellIntervalTimeType
    {
        SpellStartAndEnd = 0,    //技能开始和结束
        CustomTime = 1,
    }

    public enum QteStyles
    {
        TouchScreenOfSoon = 0,
    }

    /// <summary>
    /// Values 0 to 2 are the male trees and 3 to 5 the female trees, in matching order, so adding 3
    /// moves from a male tree to its female counterpart.
    /// </summary>
    public enum SkillTreeType
    {
        ManHero = 0,
        ManEling = 1,
        ManShengling = 2,
        WomanHero = 3,
        WomanEling = 4,
        WomanShengling = 5,
    }
}
