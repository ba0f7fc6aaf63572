/*
 * A channelled beam. SpellStart clears isJoy and may remember one nearby enemy as
 * netPkSearchTarget. AttackKeyFrame plays the effect on the owner, sets isJoy and starts 15 damage
 * ticks 0.28 s apart in a 4 by 12 line ahead, with knockback zeroed; after 4.5 s the effect is
 * removed and isJoy cleared. SpellUpdate turns the owner toward the remembered target in
 * multi-player PVP, or else toward the joystick while isJoy is set. SpellEnd cancels the ticks and
 * despawns the effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_3010 : HKSpellDataL
{
    /// <summary>
    /// Degrees per second for joystick turning; at 60 fps that is 7.5 degrees per frame.
    /// </summary>
    private float angularSpeed = 450f;
    /// <summary>
    /// Set by AttackKeyFrame and cleared at SpellStart and by the 4.5 s timer; it gates joystick
    /// steering in SpellUpdate.
    /// </summary>
    private bool isJoy;
    private GameObject effectGo;
    vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_3010(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3010(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        isJoy = false;

        // The search distance comes from localData.defaultAutoFindDistance; when nothing is found,
        // the earlier netPkSearchTarget is left as is.
        var target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, localData.defaultAutoFindDistance, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != target)
        {
            netPkSearchTarget = target;
        }
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        isJoy = true;
        var effectData = new HKEffectDataBase
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_Jiguang_End",
            effectBindPosType = EffectBindPosType.None,
        };
        effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, Owner.gameObject);

        // Ticks run at 0, 0.28, up to 3.92 s, so all 15 fall inside the 4.5 s effect time.
        vp_Timer.In(0, () =>
        {
            // A dead or missing owner removes the effect and cancels the remaining ticks at once.
            if (null == Owner || null == Owner.HKTransform || Owner.IsDead())
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
                handle.Cancel();
                return;
            }
            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(Owner.HKTransform,
                HKSpellDefine.AttackRangeType.Line,
                new float[] { 4, 12 },
                owner,
                HKSpriteDefine.HKSpritePower.Enemy);
            if (null != sprites && sprites.Count > 0)
            {
                foreach (HKSpriteL sprite in sprites)
                {
                    if(null == sprite || null == sprite.HKTransform || sprite.IsDead())
                    {
                        continue;
                    }
                    HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                    // Zeroing the three forces and hit-back speed leaves the hits with damage but
                    // no push-back.
                    attackParams.spellHitInfo.hitForce = 0;
                    attackParams.spellHitInfo.hitBackForce = 0;
                    attackParams.spellHitInfo.hitDownForce = 0;
                    attackParams.hitBackSpeed = 0;
                    CallInjuredFunction(attackParams);
                }
            }
        }, 15, 0.28f, handle);

        vp_Timer.In(4.5f, () =>
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
            isJoy = false;
        });

    }

    public override void SpellUpdate()
    {
        if (null != owner && null != netPkSearchTarget && CommonTools.IsInMorePVP(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero))
        {
            //转向目标方向
            HKToolsUtil.HKLookAtIgnoreY(owner.HKTransform, netPkSearchTarget.HKTransform);
        }
        else if(Owner is HKHeroL && isJoy && !HKJoystickListener.isStopAnimation)
        {
            //转向摇杆方向;
            float rotValue = HKJoystickListener.JoystickByCurrentCameraRotation();
            // RotateTowards caps each frame's turn at angularSpeed * deltaTime, so the owner
            // swings gradually to the joystick yaw while keeping its x and z angles;
            // CheckAngleForSkill runs after each change.
            if (rotValue != Owner.HKTransform.localEulerAngles.y)
            {
                Owner.HKTransform.rotation = Quaternion.RotateTowards(Owner.HKTransform.rotation,
                    Quaternion.Euler(new Vector3(Owner.HKTransform.localEulerAngles.x, rotValue, Owner.HKTransform.localEulerAngles.z)),
                    angularSpeed * Time.deltaTime);
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.moveControl.CheckAngleForSkill();
            }
        }
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        if(null != handle)
        {
            handle.Cancel();
        }
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
    }

}
