/*
 * Collects sprite-related enums, model path constants and static helpers that convert between
 * element types and player transformation states, and from a state to resource paths and a class
 * name. The element and state enums use different numbers for the same element, so every
 * conversion matches members by name inside a switch rather than casting. States with no mapping
 * give HKElementDefine.None, HKPlayerState.None, an empty path, or null for the class name.
 */
using System;
using UnityEngine;

public class HKSpriteDefine
{
    public const string KEYFRAME_BIND_WEAPON_01 = "keyFrameBindWeaopon01";

    /// <summary>
    /// Conversion goes by member name because the numbers differ: element Fire is 6 while state
    /// Fire is 1, so a plain cast would turn Fire into the state Wind. HKElementDefine.None falls
    /// to the default case and returns HKPlayerState.None.
    /// </summary>
    public static HKPlayerState GetPlayerStatebyElment(HKElementDefine _elment)
    {
        switch (_elment)
        {
            case HKElementDefine.Fire:
                return HKPlayerState.Fire;
            case HKElementDefine.Ice:
                return HKPlayerState.Ice;
            case HKElementDefine.Light:
                return HKPlayerState.Light;
            case HKElementDefine.Poison:
                return HKPlayerState.Poison;
            case HKElementDefine.Thunder:
                return HKPlayerState.Thunder;
            case HKElementDefine.Wind:
                return HKPlayerState.Wind;
            default:
                return HKPlayerState.None;
        }
    }

    /// <summary>
    /// Inverse of GetPlayerStatebyElment for the six element states; None, Human, Assassin and MoWu
    /// have no element and return HKElementDefine.None, whose value is 0.
    /// </summary>
    public static HKElementDefine GetElmentByPlayerState(HKPlayerState _state)
    {
        switch (_state)
        {
            case HKPlayerState.Fire:
                return HKElementDefine.Fire;
            case HKPlayerState.Ice:
                return HKElementDefine.Ice;
            case HKPlayerState.Light:
                return HKElementDefine.Light;
            case HKPlayerState.Poison:
                return HKElementDefine.Poison;
            case HKPlayerState.Thunder:
                return HKElementDefine.Thunder;
            case HKPlayerState.Wind:
                return HKElementDefine.Wind;
            default:
                return HKElementDefine.None;
        }
    }

    /// <summary>
    /// Only Fire and Light produce a resource path; every other state, including the element states
    /// Thunder, Poison, Ice and Wind, returns string.Empty, so callers must check for empty before
    /// loading anything.
    /// </summary>
    public static string GetTurnedAvatarByElment(HKPlayerState _state)
    {
        string turnedAvatarName = string.Empty;
        switch (_state)
        {
            case HKPlayerState.None:
                break;
            case HKPlayerState.Human:
                break;
            case HKPlayerState.Fire:
                turnedAvatarName = "HKSprite/HKHero/CH_Evil_Fire_Suit01";
                break;
            case HKPlayerState.Thunder:
                break;
            case HKPlayerState.Poison:
                break;
            case HKPlayerState.Light:
                turnedAvatarName = "HKSprite/HKHero/CH_Holy_Light_Siut03";
                break;
            case HKPlayerState.Ice:
                break;
            case HKPlayerState.Wind:
                break;
            case HKPlayerState.Assassin:
                break;
            case HKPlayerState.MoWu:
                break;
            default:
                break;
        }
        return turnedAvatarName;
    }

    /// <summary>
    /// Follows the same case pattern as GetTurnedAvatarByElment: only Fire and Light give an effect
    /// path, and all other states return string.Empty.
    /// </summary>
    public static string GetTurnedEffectByElment(HKPlayerState _state)
    {
        string turnedAvatarName = string.Empty;
        switch (_state)
        {
            case HKPlayerState.None:
                break;
            case HKPlayerState.Human:
                break;
            case HKPlayerState.Fire:
                turnedAvatarName = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Trans_02";
                break;
            case HKPlayerState.Thunder:
                break;
            case HKPlayerState.Poison:
                break;
            case HKPlayerState.Light:
                turnedAvatarName = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Trans";
                break;
            case HKPlayerState.Ice:
                break;
            case HKPlayerState.Wind:
                break;
            case HKPlayerState.Assassin:
                break;
            case HKPlayerState.MoWu:
                break;
            default:
                break;
        }
        return turnedAvatarName;
    }

    /// <summary>
    /// 获取角色的职业名称
    /// </summary>
    /// <param name="_state"></param>
    /// <returns></returns>
    public static string GetOccName(HKPlayerState _state)
    {
        // Only Human, Assassin and MoWu have a class name; the element states and None return
        // null, not the empty string the path helpers return.
        if (_state == HKPlayerState.Human)
        {
            return "裂魔";
        }
        else if (_state == HKPlayerState.Assassin)
        {
            return "暗影";
        }
        else if (_state == HKPlayerState.MoWu)
        {
            return "漠巫";
        }

        return null;
    }



    //单元素信息
    public class ElmentUnit
    {
        /// <summary>
        /// Pairs one element type with an integer count stored in num.
        /// </summary>
        public HKElementDefine type;
        public int num;
    }

    /// <summary>
    /// 怪物等级 (HKSpriteData.m_type): 1 普通 2 精英 3 Boss 4 世界Boss 5 裂隙水晶, 与 HKGuanQiaPlay.DropItem 的掉落分类一致
    /// </summary>
    public enum HKMonsterTypes
    {
        /// <summary>
        /// Numbering starts at 1, so default(HKMonsterTypes), which is 0, matches no named member.
        /// </summary>
        Normal = 1,
        Elite = 2,
        Boss = 3,
        WorldBoss = 4,
        Crystal = 5
    }

