/*
 * Runs a warrior spell that, once its attack animation starts, strikes the nearest enemy in a
 * line-shaped area in front of the owner every 0.2 s. The repeating strikes are tied to
 * timerHandle, so AttackEndEvent or SpellEnd can stop them. targetSprite is cleared at SpellStart
 * and again on every tick. At attack end, the hero turns toward the joystick direction, or picks a
 * target automatically when the stick is idle.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 花火连环击 - 战士技能1
/// </summary>
public class HKSpell_2010 : HKSpellDataL
{

    //目标人物
    private HKSpriteL targetSprite;

    //攻击用的timer
    private readonly vp_Timer.Handle timerHandle = new vp_Timer.Handle();

    //攻击动画是否使用root motion
    private bool oldAnimatorRootMotion = true;

    public HKSpell_2010(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2010(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    /// <summary>
    /// 技能开始
    /// </summary>
    public override void SpellStart()
    {
        base.SpellStart();
        targetSprite = null;
    }

    public override void AttackStartEvent()
    {

        // Delay 0 makes the first strike immediate; -1 repeats with a 0.2 s interval until
        // timerHandle is cancelled.
        vp_Timer.In(0f, a =>
        {
            intervalAttack();
        }, null, -1, 0.2f, timerHandle);
    }

    private void intervalAttack()
    {
        // Searches for enemies of the owner in a Line range described by the values 5 and 6.
        List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
            GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { 5f, 6f }, owner, HKSpriteDefine.HKSpritePower.Enemy);

        // Cleared on every tick so a target found on an earlier tick is never hit again by
        // mistake.
        this.targetSprite = null;
        if (null != list && list.Count > 0)
        {
            // Only the single closest enemy in the list is struck, even when several are in range.
            this.targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteWithMinDistanceByList(list, owner.HKTransform);
        }

        // If nothing is found this tick, no target is hit on this tick.
        if (null == this.targetSprite)
        {
            return;
        }

        HKAttackParams packageAttackParams = PackageAttackParams(owner, targetSprite);
        packageAttackParams.hitBackDuration = 0.1f;
        CallInjuredFunction(packageAttackParams);
    }

    /// <summary>
    /// 攻击结束,并开启EndCD
    /// </summary>
    public override void AttackEndEvent()
    {
        if (null != timerHandle)
        {
            timerHandle.Cancel();
        }

        // A non-zero angle means the stick is held. The camera's rotation is added to turn it into
        // a world heading; for example, stick 90 with camera 30 rotates the hero to 120.
        if (HKJoystickListener.joystickAngle != 0f)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation);
        }
        else
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, () =>
            {
                AutoFindTarget();
            });
        }
    }

    /// <summary>
    /// 技能结束
    /// </summary>
    public override void SpellEnd()
    {
        // Cancelling before base.SpellEnd ensures no strike tick runs after the spell has ended.
        if (null != timerHandle)
        {
            timerHandle.Cancel();
        }
        base.SpellEnd();
    }

}
