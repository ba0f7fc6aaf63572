/*
 * Drops strikes on nearby enemies in turn while the attack is active. AttackStartEvent takes a
 * snapshot of enemies within 10 units and starts a 0.2 s repeating tick on the shared handle. Each
 * tick strikes the sprite at currentTargetIndex and advances the index, wrapping to 0. With no
 * enemies, the tick only spawns the same effect at a random spot near the owner. SpellStart clears
 * the list and index, and AttackEndEvent and SpellEnd cancel the tick.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 牛头技能 十字雷
/// </summary>
public class HKSpell_1303 : HKSpellDataL
{
    vp_Timer.Handle timeHandler = new vp_Timer.Handle();
    List<HKSpriteL> targets = new List<HKSpriteL>();
    /// <summary>
    /// Position in targets of the next strike. It persists across ticks so that strikes rotate
    /// through the list.
    /// </summary>
    int currentTargetIndex = 0;

    public HKSpell_1303(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        targets.Clear();
        currentTargetIndex = 0;
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        if (timeHandler != null)
        {
            timeHandler.Cancel();
        }
    }
    public override void AttackStartEvent()
    {
        HKDebug.Log("开始下十字架", "g", "HKDEBUG");
        //查找附近敌人
        targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 0, 10, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
        vp_Timer.In(0f, delegate(object a)
        {
            if (targets.Count > 0)
            {
                // With three targets, ticks strike indices 0, 1, 2, 0, 1 and so on, one strike
                // every 0.2 s.
                HKSpriteL target = targets[currentTargetIndex];
                if (null == target)
                {
                    // A null entry uses up a tick: the index moves on but nothing is spawned.
                    currentTargetIndex = (currentTargetIndex + 1) % targets.Count;
                }
                else
                {
                    var tmpEffectParams = new HKEffectDataBase()
                    {
                        path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_YunLuo_02",
                        IsRelativelyCoordinate = true
                    };
                    //效果创建
                    HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, target.gameObject);
                    // The lambda captures the local target, so the hit 0.1 s later lands on that
                    // sprite even though the index has already moved on.
                    vp_Timer.In(0.1f, () =>
                    {
                        //创建伤害

                        HKAttackParams tmpAttackParams = PackageAttackParams(owner, target);
                        tmpAttackParams.shakeScreenParams = new Vector4(0.2f, 0.5f, 0.2f, 0.1f);
                        tmpAttackParams.spellHitInfo = new HitForceInfo()
                        {
                            hitForce = 10f,
                            hitBackForce = 10f,
                            hitDownForce = 15f
                        };
                        CallInjuredFunction(tmpAttackParams);
                    }
                    );
                    currentTargetIndex++;
                    if (currentTargetIndex >= targets.Count)
                    {
                        currentTargetIndex = 0;
                    }
                }
            }
            else
            {
                const float offset = 5f;//附近找人
                // Offsets fall anywhere in [-5, 5] on x and z, a 10-by-10 square around the owner.
                // This branch deals no damage.
                float x = Random.Range(-offset, offset);
                float z = Random.Range(-offset, offset);

                //效果创建
                var tmpEffectParams = new HKEffectDataBase()
                {
                    path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_YunLuo_02",
                    IsRelativelyCoordinate = true
                };
                if (null == owner || null == owner.gameObject)
                    return;
                GameObject efffect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, owner.gameObject);
                if (null != efffect)
                    efffect.transform.position = new Vector3(efffect.transform.position.x + x, efffect.transform.position.y, efffect.transform.position.z + z);
            }
        }, null, -1, 0.2f, timeHandler);
    }
    public override void AttackEndEvent()
    {
        HKDebug.Log("十字架结束", "g", "HKDEBUG");
        if (timeHandler != null)
        {
            timeHandler.Cancel();
        }
    }
}
