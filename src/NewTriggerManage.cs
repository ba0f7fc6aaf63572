/*
 * Evaluates a set of configured triggers against one target GameObject and runs the winning
 * trigger's event. The constructor wraps each config in a TriggerItem. hasEvent filters items by
 * run count and cooldown, asks each remaining item's condition, and keeps the highest-priority
 * passing item in WaittingRun. ExecuteTrigger then records the run and fires that item's event.
 * ExecuteTrigger acts only on what the last hasEvent chose, so hasEvent must come first. The
 * static factories map trigger enum values to new condition or event objects and return null for
 * values with no class.
 */
using System;
using System.Collections.Generic;
using Assets.CymeRix.HKTest.test_Dalrodex.test_Trigger;
using UnityEngine;

/// <summary>
/// 新触发器管理逻辑，用来代替原有触发器
/// </summary>
public class NewTriggerManage
{
    /// <summary>
    /// Items are kept in config order, which decides ties in priority.
    /// </summary>
    private readonly List<TriggerItem> Groups = new List<TriggerItem>();
    private readonly GameObject Target;

    /// <summary>
    /// Holds the item chosen by the last hasEvent call. ExecuteTrigger reads it and does not clear
    /// it, so a repeated call without a new hasEvent runs the same item again.
    /// </summary>
    private TriggerItem WaittingRun;


    /// <summary>
    /// Creates one TriggerItem per config, in the same order. A null list throws on the foreach.
    /// </summary>
    public NewTriggerManage(GameObject _target, List<TriggerConfigBase> _triggers)
    {
        Target = _target;
        foreach (TriggerConfigBase trigger in _triggers)
        {
            TriggerItem newItem = new TriggerItem(trigger);
            Groups.Add(newItem);
        }
    }

