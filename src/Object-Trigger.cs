/*
 * Object triggers built on ObjectTriggerBase that act on the sprites in SpriteLs or the
 * GameObjects in All; those that override Executed read their own values from Params index 2
 * onward. They switch or replace AI, cast spells, change faction, kill, toggle invulnerability,
 * rotate, move, animate and attach effects, move the main camera with a tween, and spill drops.
 * The drop triggers take the first list from a drop queue in HKGuanQiaPlay's data and remove it,
 * so one list is used up for each object served. Most values are read with int, bool, float and
 * Enum parsing, which throw on malformed text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 物体触发器
/// </summary>
#region 物体点击触发器
[Serializable]
public class Trigger_O_AiControl : ObjectTriggerBase
{
    public Trigger_O_AiControl()
    {
    }

    public override string GetName()
    {
        return "打开/关闭AI";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (null != monster)
            {
                if (monster.Behavior != null)
                {
                    // Params[2] sets Enable on an existing behavior; a sprite without one gets a
                    // new, entered HKAi_Behavior only when the value is true, and false leaves it
                    // without a behavior.
                    monster.Behavior.Enable = bool.Parse(Params[2]);
                }
                else
                {
                    if (bool.Parse(Params[2]))
                    {
                        monster.Behavior = new HKAi_Behavior(monster);
                        monster.Behavior.Enter();
                    }
                }
            }
        }
    }
}
#endregion

[Serializable]
public class Trigger_O_CastSpell : ObjectTriggerBase
{
    private string Name = "选择对象释放技能";

    public Trigger_O_CastSpell()
    {
    }

    public override string GetName()
    {
        return this.Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (monster != null)
            {
                int spellid = -1;
                // The spell id is parsed again for each sprite, so a bad id logs one error per
                // non-null sprite; the spell is cast with a null function argument.
                if (int.TryParse(Params[2], out spellid))
                {
                    monster.SpellByIdWithFunction(spellid, null);
                }
                else
                {
                    HKDebug.Error("剧情对象释放技能id错误. 在" + target.gameObject.name);
                }
            }
        }
    }
}

[Serializable]
public class Trigger_O_ChangeAi : ObjectTriggerBase
{
    public Trigger_O_ChangeAi()
    {
    }

    public override string GetName()
    {
        return "改变AI类型";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (null != monster)
            {
                // The old AI sub nodes are removed and the sprite idled before the new type is
                // added; AiType.None matches no case and leaves the behavior empty.
                monster.Behavior.RemoveAllSubNodes();
                monster.Idle();
                // Enum.Parse takes the member name, such as Battle, or its number: "3" also gives
                // Battle.
                AiType type = (AiType)Enum.Parse(typeof(AiType), Params[2]);
                switch (type)
                {
                    case AiType.Mercent:
                        monster.Behavior.AddSubNode(new HKAi_MercenBehavior(monster));
                        break;

                    case AiType.Battle:
                        monster.Behavior.AddSubNode(new HKAi_BattleBehavior(monster));
                        break;

                    case AiType.PVP:
                        monster.Behavior.AddSubNode(new HKAi_HeroPVP(monster));
                        break;

                }
            }
        }
    }

    private enum AiType
    {
        None,
        PVP,
        Mercent,
        Battle,
    }
}

[Serializable]
public class Trigger_O_ChangePower : ObjectTriggerBase
{
    public Trigger_O_ChangePower()
    {
    }

    public override string GetName()
    {
        return "改变对象势力";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (null != monster)
            {
                // Params[2] names an HKSpritePower member or gives its number, and is parsed again
                // for each sprite.
                HKSpriteDefine.HKSpritePower power = (HKSpriteDefine.HKSpritePower)Enum.Parse(typeof(HKSpriteDefine.HKSpritePower), Params[2]);
                monster.power = power;
            }
        }
    }
}

[Serializable]
public class Trigger_O_CoinBox : ObjectTriggerBase
{
    public Trigger_O_CoinBox()
    {
    }
    [SerializeField]
    private class Boxes
    {
        public List<CoinBoxStruct> boxes = new List<CoinBoxStruct>();
    }

    [SerializeField]
    private class CoinBoxStruct
    {
        public int id = 0;
        public int num = 0;
        public bool isRandom = true;
    }

    public override string GetName()
    {
        return "静态物体掉落事件";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        Boxes boxes = null;
        try
        {
            // Params[2] must be JSON that maps onto Boxes; any exception from LitJson is swallowed
            // and ends up at the null check below.
            boxes = LitJson.JsonMapper.ToObject<Boxes>(Params[2]);
        }
        catch (Exception)
        {

        }
        if (boxes == null)
        {
            HKDebug.Error("机关 " + target.name + "中CoinBox事件设置错误");
            return;
        }

        foreach (HKSpriteL monster in SpriteLs)
        {
            // A sprite that is not a coin box ends the whole trigger, after any earlier boxes in
            // SpriteLs have already dropped.
            if (!(monster is HKMonster_CoinBox))
            {
                HKDebug.Error("机关 " + target.name + "错误。只能给宝箱设置掉落事件。");
                return;
            }

            //播放宝箱掉落动画
            HKMonster_CoinBox coinBox = (HKMonster_CoinBox)monster;
            // The drop animation plays before the queue is checked, so a box still opens when
            // CoinBoxDrops is empty and the loop breaks.
            coinBox.PlayDrop();

            List<HKItemDataBase> lst = new List<HKItemDataBase>();

            if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.CoinBoxDrops.Count == 0)
            {
                break;
            }

            if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data != null && HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.CoinBoxDrops.Count > 0)
            {
                // The first queued list is consumed: an entry with id 7 and num 3 adds the same
                // item data three times, then the whole list is removed from CoinBoxDrops.
                List<Item> tempDropData = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.CoinBoxDrops[0];

                foreach (Item temp in tempDropData)
                {
                    HKItemDataBase itdb = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(temp.id);
                    for (int t = 0; t < temp.num; t++)
                    {
                        lst.Add(itdb);
                    }
                }
                HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.CoinBoxDrops.Remove(tempDropData);
            }

            // An empty item list returns, so later boxes in SpriteLs drop nothing.
            if (lst.Count == 0)
            {
                HKDebug.Error("宝箱没有拿到掉落物品");
                return;
            }

            HKDroper.AddDrop(lst.ToArray(), monster.HKTransform.position);
        }
    }
}

[Serializable]
public class Trigger_O_Dead : ObjectTriggerBase
{
    public Trigger_O_Dead()
    {
    }

    public override string GetName()
    {
        return "操作对象死亡";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (monster != null)
            {
                bool useInjuedAction = true;
                // Params[2] is read only when exactly three params exist, otherwise it defaults to
                // true; true sets nextInjuedDead instead of calling Dead() at once.
                if (Params.Count == 3)
                {
                    useInjuedAction = bool.Parse(Params[2]);
                }
                if (useInjuedAction)
                {
                    monster.nextInjuedDead = true;
                }
                else
                {
                    monster.Dead();
                }
            }
        }
    }
}

[Serializable]
public class Trigger_O_Drop : ObjectTriggerBase
{
    private enum DropType
    {
        怪物 = 1,
        精英 = 2,
        BOSS = 3,
        宝箱 = 4,
        静态物品 = 5
    }

    public Trigger_O_Drop()
    {
    }

    public override string GetName()
    {
        return "掉点东西";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (GameObject go in All)
        {
            if (go == null)
            {
                continue;
            }
            // Params[2] is a DropType number: 3 selects BossDrops and 5 BreakItem, while a number
            // outside 1 to 5 matches no case, leaves the list null and stops the trigger.
            DropType type = (DropType)(int.Parse(Params[2]));
            List<HKItemDataBase> lst = new List<HKItemDataBase>();

            GuanQiaPlayData tempData = HKGuanQiaPlay.Instance.data;

            List<List<Item>> tempDropData = null;
            switch (type)
            {
                case DropType.BOSS:
                    tempDropData = tempData.BossDrops;
                    break;
                case DropType.宝箱:
                    tempDropData = tempData.CoinBoxDrops;
                    break;
                case DropType.怪物:
                    tempDropData = tempData.MonsterDrops;
                    break;
                case DropType.精英:
                    tempDropData = tempData.EliteDrops;
                    break;
                case DropType.静态物品:
                    tempDropData = tempData.BreakItem;
                    break;
                
            }

            // A missing or empty queue returns for the whole trigger, so the remaining objects in
            // All get nothing.
            if (tempDropData == null || tempDropData.Count == 0)
            {
                HKDebug.Error(target.name + "掉落时，类型" + type + "已经没有掉落物了");
                return;
            }

            if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data != null && tempDropData.Count > 0)
            {
                // One list is taken per object: with two objects and one list left, the first
                // object drops it and the second hits the empty-queue return.
                List<Item> temp = tempDropData[0];
                foreach(Item it in temp)
                {
                    HKItemDataBase itdb = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(it.id);
                    for (int i = 0; i < it.num; i++)
                    {
                        lst.Add(itdb);
                    }
                }
                tempDropData.Remove(temp);

            }

            if (lst.Count == 0)
            {
                HKDebug.Error(target.name  + "没有拿到掉落物品");
                return;
            }

            // Items spill at the position of the object that consumed the list.
            HKDroper.AddDrop(lst.ToArray(), go.transform.position);
        }
    }
}

[Serializable]
public class Trigger_O_Invincible : ObjectTriggerBase
{
    public Trigger_O_Invincible()
    {
    }

    public override string GetName()
    {
        return "无敌事件";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (monster != null)
            {
                // true adds the Banlock disable action and false removes it.
                if (bool.Parse(Params[2]))
                {
                    HKDebug.LogBlue(monster.Data.m_name_i18n + "添加了无敌状态");
                    monster.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
                else
                {
                    HKDebug.LogBlue(monster.Data.m_name_i18n + "移除了无敌状态");
                    monster.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
            }
        }
    }
}

[Serializable]
public class Trigger_O_LookObject : ObjectTriggerBase
{
    private enum LookType
    {
        LookObject,
        LookPos
    }
    private LookType m_lookType;

    public Trigger_O_LookObject()
    {
    }

    public override string GetName()
    {
        return "让目标看向某处";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (monster != null)
            {
                // m_lookType is overwritten for each sprite. LookObject turns toward the sprite
                // GetHkSpriteL returns for Params[3], doing nothing when it returns null; LookPos
                // turns toward the position parsed from Params[4]; both pass 0.5 to Rotate.
                m_lookType = (LookType)Enum.Parse(typeof(LookType), Params[2]);
                switch (m_lookType)
                {
                    case LookType.LookObject:
                        HKSpriteL targetHKSpriteL = GetHkSpriteL(Params[3]);
                        if (targetHKSpriteL != null)
                        {
                            monster.Behavior.Rotate(targetHKSpriteL.HKTransform, 0.5f);
                        }
                        break;
                    case LookType.LookPos:
                        Vector3 targetPos = HKTranslateTools.StringToVector3(Params[4]);
                        monster.Behavior.Rotate(targetPos, 0.5f);
                        break;
                }
            }
            else
            {
                HKDebug.Error("剧情对象释放技能id错误. 在" + target.gameObject.name);
            }


        }
    }
}

[Serializable]
public class Trigger_O_MoveCamera : ObjectTriggerBase
{
    public Trigger_O_MoveCamera()
    {
    }

    public override string GetName()
    {
        return "平滑移动摄像机到目标";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // Exactly one non-null target sprite is required; zero, two or more, or a destroyed one
        // log an error and stop.
        if (SpriteLs.Count > 1)
        {
            HKDebug.Error("摄像机移动事件不能有2个目标");
            return;
        }

        if (SpriteLs.Count == 0)
        {
            HKDebug.Error("没有找到摄像机移动事件的目标");
            return;
        }

        HKSpriteL tar = SpriteLs[0];
        if (tar == null)
        {
            HKDebug.Error("摄像机要看的目标没了，请检查配置。");
            return;
        }


        Camera mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (mainCamera == null)
        {
            HKDebug.Error("错误，找不到主摄像机。");
            return;
        }
        // A TweenTransform left on the camera by an earlier run is destroyed so only the new tween
        // drives it.
        TweenTransform oldTween = mainCamera.GetComponent<TweenTransform>();
        if (oldTween != null)
        {
            UnityEngine.Object.Destroy(oldTween);
        }

        var obj = new GameObject(" Create by Trigger_O_MoveCamera.cs");
        HKSmoothFollow folowScript = mainCamera.GetComponent<HKSmoothFollow>();
        folowScript.enabled = false;
        // The end pose keeps the camera's current offset from its follow target: camera at
        // (0,10,-10) with the target at the origin gives an offset of (0,10,-10), so a sprite at
        // (5,0,3) yields an end position of (5,10,-7), with the camera's current rotation.
        Vector3 diff = mainCamera.transform.position - folowScript.target.transform.position;
        obj.transform.position = tar.transform.position;
        obj.transform.eulerAngles = mainCamera.transform.eulerAngles;
        obj.transform.position += diff;

        TweenTransform tween = mainCamera.gameObject.AddComponent<TweenTransform>();
        tween.style = UITweener.Style.Once;
        // The tween samples the curve over 0..1 whatever the duration in Params[2].
        tween.animationCurve = new AnimationCurve(new List<Keyframe> {
            new Keyframe(0,0),
            new Keyframe(1,1)
        }.ToArray());
        tween.from = mainCamera.transform;
        tween.to = obj.transform;
        // Params[2] is the tween duration and Params[3] a trap id loaded when the tween finishes.
        tween.duration = float.Parse(Params[2]);
        int TrapId = int.Parse(Params[3]);
        // With -1 no finish handler is set, so the helper object and the TweenTransform are not
        // destroyed by this trigger.
        if (TrapId != -1)
        {
            tween.SetOnFinished(new EventDelegate.Callback(() =>
            {
                HKGuanQiaPlay.LordTrap(TrapId);
                UnityEngine.Object.Destroy(obj);
                UnityEngine.Object.Destroy(tween);
            }));
        }
        tween.PlayForward();
    }
}

[Serializable]
public class Trigger_O_MoveToPos : ObjectTriggerBase
{
    private string Name = "选择对象释放技能";

    public Trigger_O_MoveToPos()
    {
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            // Sprites without a behavior are skipped, since the move is added as an AI sub node.
            if (monster != null && monster.Behavior != null)
            {
                Vector3 targetPos = HKTranslateTools.StringToVector3(Params[2]);
                // With exactly three params the sprite just moves to the position parsed from
                // Params[2]; otherwise Params[3] to Params[6] give isAddTargetRange, isChase and
                // the trap ids loaded on break and on finish, with -1 meaning no trap.
                if (Params.Count == 3)
                {
                    monster.Behavior.AddSubNode(new HKAi_MoveToPos(monster, targetPos));
                }
                else
                {
                    bool isAddTargetRange = bool.Parse(Params[3]);
                    bool isChase = bool.Parse(Params[4]);
                    int breakId = int.Parse(Params[5]);
                    int finishId = int.Parse(Params[6]);

                    monster.Behavior.AddSubNode(new HKAi_MoveToPos(monster, targetPos, isAddTargetRange, isChase, delegate
                    {
                        if (breakId != -1)
                        {
                            HKGuanQiaPlay.LordTrap(breakId);
                        }
                    }, delegate
                        {
                            if (finishId != -1)
                            {
                                HKGuanQiaPlay.LordTrap(finishId);
                            }
                        }));
                }

            }
        }
    }
}

[Serializable]
public class Trigger_O_OpenAndClose : ObjectTriggerBase
{
    public Trigger_O_OpenAndClose()
    {
    }

    public override string GetName()
    {
        return "开关一个物体";
    }
}

[Serializable]
public class Trigger_O_PlayAnimation : ObjectTriggerBase
{
    public Trigger_O_PlayAnimation()
    {
    }

    public override string GetName()
    {
        return "选择对象播放动画";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL monster in SpriteLs)
        {
            if (monster != null)
            {
                float percent = 0;
                // Params[3] is used only when exactly four params exist; otherwise 0 is passed
                // along with the action name from Params[2].
                if (Params.Count == 4)
                {
                    percent = float.Parse(Params[3]);
                }

                monster.ActionPlayAction.PlayActionByName(Params[2], percent);
            }
        }
    }
}

[Serializable]
public class Trigger_O_PlayEffectWithTarget : ObjectTriggerBase
{
    public Trigger_O_PlayEffectWithTarget()
    {
    }

    public override string GetName()
    {
        return "在对象身上播放特效";
    }

    /// <summary>
    /// Params[2] is the effect path; Params[3], when given, names the node the effect binds to.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (GameObject go in All)
        {
            if (go == null)
            {
                continue;
            }
            // Null objects in All are skipped, and each object gets a fresh effect description
            // that starts with no binding, so a bind name never carries over from another object.
            HKEffectDataBase data = new HKEffectDataBase { path = Params[2], effectBindPosType = EffectBindPosType.None };
            if (Params.Count > 3 && !string.IsNullOrEmpty(Params[3]))
            {
                data.effectBindPosType = EffectBindPosType.BindName;
                data.bindName = Params[3];
            }
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, go);
        }
    }
}
