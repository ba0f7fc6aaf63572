using System;
using System.Collections.Generic;
using UnityEngine;

// 关卡事件触发器(NewTriggerManage.GetEventInstance 按 TrapEvent / MonsterQunEvent / MonsterAiEvent / HkHeroEvent 创建).
// Params come from the level config (TrapTriggerConfig.EventParams / TriggerConfigBase.EventParams).
#region 怪物群 / 机关群
public class Trigger_E_AddQun : NewTriggerBase
{
    public override string GetName()
    {
        return "添加怪物群";
    }

    /// <summary>
    /// Params[0] is the monster group index in the level config.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.LordQun(int.Parse(Params[0]));
    }
}

public class Trigger_E_DelQun : NewTriggerBase
{
    public override string GetName()
    {
        return "删除怪物群";
    }

    /// <summary>
    /// Params[0] is the monster group config ID.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.DelQun(int.Parse(Params[0]));
    }
}

public class Trigger_E_AddTrap : NewTriggerBase
{
    public override string GetName()
    {
        return "添加陷阱";
    }

    /// <summary>
    /// Params[0] is the trap index in the level config.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.LordTrap(int.Parse(Params[0]));
    }
}

public class Trigger_E_DelTrap : NewTriggerBase
{
    public override string GetName()
    {
        return "移除机关";
    }

    /// <summary>
    /// Params[0] is the trap config ID; every trap registered under it is destroyed.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.DelTrap(int.Parse(Params[0]));
    }
}

public class Triiger_E_LoopTrap : NewTriggerBase
{
    public override string GetName()
    {
        return "循环陷阱";
    }

    /// <summary>
    /// Params[0] is the trap index, Params[1] the interval in seconds: the trap is loaded again
    /// every interval while the level is Procing (HKGuanQiaPlay.AddAction runs each frame then).
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        int trapId = int.Parse(Params[0]);
        float interval = float.Parse(Params[1]);
        float lastTime = Time.time;
        HKGuanQiaPlay.Instance.AddAction(trapId, () =>
        {
            if (Time.time - lastTime >= interval)
            {
                lastTime = Time.time;
                HKGuanQiaPlay.LordTrap(trapId);
            }
        });
    }
}

public class Trigger_E_DestoryAllMonster : NewTriggerBase
{
    public override string GetName()
    {
        return "组织阵亡";
    }

    /// <summary>
    /// Kills every living enemy monster; their death actions run as for a normal kill.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        // Copied first: a death may remove the monster from the dictionary.
        List<HKSpriteMonsterL> monsters = new List<HKSpriteMonsterL>(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values);
        foreach (HKSpriteMonsterL monster in monsters)
        {
            if (monster != null && monster.gameObject != null && monster.power == HKSpriteDefine.HKSpritePower.Enemy && !monster.IsDead())
            {
                monster.Data.hp = 0;
                monster.Dead();
            }
        }
    }
}
#endregion

#region 场景机关 / 场景物品
public class Trigger_E_PlaySceneItem : NewTriggerBase
{
    public override string GetName()
    {
        return "播放场景陷阱";
    }

    /// <summary>
    /// Params[0] is the gear id of the scene traps; the rest are read by InitTrap.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSceneTrapBase trap in FindSceneTraps(int.Parse(Params[0])))
        {
            InitTrap(trap, Params);
            trap.Play();
        }
    }

    /// <summary>
    /// _params[1] is the target type, [3] the damage ratio of max HP, [4] knock-back and [5]
    /// knock-down. The caller plays the trap afterwards.
    /// </summary>
    public static void InitTrap(HKSceneTrapBase _trap, List<string> _params)
    {
        _trap.mTargetType = (SceneTrapDefine.TargetType)Enum.Parse(typeof(SceneTrapDefine.TargetType), _params[1]);
        _trap.Init(HKSceneTrapManage.PlayAudio, HKSceneTrapManage.PlayEffect, HKSceneTrapManage.PlayAudioByVector3);
        float radio = float.Parse(_params[3]);
        bool isBack = bool.Parse(_params[4]);
        bool isDown = bool.Parse(_params[5]);
        _trap.mAction = delegate(GameObject o, Action action)
        {
            HKSceneTrapManage.Dam(_trap, o, radio, action, isDown, isBack);
        };
    }

    /// <summary>
    /// 场景里 HKGearConfig.gearId 为 _gearId 的所有场景机关
    /// </summary>
    public static List<HKSceneTrapBase> FindSceneTraps(int _gearId)
    {
        List<HKSceneTrapBase> traps = new List<HKSceneTrapBase>();
        foreach (HKSceneTrapBase trap in UnityEngine.Object.FindObjectsOfType<HKSceneTrapBase>())
        {
            HKGearConfig gear = trap.GetComponent<HKGearConfig>();
            if (gear != null && gear.gearId == _gearId)
            {
                traps.Add(trap);
            }
        }
        if (traps.Count == 0)
        {
            HKDebug.LogOrange("没有找到场景机关：" + _gearId);
        }
        return traps;
    }
}

