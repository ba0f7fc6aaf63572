/// <summary>
/// Enums used by the scene trigger and plot system to pick a trigger kind and the action it runs.
/// </summary>
public class HKTriggerEventDefine 
{
    /// <summary>
    /// 触发器类型
    /// </summary>
    public enum TriggerTypes
    {
        /// <summary>
        /// 怪物
        /// </summary>
        Monster,
        /// <summary>
        /// 怪物群
        /// </summary>
        MonsterQun,
        /// <summary>
        /// 陷阱
        /// </summary>
        Trap,

        /// <summary>
        /// 摄像机
        /// </summary>
        Camera,
        /// <summary>
        /// 英雄
        /// </summary>
        Hero,

        /// <summary>
        /// Members take their values from their position, so reordering or inserting one changes
        /// the values of the later ones.
        /// </summary>
        Plot,

        /// <summary>
        /// 物体控制
        /// </summary>
        ObjectContorl,

        /// <summary>
        /// 佣兵
        /// </summary>
        Mercen

    }



    /// <summary>
    /// 对象控制
    /// </summary>
    public enum ObjectControl
    {
        /// <summary>
        /// 播放动作  
        /// </summary>
        PlayAnimtion,
        /// <summary>
        /// 释放技能
        /// </summary>
        CastSpell,
        /// <summary>
        /// 移动到位置
        /// </summary>
        MoveToPos,
        /// <summary>
        /// 面向对象
        /// </summary>
        LookToObject,
        /// <summary>
        /// 死亡
        /// </summary>
        Dead,
        /// <summary>
        /// 设置攻击目标
        /// </summary>
        SetAttackTarget,
        /// <summary>
        ///  激活AIControl组件
        /// </summary>
        AiControl,
        /// <summary>
        /// 对话气泡
        /// </summary>
        Speak,
        /// <summary>
        /// As with every member here, the value is implicit; SetBossCamera sits between Speak and
        /// CoinBoxDrop and must stay there to keep later values stable.
        /// </summary>
        SetBossCamera,
        /// <summary>
        /// 宝箱掉落
        /// </summary>
        CoinBoxDrop,
        /// <summary>
        /// 随机初始化
        /// </summary>
        RandomInit,
        /// <summary>
        /// 设置世界坐标
        /// </summary>
        SetTransform,

        /// <summary>
        /// 设置镜头目标
        /// </summary>
        SetCameraTarget,

        /// <summary>
        /// 转换AI
        /// </summary>
        ChangeAi,

        /// <summary>
        /// 转换nameHash
        /// </summary>
        ChangeShader,

        /// <summary>
        /// 强化
        /// </summary>
        ChangePower,

        /// <summary>
        /// MoveCamera here is an object control action and is separate from PlotTrap.MoveCamera,
        /// which has a different numeric value.
        /// </summary>
        MoveCamera,

        /// <summary>
        /// 无敌 
        /// </summary>
        Invincible,

        /// <summary>
        /// 播放结束 
        /// </summary>
        PlayEffectWithTarget,

        /// <summary>
        /// 物体掉落
        /// </summary>
        DropItems,

        /// <summary>
        /// PosSetting is the last member, so new object controls can be appended after it without
        /// renumbering.
        /// </summary>
        PosSetting
    }

    /// <summary>
    /// 陷阱动作
    /// </summary>
    public enum PlotTrap
    {
        /// <summary>
        /// 打开功能按钮
        /// </summary>
        OpenFunctionWindow,

        /// <summary>
        /// 镜头移动
        /// </summary>
        MoveCamera,

        /// <summary>
        /// 剧情对话
        /// </summary>
        PlayPlot,

        /// <summary>
        /// 摄像机焦点
        /// </summary>
        SetFoCus,

        /// <summary>
        /// 激活剧情任务
        /// </summary>
        SetTask,

        /// <summary>
        /// AddTaskProc, HideCityNpc and OpenSkipButton have no description; OpenSkipButton is
        /// paired with CloseSkipButton below.
        /// </summary>
        AddTaskProc,

        HideCityNpc,

        OpenSkipButton,

        /// <summary>
        /// 关闭跳过
        /// </summary>
        CloseSkipButton

    }

    /// <summary>
    /// 触发器事件类型
    /// </summary>
    public enum TrapEvent
    {
        /// <summary>
        /// 添加陷阱
        /// </summary>
        AddTrap,

        /// <summary>
        /// 移除机关
        /// </summary>
        DelTrap,

        /// <summary>
        /// ClosePre sits between DelTrap and AddObject, and the values of everything after it
        /// depend on that position.
        /// </summary>
        ClosePre,


        /// <summary>
        /// 添加物体
        /// </summary>
        AddObject,


        /// <summary>
        /// 添加 机关
        /// </summary>
        AddSceneItem,

        /// <summary>
        /// 循环陷阱
        /// </summary>
        LoopTrap,

        /// <summary>
        ///播放陷阱动作
        /// </summary>
        PlayTrapAnimation,

        /// <summary>
        ///播放场景陷阱
        /// </summary>
        PlaySceneTrap,

