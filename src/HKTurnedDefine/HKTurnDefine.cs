using System.Collections.Generic;
using UnityEngine;

namespace HKTurnedDefine
{
    /// <summary>
    /// Presentation data for one transformation: model prefab path, effect, icon index and voice.
    /// </summary>
    public class HKTurnelement
    {
        public HKSpriteDefine.HKPlayerState playerState;

        /// <summary>
        /// 变身特效
        /// </summary>
        public string turnEffect;

        /// <summary>
        /// 变身精灵
        /// </summary>
        public string avator;

        /// <summary>
        /// 显示在技能下面的图标索引
        /// </summary>
        public int spellIconIndex;

        /// <summary>
        /// 变身时获得的音效
        /// </summary>
        public string speakSound;
    }

    /// <summary>
    /// One unlock stage of a transformation, with its experience and power bonus.
    /// </summary>
    public class HkTurnedItem
    {
        /// <summary>
        /// 变形类型
        /// </summary>
        public HKSpriteDefine.HKPlayerState turnedType;

        /// <summary>
        /// 解锁阶段（2 3 4）
        /// </summary>
        public int id;

        /// <summary>
        /// 该条件下 获得的经验
        /// </summary>
        public int exp;

        /// <summary>
        /// 该条件下 最后解锁获得的经验
        /// </summary>
        public int lastExp;

        /// <summary>
        /// 提升战力百分比
        /// </summary>
        public int addGs;

        /// <summary>
        /// 解锁条件
        /// OpenConditions 由表格读取 不需要储存到服务器
        /// </summary>
        public List<HkTurnedOpenCondition> OpenConditions = new List<HkTurnedOpenCondition>();

        /// <summary>
        /// 此条件的变形是否开启
        /// </summary>
        public bool IsOpen = true;

        /// <summary>
        /// 表格中所有变形中的索引
        /// </summary>
        public int Index = -1;// 因为现在表里只有7个，不需要存储 这字段用时在计算
    }

    public class HkTurnedOpenCondition
    {
        public int ID;
        public string Des = string.Empty;
    }
}