    /// <summary>
    /// Runs the condition of every eligible item on each call, including items that then lose on
    /// priority.
    /// </summary>
    public bool hasEvent()
    {
        bool has = false;
        // Cleared first so that a call where nothing passes leaves no earlier choice for
        // ExecuteTrigger.
        WaittingRun = null;
        foreach (TriggerItem item in Groups)
        {
            // Reset for each item so one item's result never carries over to the next. It is read
            // right after Executed returns, so only a callback invoked before then counts.
            has = false;
            // Non-loop items stop once hasTimes reaches ExcuteTimes; isLoop removes that limit.
            if (!item.Trigger.isLoop && item.hasTimes >= item.Trigger.ExcuteTimes)
            {
                continue;
            }
            // The cooldown is in wall-clock seconds from DateTime.Now, so Unity's timeScale does
            // not affect it. For example, with ExcuteSpin 2 and a run at 10.0 s, every check
            // before 12.0 s skips the item.
            TimeSpan span = (DateTime.Now - item.LastTime);
            if (span.TotalSeconds < item.Trigger.ExcuteSpin)
            {
                continue;
            }
            // The item passes or fails by the bool that _Con hands to this callback. The
            // constructor's Target is passed every time.
            item._Con.Executed(Target, _ishas => { has = _ishas; });
            if (has)
            {
                if (WaittingRun == null)
                {
                    WaittingRun = item;
                }
                else
                {
                    // Only a strictly greater priority replaces the choice, so among equal
                    // priorities the earliest item wins. Priorities 2, 5, 5 select the second
                    // item.
                    if (WaittingRun.Trigger.Priority < item.Trigger.Priority)
                    {
                        WaittingRun = item;
                    }
                }
            }
        }
        // True exactly when some item passed every check above.
        if (WaittingRun != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// After a hasEvent that returned false, WaittingRun is null and this returns without effect.
    /// </summary>
    public void ExecuteTrigger()
    {
        if (WaittingRun == null)
        {
            return;
        }
        // Time and count are updated before the event runs, so the cooldown and limit apply even
        // if the event throws. The event's completion callback is ignored.
        WaittingRun.LastTime = DateTime.Now;
        // Counts runs toward ExcuteTimes. For example, going from 2 to 3 here makes a non-loop
        // item with ExcuteTimes 3 ineligible in the next hasEvent.
        WaittingRun.hasTimes++;
        WaittingRun._Eve.Executed(Target, _isok => { });
    }

    /// <summary>
    /// Only Health (Trigger_C_MonsterHealth) has a condition class; any other value gives null.
    /// </summary>
    public static NewTriggerBase GetConditionInstance(HKTriggerEventDefine.MonsterAiCondition _type)
    {
        // Builds a new object on each call, so triggers never share one condition instance.
        switch (_type)
        {
            case HKTriggerEventDefine.MonsterAiCondition.Health:
                return new Trigger_C_MonsterHealth();
        }
        return null;
    }

    /// <summary>
    /// Only CheckMonsterNum (Trigger_C_MonsterNum) has a condition class; any other value gives null.
    /// </summary>
    public static NewTriggerBase GetConditionInstance(HKTriggerEventDefine.MonsterQunCondition _type)
    {
        // Follows the same pattern as the MonsterAiCondition overload: a new object on each call,
        // and null for unmatched values.
        switch (_type)
        {
            case HKTriggerEventDefine.MonsterQunCondition.CheckMonsterNum:
                return new Trigger_C_MonsterNum();
        }
        return null;
    }


    /// <summary>
    /// Returns the member names of the event enum for a trigger type, in the order Enum.GetNames
    /// gives (by underlying value). An unmatched type falls back to the MonsterAiEvent names
    /// instead of null, unlike GetEventInstance.
    /// </summary>
    public static string[] GetNamesbyType(HKTriggerEventDefine.TriggerTypes _type)
    {
        switch (_type)
        {
            // Each case pairs with the GetEventInstance case for the same trigger type, so names
            // and construction use the same enum.
            case HKTriggerEventDefine.TriggerTypes.MonsterQun:
                return Enum.GetNames(typeof(HKTriggerEventDefine.MonsterQunEvent));
            case HKTriggerEventDefine.TriggerTypes.Trap:
                return Enum.GetNames(typeof(HKTriggerEventDefine.TrapEvent));
            case HKTriggerEventDefine.TriggerTypes.Monster:
                return Enum.GetNames(typeof(HKTriggerEventDefine.MonsterAiEvent));
            case HKTriggerEventDefine.TriggerTypes.Camera:
                return Enum.GetNames(typeof(HKTriggerEventDefine.HKCameraEvent));
            case HKTriggerEventDefine.TriggerTypes.Hero:
                return Enum.GetNames(typeof(HKTriggerEventDefine.HkHeroEvent));
            case HKTriggerEventDefine.TriggerTypes.Plot:
                return Enum.GetNames(typeof(HKTriggerEventDefine.PlotTrap));
            case HKTriggerEventDefine.TriggerTypes.ObjectContorl:
                return Enum.GetNames(typeof(HKTriggerEventDefine.ObjectControl));
            case HKTriggerEventDefine.TriggerTypes.Mercen:
                return Enum.GetNames(typeof(HKTriggerEventDefine.HKMercenEvent));
        }
        return Enum.GetNames(typeof(HKTriggerEventDefine.MonsterAiEvent));
    }

    /// <summary>
    /// Casts the index straight to the chosen enum. An index taken from GetNamesbyType maps back to
    /// the same member only when that enum's values run 0, 1, 2 and so on without gaps. An int that
    /// matches no member, or an unlisted trigger type, yields null.
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.TriggerTypes _type, int _i)
    {
        switch (_type)
        {
            case HKTriggerEventDefine.TriggerTypes.Trap:
                return GetEventInstance((HKTriggerEventDefine.TrapEvent) _i);
            case HKTriggerEventDefine.TriggerTypes.MonsterQun:
                return GetEventInstance((HKTriggerEventDefine.MonsterQunEvent) _i);
            case HKTriggerEventDefine.TriggerTypes.Monster:
                return GetEventInstance((HKTriggerEventDefine.MonsterAiEvent) _i);
            case HKTriggerEventDefine.TriggerTypes.Camera:
                return GetEventInstance((HKTriggerEventDefine.HKCameraEvent) _i);
            case HKTriggerEventDefine.TriggerTypes.Hero:
                return GetEventInstance((HKTriggerEventDefine.HkHeroEvent) _i);
            case HKTriggerEventDefine.TriggerTypes.Plot:
                return GetEventInstance((HKTriggerEventDefine.PlotTrap) _i);
            case HKTriggerEventDefine.TriggerTypes.ObjectContorl:
                return GetEventInstance((HKTriggerEventDefine.ObjectControl) _i);
            case HKTriggerEventDefine.TriggerTypes.Mercen:
                return GetEventInstance((HKTriggerEventDefine.HKMercenEvent) _i);
        }
        return null;
    }


    /// <summary>
    /// AddQun here builds Trigger_M_AddMercenQun, while MonsterQunEvent.AddQun builds
    /// Trigger_E_AddQun. The enum type, not the member name, decides the class.
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.HKMercenEvent _type)
    {
        switch (_type)
        {
            case HKTriggerEventDefine.HKMercenEvent.AddQun:
                return new Trigger_M_AddMercenQun();
            case HKTriggerEventDefine.HKMercenEvent.QunClear:
                return new Trigger_M_MercenQunClear();
            case HKTriggerEventDefine.HKMercenEvent.TongGuan:
                return new Trigger_M_MercenClearance();
        }
        return null;
    }
    /// <summary>
    /// 内部事件
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.PlotTrap _type)
    {
        // Each value here builds a Trigger_P_ class. PlotTrap.MoveCamera and
        // ObjectControl.MoveCamera build different classes.
        switch (_type)
        {
            case HKTriggerEventDefine.PlotTrap.OpenFunctionWindow:
                return new Trigger_P_EventButtonWindow();
            case HKTriggerEventDefine.PlotTrap.MoveCamera:
                return new Trigger_P_MoveCamera();
            case HKTriggerEventDefine.PlotTrap.PlayPlot:
                return new Trigger_P_PlayPlot();
            case HKTriggerEventDefine.PlotTrap.SetFoCus:
                return new Trigger_P_SetFocusName();
            case HKTriggerEventDefine.PlotTrap.SetTask:
                return new Trigger_P_SetTask();
            case HKTriggerEventDefine.PlotTrap.AddTaskProc:
                return new Trigger_P_AddTaskProc();
            case HKTriggerEventDefine.PlotTrap.HideCityNpc:
                return new Trigger_P_HideCityNpc();
            case HKTriggerEventDefine.PlotTrap.OpenSkipButton:
                return new Trigger_P_OpenSkipButton();
            case HKTriggerEventDefine.PlotTrap.CloseSkipButton:
                return new Trigger_P_CloseSkipButton();
        }
        return null;
    }

    /// <summary>
    /// ObjectEvent
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.ObjectControl _type)
    {
        switch (_type)
        {
            // Several cases build classes whose names differ from the case name. For example,
            // CoinBoxDrop builds Trigger_O_CoinBox, DropItems builds Trigger_O_Drop and
            // ChangeShader builds Trigger_O_SetShader, so trace a trigger by its case rather than
            // by its class name.
            case HKTriggerEventDefine.ObjectControl.PlayAnimtion:
                return new Trigger_O_PlayAnimation();

            case HKTriggerEventDefine.ObjectControl.CastSpell:
                return new Trigger_O_CastSpell();
            case HKTriggerEventDefine.ObjectControl.MoveToPos:
                return new Trigger_O_MoveToPos();
            case HKTriggerEventDefine.ObjectControl.LookToObject:
                return new Trigger_O_LookObject();
            case HKTriggerEventDefine.ObjectControl.Dead:
                return new Trigger_O_Dead();
            case HKTriggerEventDefine.ObjectControl.SetAttackTarget:
                return new Trigger_O_SetTarget();
            case HKTriggerEventDefine.ObjectControl.AiControl:
                return new Trigger_O_AiControl();
            case HKTriggerEventDefine.ObjectControl.Speak:
                return new Trigger_O_Speak();
            case HKTriggerEventDefine.ObjectControl.SetBossCamera:
                return new Trigger_O_SetBossCamera();
            case HKTriggerEventDefine.ObjectControl.CoinBoxDrop:
                return new Trigger_O_CoinBox();
            case HKTriggerEventDefine.ObjectControl.RandomInit:
                return new Trigger_O_SetRandomInit();
            // Shares its member name with HKCameraEvent.SetTransform, which builds
            // Trigger_T_SetTransform instead.
            case HKTriggerEventDefine.ObjectControl.SetTransform:
                return new Trigger_O_SetTransform();
            case HKTriggerEventDefine.ObjectControl.SetCameraTarget:
                return new Trigger_O_SetCameraTarget();
            case HKTriggerEventDefine.ObjectControl.ChangeAi:
                return new Trigger_O_ChangeAi();
            case HKTriggerEventDefine.ObjectControl.ChangeShader:
                return new Trigger_O_SetShader();
            case HKTriggerEventDefine.ObjectControl.ChangePower:
                return new Trigger_O_ChangePower();
            case HKTriggerEventDefine.ObjectControl.MoveCamera:
                return new Trigger_O_MoveCamera();
            case HKTriggerEventDefine.ObjectControl.Invincible:
                return new Trigger_O_Invincible();
            case HKTriggerEventDefine.ObjectControl.PlayEffectWithTarget:
                return new Trigger_O_PlayEffectWithTarget();
            case HKTriggerEventDefine.ObjectControl.DropItems:
                return new Trigger_O_Drop();
            case HKTriggerEventDefine.ObjectControl.PosSetting:
                return new Trigger_O_PosSetting();
        }
        return null;
    }

    /// <summary>
    /// 英雄事件
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.HkHeroEvent _type)
    {
        // PlayAnimation here builds Trigger_E_heroPlayAnimation, which is separate from the camera
        // and object-control animation classes.
        switch (_type)
        {
            case HKTriggerEventDefine.HkHeroEvent.HeroEnterMap:
                return new Trigger_E_HeroEnterMap();
            case HKTriggerEventDefine.HkHeroEvent.PlayAnimation:
                return new Trigger_E_heroPlayAnimation();
        }
        return null;
    }

    /// <summary>
    /// 怪物行为方法
    /// </summary>
    /// <param name="_type">Type.</param>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.MonsterAiEvent _type)
    {
        // Clearance builds Trigger_E_TongGuan, so the case name and the class name differ.
        switch (_type)
        {
            case HKTriggerEventDefine.MonsterAiEvent.Clearance:
                return new Trigger_E_TongGuan();
            case HKTriggerEventDefine.MonsterAiEvent.HideMonster:
                return new Trigger_E_HideMonster();
            case HKTriggerEventDefine.MonsterAiEvent.SetMonsterAi:
                return new Trigger_E_SetAi();
        }
        return null;
    }

    /// <summary>
    /// 怪物群的Instance
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="_type">Type.</param>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.MonsterQunEvent _type)
    {
        // Only AddQun and DelQun have classes here; any other value gives null.
        switch (_type)
        {
            case HKTriggerEventDefine.MonsterQunEvent.AddQun:
                return new Trigger_E_AddQun();
            case HKTriggerEventDefine.MonsterQunEvent.DelQun:
                return new Trigger_E_DelQun();
        }
        return null;
    }


    /// <summary>
    /// 陷阱事件
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.TrapEvent _type)
    {
        // RangeEvent builds Trigger_R_RangeEvent and LoopTrap builds Triiger_E_LoopTrap, so not
        // every class here carries the Trigger_E_ prefix. AddObject builds Trigger_E_AddPrefab.
        switch (_type)
        {
            case HKTriggerEventDefine.TrapEvent.AddTrap:
                return new Trigger_E_AddTrap();
            case HKTriggerEventDefine.TrapEvent.DelTrap:
                return new Trigger_E_DelTrap();
            case HKTriggerEventDefine.TrapEvent.AddObject:
                return new Trigger_E_AddPrefab();
            case HKTriggerEventDefine.TrapEvent.AddSceneItem:
                return new Trigger_E_AddSceneItem();
            case HKTriggerEventDefine.TrapEvent.LoopTrap:
                return new Triiger_E_LoopTrap();
            case HKTriggerEventDefine.TrapEvent.PlayTrapAnimation:
                return new Trigger_E_TrapPlayAnimation();
            case HKTriggerEventDefine.TrapEvent.PlaySceneTrap:
                return new Trigger_E_PlaySceneItem();
            case HKTriggerEventDefine.TrapEvent.TrapMessage:
                return new Trigger_E_TrapMessage();
            case HKTriggerEventDefine.TrapEvent.CommitTask:
                return new Trigger_E_CommitTask();
            case HKTriggerEventDefine.TrapEvent.SceneWayPoint:
                return new Trigger_E_RegistSceneWayPoint();
            case HKTriggerEventDefine.TrapEvent.RangeEvent:
                return new Trigger_R_RangeEvent();
            case HKTriggerEventDefine.TrapEvent.SetTrapShader:
                return new Trigger_E_SetSceneTrapShader();
            case HKTriggerEventDefine.TrapEvent.OpenAndCloseSceneTrap:
                return new Trigger_E_OpenAndCloseSceneTrap();
            case HKTriggerEventDefine.TrapEvent.TrapCallback:
                return new Trigger_E_CallBackFunction();
            case HKTriggerEventDefine.TrapEvent.SetGuanQiaValue:
                return new Trigger_E_SetGuanQiaValue();
            case HKTriggerEventDefine.TrapEvent.LogicGuanQiaValue:
                return new Trigger_E_LogicValue();
            case HKTriggerEventDefine.TrapEvent.DesotrySceneItem:
                return new Trigger_E_DestorySceneItem();
            case HKTriggerEventDefine.TrapEvent.SetWayPoint:
                return new Trigger_E_SetWayPoint();
            case HKTriggerEventDefine.TrapEvent.PlayEffectInWorld:
                return new Trigger_E_PlayEffectInWorld();
            case HKTriggerEventDefine.TrapEvent.BanTask:
                return new Trigger_E_BanTask();
            case HKTriggerEventDefine.TrapEvent.DirectionGuildController:
                return new Trigger_E_DirectionGuildController();
            case HKTriggerEventDefine.TrapEvent.DestoryAllMonster:
                return new Trigger_E_DestoryAllMonster();
            case HKTriggerEventDefine.TrapEvent.AutoFightLogic:
                return new Trigger_E_AutoFightLogic();
        }
        return null;
    }

    /// <summary>
    /// 摄像机的Event
    /// </summary>
    public static NewTriggerBase GetEventInstance(HKTriggerEventDefine.HKCameraEvent type)
    {
        // ActiveGameobject and ActiveObj are separate cases: the first builds Trigger_T_AddPrefab
        // and the second builds Trigger_T_ActiveObject. SetGameSpeed builds
        // Trigger_T_SetTimeScale.
        switch (type)
        {
            case HKTriggerEventDefine.HKCameraEvent.ActiveGameobject:
                return new Trigger_T_AddPrefab();
            case HKTriggerEventDefine.HKCameraEvent.CameraPath:
                return new Trigger_T_CameraPath();
            case HKTriggerEventDefine.HKCameraEvent.ActiveMainCamera:
                return new Trigger_T_ActiveCamera();
            case HKTriggerEventDefine.HKCameraEvent.SetTransform:
                return new Trigger_T_SetTransform();
            case HKTriggerEventDefine.HKCameraEvent.PlayAnimation:
                return new Trigger_T_PlayAnimation();
            case HKTriggerEventDefine.HKCameraEvent.ActiveObj:
                return new Trigger_T_ActiveObject();
            case HKTriggerEventDefine.HKCameraEvent.SetAniamtorSpeed:
                return new Trigger_T_SetAnimatorSpeed();
            case HKTriggerEventDefine.HKCameraEvent.SetGameSpeed:
                return new Trigger_T_SetTimeScale();
            case HKTriggerEventDefine.HKCameraEvent.Hide_ShowUI:
                return new Trigger_T_HideUI();
            case HKTriggerEventDefine.HKCameraEvent.FirstMonster:
                return new Trigger_T_FirstMonster();
            case HKTriggerEventDefine.HKCameraEvent.PlaySound:
                return new Trigger_T_PlayAudio();
            case HKTriggerEventDefine.HKCameraEvent.MainCameraChange:
                return new Trigger_T_ChangeMainCameraParam();
            case HKTriggerEventDefine.HKCameraEvent.PlayTimeNode:
                return new Trigger_T_TimeNodePlay();
            case HKTriggerEventDefine.HKCameraEvent.SetBlackWindow:
                return new Trigger_T_SetBlackWindow();
            case HKTriggerEventDefine.HKCameraEvent.StopGuanQiaTime:
                return new Trigger_T_StopGuanQiaTime();
            case HKTriggerEventDefine.HKCameraEvent.SetScreenEffect:
                return new Trigger_T_SetScreenEffect();
        }
        return null;
    }
}