public class Trigger_E_SetSceneTrapShader : NewTriggerBase
{
    public override string GetName()
    {
        return "设置场景机关的Shader";
    }

    /// <summary>
    /// Params[0] is the gear id, Params[1] an HKShaderType name and Params[2] whether to apply it
    /// (false restores the default shader), as Trigger_O_SetShader does for objects.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKShaderDefine.HKShaderType type = (HKShaderDefine.HKShaderType)Enum.Parse(typeof(HKShaderDefine.HKShaderType), Params[1]);
        bool applyShader = bool.Parse(Params[2]);
        foreach (HKSceneTrapBase trap in Trigger_E_PlaySceneItem.FindSceneTraps(int.Parse(Params[0])))
        {
            if (applyShader)
            {
                HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(trap.gameObject, type, -1f);
            }
            else
            {
                HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(trap.gameObject);
            }
        }
    }
}

public class Trigger_E_OpenAndCloseSceneTrap : NewTriggerBase
{
    public override string GetName()
    {
        return "打开和关闭卷帘门";
    }

    /// <summary>
    /// Params[0] is the gear id, Params[1] true to start the scene trap, false to switch it off.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        bool open = bool.Parse(Params[1]);
        foreach (HKSceneTrapBase trap in Trigger_E_PlaySceneItem.FindSceneTraps(int.Parse(Params[0])))
        {
            if (open)
            {
                trap.Play();
            }
            else
            {
                trap.Enable = false;
            }
        }
    }
}

public class Trigger_E_AddSceneItem : NewTriggerBase
{
    public override string GetName()
    {
        return "添加机关";
    }

    /// <summary>
    /// Params[0] is the ID of a SceneItemConfig in the level config; it is spawned as the level
    /// load spawns its scene items.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (HKGuanQiaPlay.Instance.config == null)
        {
            return;
        }
        int id = int.Parse(Params[0]);
        SceneItemConfig sceneItem = HKGuanQiaPlay.Instance.config.SceneItems.Find(item => item.ID == id);
        if (sceneItem == null)
        {
            HKDebug.Error("没有找到静态物品：" + id, "HKDEBUG");
            return;
        }
        GameObject temp = new GameObject();
        HKTranslateTools.StringToTransform(sceneItem.hkDalroDexTransform, temp.transform);
        HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(sceneItem.ConfigID, temp.transform.position, temp.transform.localRotation);
        UnityEngine.Object.Destroy(temp);
        if (spriteL == null)
        {
            HKDebug.Error("静态物品初始化错误，id：" + sceneItem.ConfigID, "HKDEBUG");
            return;
        }
        spriteL.gameObject.name = "SceneTrap_" + sceneItem.ID;
        if (sceneItem.DeadTrap != -1)
        {
            if (spriteL.Behavior == null)
            {
                spriteL.Behavior = new HKAi_Behavior(spriteL);
            }
            spriteL.Behavior.DeadActions.Add(delegate
            {
                HKGuanQiaPlay.LordTrap(sceneItem.DeadTrap);
            });
        }
    }
}

public class Trigger_E_DestorySceneItem : NewTriggerBase
{
    public override string GetName()
    {
        return "删除静态物品";
    }

