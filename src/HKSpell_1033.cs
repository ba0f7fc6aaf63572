/*
 * Spell that strikes enemies around the owner on each attack key frame, respawns its effect on
 * every second hit and fires a finishing animation on the tenth. While isJoy is true, SpellUpdate
 * turns the hero toward the joystick heading and moves the owner forward, so the player steers
 * during the channel. SpellStart resets the counter, the flag and the finisher parameter, so each
 * cast starts the sequence from the beginning.
 */
using System.Collections.Generic;
using UnityEngine;

// CH_Evil_Du_4 灵气激流 1033
public class HKSpell_1033 : HKSpellDataL
{
    /// <summary>
    /// Counts key frames since SpellStart. The tenth one ends steering and plays the finisher.
    /// </summary>
    private int hurtCount;
    GameObject effectGo;
    /// <summary>
    /// Gates joystick steering in SpellUpdate. It is cleared on the tenth hit and set again by the
    /// next SpellStart.
    /// </summary>
    private bool isJoy = true;

    public HKSpell_1033(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1033(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        hurtCount = 0;
        isJoy = true;
        // Clears attack_06 at the start of each cast. The tenth hit sets it again as a trigger.
        Owner.HKAnimator.SetBool("attack_06", false);
        effectGo = CreateEffect();
    }

    public override void AttackKeyFrame()
    {
        hurtCount++;
        CalHurt();
        // Hits 1 to 9 keep steering. On hit 10 the finisher fires, steering stops, and the joy
        // action is disabled for 1 s.
        if (hurtCount == 10)
        {
            Owner.HKAnimator.SetTrigger("attack_06");
            isJoy = false;
            Owner.AddDisableAction(HKSpriteStateDisableActionDefine.joy);
            vp_Timer.In(1f, delegate
            {
                Owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.joy);
            });
        }
        else
        {
            // On even hits below 10 (2, 4, 6 and 8) the old effect is despawned and a fresh one
            // spawned, so the effect restarts every other hit.
            if (hurtCount % 2 == 0)
            {
                if (null != effectGo)
                {
                    HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
                }

                effectGo = CreateEffect();
            }
        }
    }

    public override void SpellUpdate()
    {
        if (isJoy && HKJoystickListener.joystickAngle != 0)
        {
            // The joystick angle is taken relative to the camera, so adding the camera's rotation
            // gives a world heading. The forward move at speed 3 then follows that heading.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(HKJoystickListener.joystickAngle +
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, true);
            HKToolsUtil.MoveControl(owner.gameObject, 3, owner.HKTransform.forward, true);
        }
    }

    GameObject CreateEffect()
    {
        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Evil_Du/FX_CH_Evil_Du_Skill_Luanchui",
            effectBindPosType = EffectBindPosType.None,
        };
        return HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, Owner.gameObject);
    }

    public void CalHurt()
    {
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.25f, 0.25f, 0.25f, 0.05f);
        if (null == owner.HKTransform || null == owner)
        {
            return;
        }

        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
            .FindSpritesByTransform(owner.HKTransform, 0f, 4f, 180,
                owner,
                HKSpriteDefine.HKSpritePower.Enemy);
        if (null != sprites && sprites.Count > 0)
        {
            foreach (HKSpriteL findSprite in sprites)
            {
                if (null == findSprite)
                {
                    continue;
                }

                HKAttackParams attackParams = PackageAttackParams(owner, findSprite);
                attackParams.IsShakeScreen = false;
                CallInjuredFunction(attackParams);
            }
        }
    }
}
