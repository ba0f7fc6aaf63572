/*
 * Runs a two-phase warrior spell. Between AttackStartEvent and AttackEndEvent, a 0.2 s repeating
 * timer hits all enemies in range with a light knockback. After AttackEndEvent sets isAttackEnd,
 * animation key frames are counted. The second counted key frame delivers a heavy knockback hit
 * and a screen shake. SpellStart must reset keyFrameIndex and isAttackEnd on each cast, because
 * the key frame logic depends on both. timerHandle is the one handle shared by the start, end and
 * SpellEnd paths.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全力螺旋击 -  战士技能4
/// </summary>
public class HKSpell_2013 : HKSpellDataL
{

    /// <summary>
    /// 关键帧的idx
    /// </summary>
    private int keyFrameIndex;

    /// <summary>
    /// 攻击是否结束
    /// </summary>
    private bool isAttackEnd;

    //攻击用的timer
    private readonly vp_Timer.Handle timerHandle = new vp_Timer.Handle();

    public HKSpell_2013(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2013(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }


    public override void SpellStart()
    {
        base.SpellStart();

        // Without this reset, a second cast would resume counting from where the last cast
        // stopped.
        keyFrameIndex = 0;
        isAttackEnd = false;
    }

    public override void AttackStartEvent()
    {
        // Fires at once, then every 0.2 s until AttackEndEvent or SpellEnd cancels the handle.
        vp_Timer.In(0f, a =>
        {
            intervalAttack();
        }, null, -1, 0.2f, timerHandle);
    }

    public override void AttackEndEvent()
    {
        // Stops the repeating strikes before the final key frames are handled.
        if (null != timerHandle)
        {
            timerHandle.Cancel();
        }

        // Opens the gate in AttackKeyFrame, so only key frames after this point are counted.
        isAttackEnd = true;
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        // Cancels again in case the spell ends without AttackEndEvent having run.
        timerHandle.Cancel();
    }

    public override void AttackKeyFrame()
    {
        //如果攻击没有结束,那么就忽略关键帧
        if (!isAttackEnd)
        {
            // Returning here also skips the increment, so index 0 is always the first key frame
            // after AttackEndEvent.
            return;
        }

        //第一下打击
        if (keyFrameIndex == 0)
        {
            //获取一定范围内的目标
            List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                FindSpritesByTransform(owner.HKTransform, 3f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);

            foreach (HKSpriteL item in list)
            {
                if (null == item)
                {
                    continue;
                }
            }
        }
        else if (keyFrameIndex == 1)
        {
            // Second counted key frame: every enemy found with the values 6 and 180 gets a heavy
            // hit.
            List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                FindSpritesByTransform(owner.HKTransform, 6f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);

            foreach (HKSpriteL item in list)
            {
                HKAttackParams myAttackParams = PackageAttackParams(owner, item);
                // All three forces are set to 10, with a 0.3 s knockback at speed 20, which is
                // much stronger than the 0.1 s tick hits.
                myAttackParams.spellHitInfo = new HitForceInfo() { hitBackForce = 10.0f, hitDownForce = 10.0f, hitForce = 10.0f };
                myAttackParams.hitBackDuration = 0.3f;
                myAttackParams.hitBackSpeed = 20f;
                CallInjuredFunction(myAttackParams);
            }

            // Shakes once per key frame, outside the loop, so it happens even when no enemy is
            // found.
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.4f, 0.5f, 0.4f, 0.4f);
        }

        // Later key frames, at index 2 and up, match neither branch and only advance the counter.
        keyFrameIndex++;
    }

    private void intervalAttack()
    {
        // The timer keeps firing on its own schedule, so a dead or removed owner must be checked
        // on every tick.
        if (null == this.Owner || null == this.Owner.HKTransform || this.Owner.IsDead())
        {
            return;
        }

        List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
            FindSpritesByTransform(owner.HKTransform, 5f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);

        // An empty or missing result ends the tick without any hit.
        if (null == list || list.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < list.Count; ++i)
        {
            HKSpriteL item = list[i];
            if (null == item)
            {
                continue;
            }

            HKAttackParams myAttackParams = PackageAttackParams(owner, item);
            // The 0.1 s knockback keeps each tick's hit brief, which matches the 0.2 s tick
            // interval.
            myAttackParams.hitBackDuration = 0.1f;
            CallInjuredFunction(myAttackParams);
        }

    }
}