    /// <summary>
    /// Params[0] is the scene item ID; the item named "SceneTrap_" + ID is removed.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        GameObject go = GameObject.Find("SceneTrap_" + Params[0]);
        HKSpriteL spriteL = go == null ? null : go.GetComponent<HKSpriteL>();
        if (spriteL == null)
        {
            HKDebug.LogOrange("没有找到静态物品：" + Params[0]);
            return;
        }
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(spriteL.LocalId, true);
    }
}
#endregion

#region 关卡变量 / 回调 / 任务
public class Trigger_E_CallBackFunction : NewTriggerBase
{
    public override string GetName()
    {
        return "陷阱回调";
    }

    /// <summary>
    /// Params[0] names a callback registered with HKGuanQiaPlay.RegistTrapCallback, Params[1] is
    /// the int passed to it (0 when missing).
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        Action<int> action;
        if (!HKGuanQiaPlay.Instance.TrapCallback.TryGetValue(Params[0], out action))
        {
            HKDebug.LogOrange("没有注册陷阱回调：" + Params[0]);
            return;
        }
        action(Params.Count > 1 ? int.Parse(Params[1]) : 0);
    }
}

public class Trigger_E_SetGuanQiaValue : NewTriggerBase
{
    public override string GetName()
    {
        return "设置关卡变量";
    }

    /// <summary>
    /// Params[0] is the variable name (e.g. "机关变量", read by HKTrapBase), Params[1] its value.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.Instance.GuanqiaValue[Params[0]] = int.Parse(Params[1]);
    }
}

public class Trigger_E_CommitTask : NewTriggerBase
{
    public override string GetName()
    {
        return "提交任务";
    }

    /// <summary>
    /// Params[0] is the task id whose progress is submitted.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKRequestManager.getInstance().TaskProgressSubmit(int.Parse(Params[0]));
    }
}
#endregion

#region 导向点 / 特效 / 主角
public class Trigger_E_SetWayPoint : NewTriggerBase
{
    public override string GetName()
    {
        return "设置导向点";
    }

    /// <summary>
    /// Params[0] is the position the auto-fighting hero heads for next (HKAi_HeroAutoInstance); an
    /// empty value clears it. The point lives under the level object, so the level clear removes it.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (Params.Count == 0 || string.IsNullOrEmpty(Params[0]))
        {
            HKGuanQiaPlay.Instance.NextWayPoint = null;
            return;
        }
        if (HKGuanQiaPlay.Instance.NextWayPoint == null)
        {
            GameObject go = new GameObject("NextWayPoint");
            go.transform.parent = HKGuanQiaPlay.Instance.transform;
            HKGuanQiaPlay.Instance.NextWayPoint = go.transform;
        }
        HKGuanQiaPlay.Instance.NextWayPoint.position = HKTranslateTools.StringToVector3(Params[0]);
    }
}

public class Trigger_E_RegistSceneWayPoint : NewTriggerBase
{
    public override string GetName()
    {
        return "场景导向点";
    }

    /// <summary>
    /// Params[0] is a position, Params[1] a trap index: the trap is loaded once when the hero passes
    /// the point (HKAi_Tools_WayPoint).
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero == null || hero.Behavior == null)
        {
            HKDebug.LogOrange("主角没有AI，无法注册场景导向点");
            return;
        }
        int trapId = int.Parse(Params[1]);
        GameObject go = new GameObject("SceneWayPoint_" + trapId);
        go.transform.parent = HKGuanQiaPlay.Instance.transform;
        go.transform.position = HKTranslateTools.StringToVector3(Params[0]);
        go.AddComponent<HKAi_Tools_WayPoint>().Init(hero.Behavior, () =>
        {
            HKGuanQiaPlay.LordTrap(trapId);
        });
    }
}

public class Trigger_E_PlayEffectInWorld : NewTriggerBase
{
    public override string GetName()
    {
        return "在世界中播放特效";
    }