    public enum DeadActionStage
    {
        Start,
        End
    }

    /// <summary>
    /// Members are declared out of numeric order; Enemy is 0 and therefore the default value of an
    /// uninitialised field of this type.
    /// </summary>
    public enum HKSpritePower
    {
        Friendly = 2,
        Enemy = 0,
        Neutrality = 1,
        Scuffle = 3,
        Boss = 4    //作为Boss出场(佣兵Boss: 显示Boss血条)
    }

    /// <summary>
    /// Values start at 1, so 0 is not a named member.
    /// </summary>
    public enum ServerSpriteType
    {
        role = 1,
        monster = 2,
        mercen = 3,
    }

    //Sprite类型
    public enum HKSpriteType
    {
        /// <summary>
        /// Implicit values run from 0 (Player) to 3 (TriggerMonsterBirth); this enum is separate
        /// from SpriteType below and its numbers do not match it.
        /// </summary>
        Player,
        Monster,
        Npc,
        TriggerMonsterBirth,
    }

    /// <summary>
    /// Sprite类型
    /// </summary>
    [Serializable]
    public enum SpriteType
    {
        /// <summary>
        /// Explicit values 1 to 7; Player here is 6, while HKSpriteType.Player is 0.
        /// </summary>
        Monster = 1,
        PlotNpc = 2,
        Hero = 3,
        OtherPlayer = 4,
        BuildingMonster = 5,
        Player = 6,
        Mercenl = 7,
    }

    /// <summary>
    /// 人物禁止技能类型
    /// </summary>
    public enum HKDisableAction
    {
        /// <summary>
        /// Implicit values run from SPELL = 0 to HIT_ACTION = 10, so inserting a member in the
        /// middle renumbers every member after it.
        /// </summary>
        SPELL = 0,
        Run,
        BUFF,
        ANIMATOR,
        ROTATE,
        INJURED,
        DEAD,
        MEDICINE,
        NOT_CUT_BLOOD,
        LOCK,
        /// <summary>
        /// 是否能受击
        /// </summary>
        HIT_ACTION,
    }

    /// <summary>
    /// 人物状态类型
    /// </summary>
    public enum HKPlayerState
    {
        /// <summary>
        /// None is -1 and Human is 0, so default(HKPlayerState) is Human, not None; the two
        /// secondary states jump to 100 and 101.
        /// </summary>
        None = -1,  //正常
        Human = 0,  //人类状态 裂魔
        Fire = 1,  //火
        Thunder = 2,  //雷
        Poison = 3,  //毒
        Light = 4,  //光
        Ice = 5,  //冰
        Wind = 6,   //风

        //小号
        Assassin = 100, //暗影状态
        MoWu = 101, //亡灵状态
    }


    /// <summary>
    /// 精灵属性键（100401 下发的属性编号），取值同 HKSpritePropertyDefine
    /// </summary>
    public enum PropertyKeys
    {
        /// <summary>
        /// Most members borrow their values from the HKSpritePropertyDefine constants (Lv = 100,
        /// Coin = 102, Attack_Fire = 21), so they can be compared directly with the integer keys
        /// SetValue receives. PropGold is a bare 106 with no such constant and no entry in the
        /// PropertyType table. The names pair differently from the constants, for example
        /// Attack_Water is ELMENT_ICE, which is 25.
        /// </summary>
        Lv = HKSpritePropertyDefine.LEVEL,
        Coin = HKSpritePropertyDefine.CURR_GOLD,                //硬币
        PropGold = 106,                                         //绑定硬币（属性表中没有）
        VipLevel = HKSpritePropertyDefine.VIP_LEVEL,
        Criticalchance = HKSpritePropertyDefine.CRT,            //暴击
        MoveSpeed = HKSpritePropertyDefine.MOVE_SPEED,          //移速
        Attack_Fire = HKSpritePropertyDefine.ELMENT_FIRE,
        Attack_Electricity = HKSpritePropertyDefine.ELMENT_THUNDER,
        Attack_Grass = HKSpritePropertyDefine.ELMENT_POISON,
        Attack_Iron = HKSpritePropertyDefine.ELMENT_LIGHT,
        Attack_Water = HKSpritePropertyDefine.ELMENT_ICE,
        Attack_Earth = HKSpritePropertyDefine.ELMENT_WIND,
    }

    //属性定义
    public enum HKElementDefine
    {
        /// <summary>
        /// Values do not follow declaration order: Ice is 1 and Fire is 6. None is 0 and therefore
        /// the default.
        /// </summary>
        None = 0,
        Fire = 6,
        Thunder = 2,
        Poison = 4,
        Light = 3,
        Ice = 1,
        Wind = 5
    }

    /// <summary>
    /// Holds model resource name constants for the human male, human female and ghost forms.
    /// </summary>
    public class HKHeroModelPath
    {
        /// <summary>
        /// 男性裂魔的模型路径
        /// </summary>
        public const string HUMAIN_PATH = "CH_H001_Man";
        /// <summary>
        /// 女性裂魔的模型路径
        /// </summary>
        public const string HUMAN_WOMAN_PATH = "CH_H002_Suit01";
        /// <summary>
        /// 裂魔幽灵态的模型路径
        /// </summary>
        public const string GHOST_PATH = "CH_H001_Ghost";
    }
}
