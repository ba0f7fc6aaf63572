/// <summary>
/// Reward kinds granted by treasures and tasks.
/// </summary>
public class HKTreaSureDefine 
{
    public enum TreaSureType
    { 
        /// <summary>
        /// None is 0, so an unset reward type reads as no reward; inserting a member above any
        /// other renumbers everything after it.
        /// </summary>
        None,
        /// <summary>
        ///体力
        /// </summary>
        SP, 
        /// <summary>
        ///金币
        /// </summary>
        Gold,
        /// <summary>
        ///钻石
        /// </summary>
        Diamond,
        /// <summary>
        /// 装备
        /// </summary>
        Setting,
        /// <summary>
        /// 经验
        /// </summary>
        EXP,

        /// <summary>
        /// Honor and Integral have no description here; their values follow their position, as with
        /// every member of this enum.
        /// </summary>
        Honor,

        Integral,
        /// <summary>
        /// 公会资金
        /// </summary>
        GuildMoney,
        /// <summary>
        /// 转盘抽奖机会 
        /// </summary>
        QueromitDice,
        /// <summary>
        /// PVP体力
        /// </summary>
        PVPVigor,
        /// <summary>
        /// 公会经验
        /// </summary>
        GuildExp,
        /// <summary>
        /// 混乱机会
        /// </summary>
        DiceNum,

        /// <summary>
        /// MoJing is last, so a new reward type can be appended after it without shifting existing
        /// values.
        /// </summary>
        MoJing

    }
}