    /// <summary>
    /// Params[0] is the effect path, Params[1] the world position and Params[2], when given, the
    /// euler angles.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKEffectDataBase data = new HKEffectDataBase { path = Params[0], effectBindPosType = EffectBindPosType.None };
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, null);
        if (effect == null)
        {
            HKDebug.LogOrange("特效播放失败：" + Params[0]);
            return;
        }
        effect.transform.position = HKTranslateTools.StringToVector3(Params[1]);
        if (Params.Count > 2 && !string.IsNullOrEmpty(Params[2]))
        {
            effect.transform.eulerAngles = HKTranslateTools.StringToVector3(Params[2]);
        }
    }
}

public class Trigger_E_DirectionGuildController : NewTriggerBase
{
    public override string GetName()
    {
        return "陷阱方向箭头控制";
    }

    /// <summary>
    /// Params[0] shows (true) or hides (false) the hero's direction arrow.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero != null)
        {
            hero.DictionArrowSwitch(bool.Parse(Params[0]));
        }
    }
}

public class Trigger_E_AutoFightLogic : NewTriggerBase
{
    public override string GetName()
    {
        return "自动打怪逻辑";
    }

    /// <summary>
    /// Params[0] true gives the hero the auto-fight AI (where the scene allows it), false clears it.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero == null)
        {
            return;
        }
        if (bool.Parse(Params[0]))
        {
            hero.ToAutoFightInInstance();
        }
        else
        {
            hero.ClearAi();
        }
    }
}

public class Trigger_E_HeroEnterMap : NewTriggerBase
{
    public override string GetName()
    {
        return "主角进入地图";
    }

    /// <summary>
    /// Params[0] is the position the hero is shown at (HKSpriteManager.HeroEnterMap).
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().HeroEnterMap(HKTranslateTools.StringToVector3(Params[0]));
    }
}
#endregion

#region 怪物AI事件(target 为怪物)
public class Trigger_E_HideMonster : NewTriggerBase
{
    public override string GetName()
    {
        return "隐藏怪物";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKSpriteMonsterL monster = target.GetComponent<HKSpriteMonsterL>();
        if (monster != null)
        {
            monster.ShowOrHideByMeshRender(false);
        }
    }
}

public class Trigger_E_SetAi : NewTriggerBase
{
    public override string GetName()
    {
        return "设置怪物ai";
    }

    /// <summary>
    /// Params[0] switches the monster's AI on or off; switching on gives a monster without a
    /// behavior a new one, as Trigger_O_AiControl does.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKSpriteMonsterL monster = target.GetComponent<HKSpriteMonsterL>();
        if (monster == null)
        {
            return;
        }
        bool enable = bool.Parse(Params[0]);
        if (monster.Behavior != null)
        {
            monster.Behavior.Enable = enable;
        }
        else if (enable)
        {
            monster.Behavior = new HKAi_Behavior(monster);
            monster.Behavior.Enter();
        }
    }
}
#endregion

#region 关卡变量运算 / 禁用Task
public class Trigger_E_LogicValue : NewTriggerBase
{
    public override string GetName()
    {
        return "关卡变量运算";
    }

    /// <summary>
    /// Params[0] is the level variable (as in Trigger_E_SetGuanQiaValue; a missing one counts as 0),
    /// Params[1] the operator (+, -, * or /), Params[2] the operand.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        int value;
        HKGuanQiaPlay.Instance.GuanqiaValue.TryGetValue(Params[0], out value);
        int operand = int.Parse(Params[2]);
        switch (Params[1])
        {
            case "+": value += operand; break;
            case "-": value -= operand; break;
            case "*": value *= operand; break;
            case "/": value /= operand; break;
        }
        HKGuanQiaPlay.Instance.GuanqiaValue[Params[0]] = value;
        base.Executed(target, callback);
    }
}

public class Trigger_E_BanTask : NewTriggerBase
{
    public override string GetName()
    {
        return "禁用Task";
    }

    /// <summary>
    /// Params[0] is a task id: when it is the level's current task, the level stops reporting
    /// progress for it (HKTaskManager ignores reports while m_currentTaskId is 0).
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKTaskManager tasks = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance();
        if (tasks.m_currentTaskId == int.Parse(Params[0]))
        {
            tasks.m_currentTaskId = 0;
        }
        base.Executed(target, callback);
    }
}
#endregion