        /// <summary>
        /// 陷阱消息
        /// </summary>
        TrapMessage,



        /// <summary>
        /// 提交任务
        /// </summary>
        CommitTask,


        /// <summary>
        /// 场景导向点
        /// </summary>
        SceneWayPoint,

        /// <summary>
        /// 范围事件
        /// </summary>
        RangeEvent,

        /// <summary>
        /// 设置 shader
        /// </summary>
        SetTrapShader,

        /// <summary>
        /// 打开和关闭 卷帘门
        /// </summary>
        OpenAndCloseSceneTrap,

        /// <summary>
        /// The members from TrapCallback to PlayEffectInWorld are undocumented, but their order
        /// still fixes the implicit values of BanTask and the members that follow.
        /// </summary>
        TrapCallback,

        SetGuanQiaValue,

        LogicGuanQiaValue,

        DesotrySceneItem,

        SetWayPoint,

        PlayEffectInWorld,
        /// <summary>
        /// 禁用Task
        /// </summary>
        BanTask,
        /// <summary>
        /// 陷阱方向箭头控制
        /// </summary>
        DirectionGuildController,

        /// <summary>
        /// 组织阵亡
        /// </summary>
        DestoryAllMonster,
        /// <summary>
        /// 自动打怪逻辑
        /// </summary>
        AutoFightLogic
    }

    /// <summary>
    /// 怪物Ai条件
    /// </summary>
    public enum MonsterAiCondition
    {
        /// <summary>
        /// 怪物HP
        /// </summary>
        Health,
    }



    /// <summary>
    /// 怪物Ai事件
    /// </summary>
    public enum MonsterAiEvent
    {
        /// <summary>
        /// 怪物死亡
        /// </summary>
        MonsterDead,
        /// <summary>
        /// 清除怪物逻辑
        /// </summary>
        Clearance,
        /// <summary>
        /// 隐藏怪物
        /// </summary>
        HideMonster,
        /// <summary>
        /// 设置怪物ai
        /// </summary>
        SetMonsterAi
    }

    /// <summary>
    /// 摄像机事件
    /// </summary> 
    public enum HKCameraEvent
    {
        /// <summary>
        /// 激活物件
        /// </summary>
        ActiveGameobject,

        /// <summary>
        /// 设置摄像机剧情路径
        /// </summary>
        CameraPath,
        /// <summary>
        /// ActiveMainCamera sits between CameraPath and SetTransform; moving it renumbers the later
        /// camera events.
        /// </summary>
        ActiveMainCamera,

        /// <summary>
        /// 设置世界坐标
        /// </summary>
        SetTransform,
        /// <summary>
        /// 根据物体名称来播放动画
        /// </summary>
        PlayAnimation,
        /// <summary>
        /// 激活人物的动作  通过动作名称来激活
        /// </summary>
        ActiveObj,
        /// <summary>
        /// 设置动画速度
        /// </summary>
        SetAniamtorSpeed,

        /// <summary>
        /// 设置游戏的速度
        /// </summary>
        SetGameSpeed,

        /// <summary>
        /// 隐藏ui界面
        /// </summary>
        Hide_ShowUI,

        /// <summary>
        /// 以第一只开始动作为准
        /// </summary>
        FirstMonster,

        /// <summary>
        /// 播放声音
        /// </summary>
        PlaySound,

        /// <summary>
        /// 镜头改变
        /// </summary>
        MainCameraChange,

        /// <summary>
        /// PlayTimeNode, SetBlackWindow and StopGuanQiaTime are undocumented camera events, and
        /// their positions fix the value of SetScreenEffect.
        /// </summary>
        PlayTimeNode,

        SetBlackWindow,
        StopGuanQiaTime,
        /// <summary>
        /// 设置屏幕效果
        /// </summary>
        SetScreenEffect
    }
   

    /// <summary>
    /// 怪物群触发器条件
    /// </summary>
    public enum MonsterQunCondition
    {
        /// <summary>
        /// 监测怪物群中怪物数量
        /// </summary>
        CheckMonsterNum
    }

    /// <summary>
    /// 怪物群触发器时间
    /// </summary>
    public enum MonsterQunEvent
    {
        /// <summary>
        /// 添加怪物
        /// </summary>
        AddQun,
        /// <summary>
        /// 仍向当前怪物群 从怪物群中删除怪物
        /// </summary>
        DelQun
    }

    /// <summary>
    /// Events a trigger can run on the hero: HeroEnterMap is 0 and PlayAnimation is 1.
    /// </summary>
    public enum HkHeroEvent
    {
        /// <summary>
        /// 播放英雄的动作
        /// </summary>
        HeroEnterMap,

        /// <summary>
        /// 英雄的动作
        /// </summary>
        PlayAnimation
    }

    /// <summary>
    /// Events for mercenary triggers, numbered 0 to 2 in order: QunClear, AddQun, TongGuan.
    /// </summary>
    public enum HKMercenEvent
    { 
        QunClear,

        AddQun,

        TongGuan

    }


}
