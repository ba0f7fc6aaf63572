//******************************************************************  
// 文 件 名:HKTaskDefine.cs
// 描     述：任务系统相关的常量定义
// 创 建 时:2015-9-16  
//******************************************************************  

public class HKTaskDefine
{
    /// <summary>
    /// 箭头的锚定方式，不需要则赋值为null
    /// </summary>
    public enum HKArrowAnchor
    {
        /// <summary>
        /// Null is 0, the default value, so an anchor field that is never set means no arrow.
        /// </summary>
        Null = 0,
        /// <summary>
        /// The members after Null take 1 upward in order, so inserting one shifts every later
        /// anchor's value.
        /// </summary>
        LeftCenter,
        RightCenter,
        TopCenter,
        TopLeft,
        TopRight,
        BottomCenter,
        BottomLeft,
        BottomRight,
    }

    /// <summary>
    /// 目标类型
    /// </summary>
    public enum HKTargetType
    {
        /// <summary>
        /// 击杀怪物
        /// </summary>
        KillMonster = 1,

        /// <summary>
        /// 收集物品
        /// </summary>
        CollectThing = 2,

        /// <summary>
        /// 到达某区域
        /// </summary>
        ReachArea = 3,

        /// <summary>
        /// 寻找npc
        /// </summary>
        FindNpc = 4,

        /// <summary>
        /// 升到xx级
        /// </summary>
        UpgradeLevel = 5,

        /// <summary>
        /// 通过副本
        /// </summary>
        PassFuBen = 6,

        /// <summary>
        /// 镶嵌装备
        /// </summary>
        EquipInlay = 7,

        /// <summary>
        /// 使用机关
        /// </summary>
        UseJiGuan = 8,

        /// <summary>
        /// 英雄阵亡
        /// </summary>
        PlayerDead = 9,

        /// <summary>
        /// 穿戴装备 
        /// </summary>
        PutOnEquip = 11,

        /// <summary>
        /// 佣兵出战
        /// </summary>
        MercenChuZhan = 12,

        /// <summary>
        /// 装备洗练
        /// </summary>
        EquipIntensify = 13,

        /// <summary>
        /// 试炼之地
        /// </summary>
        ShiLian = 14,

        /// <summary>
        /// 装备洗练
        /// </summary>
        SpellInlay = 15,

        /// <summary>
        /// 血池
        /// </summary>
        XueChi = 16,
     
        /// <summary>
        /// 变身
        /// </summary>
        ShapeShift = 18,

        /// <summary>
        /// 英雄等级达到xx
        /// </summary>
        MiShi = 19,

        /// <summary>
        /// pvp
        /// </summary>
        PVP = 20,

        /// <summary>
        /// 佣兵召唤
        /// </summary>
        MercenRecruit = 21,

        /// <summary>
        /// 钻石召唤佣兵
        /// </summary>
        MercenRecruit_Diamond = 22,
        /// <summary>
        /// 星级达到多少，类型先暂时这样
        /// </summary>
        StarGather_Chapter = 23,
        /// <summary>
        /// 英雄中任意1个技能等级达到x级
        /// </summary>
        SpellLevel_Num = 24,
        /// <summary>
        /// 任意1件装备宝石镶嵌完成数目
        /// </summary>
        EquipInstensify = 25,
        /// <summary>
        /// 副本战斗胜利的场数
        /// </summary>
        DungeonAttack_Num = 26,
        /// <summary>
        /// pvp战斗完成指定场数
        /// </summary>
        Pvp_Num = 27,
        /// <summary>
        /// 竞技场的次数
        /// </summary>
        Arena_Num = 28,
        /// <summary>
        /// 通过关卡
        /// </summary>
        Pass_Chapter = 29,
        /// <summary>
        /// 任务任意1件装备强化数里
        /// </summary>
        EquipInlay_Body = 30,
        /// <summary>
        /// 起死回生任务  变身
        /// </summary>
       
        Shapde_Grow = 31,
        /// <summary>
        /// 与NPC交谈
        /// </summary>
        TalkingWithSomething = 32,


        /// <summary>
        /// 对1件装备镶嵌1颗x级宝石
        /// </summary>
        EquipLight_Instensify=33,

        /// <summary>
        /// 对1件装备镶嵌1颗x级宝石
        /// </summary>
        EquipLight_inlay=34,

        /// <summary>
        /// 使用自定义镶嵌的次数
        /// </summary>
        SelectTruned = 35,
    }

    /// <summary>
    /// 任务状态
    /// </summary>
    public enum HKTaskState
    {
        /// <summary>
        /// 可以接
        /// </summary>
        CanAccept = 0,

        /// <summary>
        /// 未完成的
        /// </summary>
        UNFINISHED,

        /// <summary>
        /// 没有提交的
        /// </summary>
        NoSubmit,

        /// <summary>
        /// 完成
        /// </summary>
        FINISHED,

        /// <summary>
        /// 过期
        /// </summary>
        EXPIRED,
    };

    /// <summary>
    /// 任务类型
    /// </summary>
    public enum HKTaskType
    {
        /// <summary>
        /// 新手任务
        /// </summary>
        Newbie = 0,

        /// <summary>
        /// 主线任务
        /// </summary>
        MainLine = 1,

        /// <summary>
        /// 支线任务
        /// </summary>
        Branch = 2,

        /// <summary>
        /// 日常任务
        /// </summary>
        Everyday = 3,

        /// <summary>
        /// 隐藏任务
        /// </summary>
        Conceal = 4,

        /// <summary>
        /// 成长引导类型
        /// </summary>
        Movement = 5,
    };

    /// <summary>
    /// 任务奖励里金币、钻石、经验对应的物品id
    /// </summary>
    public enum HKAwardItemType
    {
        Gold = 102,
        Exp = 103,
        Diamond = 104,
    }

    /// <summary>
    /// The key values start at 100 and 201 rather than 0, so they do not overlap the target type
    /// values, which stay below 40.
    /// </summary>
    public enum KeyEnum
    {
        /// <summary>
        /// 完成杀怪
        /// </summary>
        KillKey = 100,

        /// <summary>
        /// 完成任务
        /// </summary>
        CollectKey = 101,

        /// <summary>
        /// PickUpCollect
        /// </summary>
        PickUpCollectKey = 201,


    }
};
