/*
 * Spell with two phases sharing one instance. SpellStart spawns a start effect and, 0.1 s later,
 * links that effect's HKLuanbingCollider back to this spell; for the next 1.5 s SpellUpdate drags
 * the sprites recorded by SpriteEnterEffectTrigger along the collider's forward. The attack key
 * frame runs JianYu, which places a warning circle 7 units ahead and rains 44 strikes inside it
 * while a hero owner steers the circle with the joystick. Reset runs when the strikes stop or
 * after 3.5 s, and it clears the state of both phases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// CH_Bing_Bing_8   寒冰斩    1042
public class HKSpell_1042 : HKSpellDataL
{
    /// <summary>
    /// Set 0.1 s after SpellStart and cleared by Reset. While it is null, SpriteEnterEffectTrigger
    /// records nothing and SpellUpdate drags nothing.
    /// </summary>
    private HKLuanbingCollider collider;
    /// <summary>
    /// The circle that JianYu spawns and SpellUpdate steers. Strikes are placed relative to it, and
    /// Reset despawns it.
    /// </summary>
    GameObject warningEffect;
    /// <summary>
    /// True from JianYu until Reset. It gates steering, and each strike tick checks it to decide
    /// whether to stop.
    /// </summary>
    private bool isJoy;
    /// <summary>
    /// Caught sprites mapped to their CharacterController, which SpellUpdate moves. Each sprite
    /// appears once, because SpriteEnterEffectTrigger checks ContainsKey first.
    /// </summary>
    Dictionary<HKSpriteL, CharacterController> sprites = new Dictionary<HKSpriteL, CharacterController>();
    private float angularSpeed = 300f;
    /// <summary>
    /// Sets the circle's x and z scale and bounds the random strike offsets.
    /// </summary>
    private float warningRadius = 3.5f;
    /// <summary>
    /// Units per second the circle moves while it is being steered.
    /// </summary>
    private float warningMoveSpeed = 4;
    /// <summary>
    /// Gates the drag in SpellUpdate. It is true at SpellStart and false 1.6 s later (0.1 s + 1.5
    /// s).
    /// </summary>
    private bool isMove = true;
    /// <summary>
    /// Bound to the strike timer so that a tick can cancel the remaining strikes.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_1042(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1042(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        isMove = true;
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.2f, 0.2f, 1f);
        HKEffectDataBase startEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Skill_Luanbing_Start",
            effectBindPosType = EffectBindPosType.None,
        };
        GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
            .HKExecuteEffect(startEffectData, Owner.gameObject);

        vp_Timer.In(0.1f, delegate()
        {
            collider = effectGo.GetComponentInChildren<HKLuanbingCollider>();
            collider.spelldataL = this;
            collider.gameObject.layer = LayerMask.NameToLayer("Default");

            // The drag lasts 1.5 s after the collider is linked. After that the caught sprites are
            // released.
            vp_Timer.In(1.5f, delegate()
            {
                isMove = false;

                sprites.Clear();
            });
        });
    }


    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        JianYu();
    }

    private void JianYu()
    {
        isJoy = true;
        HKEffectDataBase warningEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Yuan",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };

        HKEffectDataBase jianEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Skill_Bingyu_End",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };

        warningEffect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
            .HKExecuteEffect(warningEffectData, Owner.gameObject);
        warningEffect.transform.position = Owner.HKTransform.position + Owner.HKTransform.forward * 7f;
        warningEffect.transform.localScale = new Vector3(warningRadius, 1, warningRadius);
        warningEffect.transform.rotation = Owner.HKTransform.rotation;

        vp_Timer.In(0, delegate()
        {
            // Checked on every tick. Once isJoy goes false (for example, after the 3.5 s Reset) or
            // the owner is gone or dead, the remaining strikes are cancelled.
            if (!isJoy || null == Owner || null == Owner.HKTransform || Owner.IsDead())
            {
                handle.Cancel();
                Reset();
                return;
            }

            // With warningRadius 3.5, x falls in [-2.9, 2.9] and z in [-4.5, 2.5] around the
            // circle's centre. The offset is then rotated into the circle's own frame.
            Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(
                -(warningRadius - 0.6f), warningRadius - 0.6f), 0,
                UnityEngine.Random.Range(-warningRadius - 1, warningRadius - 1));
            GameObject jianEffect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
                .HKExecuteEffect(jianEffectData, warningEffect);
            jianEffect.transform.position = warningEffect.transform.position +
                                            warningEffect.transform.rotation * randomPosition;

            // Each strike hits 0.2 s after it appears.
            vp_Timer.In(0.2f, delegate()
            {
                List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                    .FindSpritesByTransform(jianEffect.transform, 2f, 180,
                        Owner,
                        HKSpriteDefine.HKSpritePower.Enemy);
                if (null != sprites)
                {
                    foreach (HKSpriteL sprite in sprites)
                    {
                        if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                        {
                            continue;
                        }

                        HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                        // These fields are set on the existing spellHitInfo, so any other values
                        // PackageAttackParams put there are kept.
                        attackParams.spellHitInfo.hitForce = 10f;
                        attackParams.spellHitInfo.hitBackForce = 0;
                        attackParams.spellHitInfo.hitDownForce = 0;

                        attackParams.shakeScreenParams = new Vector4(0.012f, 0.012f, 0.012f, 0.012f);
                        CallInjuredFunction(attackParams);
                    }
                }
            });
        }, 44, 0.075f, handle);

        // Ends the warning phase even if the strike timer is still running. The next tick then
        // sees isJoy false and cancels.
        vp_Timer.In(3.5f, delegate()
            {
                Reset();
            }
        );
    }

    public override void SpellUpdate()
    {
        if (isMove)
        {
            if (null != collider && null != sprites && sprites.Count > 0)
            {
                // Iterates over a copy because dead or destroyed sprites are removed from the
                // dictionary inside the loop.
                foreach (KeyValuePair<HKSpriteL, CharacterController> keyValuePair in new List<KeyValuePair<HKSpriteL, CharacterController>>(sprites))
                {
                    if (null == keyValuePair.Key || null == keyValuePair.Key.HKTransform ||
                        keyValuePair.Key.IsDead())
                    {
                        sprites.Remove(keyValuePair.Key);
                        continue;
                    }

                    // Drags each caught sprite along the collider's forward at 5 units per second.
                    keyValuePair.Value.Move(collider.transform.forward * Time.deltaTime * 5);
                }
            }
        }

        // Steering applies only when the owner is an HKHeroTurnedL and the circle still exists.
        if (isJoy && (Owner is HKHeroTurnedL) && null != warningEffect)
        {
            if (!HKJoystickListener.isStopAnimation)
            {
                float angle = HKJoystickListener.JoystickByCurrentCameraRotation();

                if (angle != warningEffect.transform.localEulerAngles.y)
                {
                    warningEffect.transform.rotation = Quaternion.Euler(0f, angle, 0f);
                    Vector3 tempPosition = warningEffect.transform.position +
                                           warningEffect.transform.forward * Time.deltaTime * warningMoveSpeed;
                    float dis = Vector3.Distance(Owner.HKTransform.position, tempPosition);
                    // Keeps the circle within 10 of the owner. At a distance of 10.4, the position
                    // is pulled 0.4 back toward the owner, landing at exactly 10.
                    if (dis > 10)
                    {
                        warningEffect.transform.position = tempPosition +
                                                           (Owner.HKTransform.position - tempPosition).normalized *
                                                           (dis - 10);
                    }
                    else
                    {
                        warningEffect.transform.position = tempPosition;
                    }
                }
            }
        }
    }

    void Reset()
    {
        // Clears the drag list and the collider as well. A Reset that comes during the drag phase
        // therefore also ends the drag.
        sprites.Clear();
        collider = null;
        isJoy = false;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(warningEffect);
        warningEffect = null;
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

    public void SpriteEnterEffectTrigger(HKSpriteL spriteL)
    {
        // Before the collider is linked, or after Reset, no sprite is recorded.
        if (null == collider)
        {
            return;
        }
        // Only monsters graded below Elite (normal ones) are catchable.
        if (spriteL.power == HKSpriteDefine.HKSpritePower.Enemy 
            && spriteL.Data.m_type<(int)HKSpriteDefine.HKMonsterTypes.Elite 
            && !sprites.ContainsKey(spriteL))
        {
                CharacterController rigidbody = spriteL.GetComponent<CharacterController>();
                sprites.Add(spriteL,rigidbody);
        }
    }
}
