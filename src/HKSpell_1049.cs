/*
 * Spell that spawns a start effect on the owner and runs two timers from it. At 0.7 s it adds buff
 * 1011 for 30 to enemies within 7.5 of the effect. From 1.4 s it drops 24 bolts one every 0.1 s at
 * random points up to 7.2 from the effect; each bolt hits enemies within hurtRadius and adds the
 * same buff. If the owner is gone when either timer fires, it cancels handle and despawns the
 * start effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//CH_Evil_Bolt_6 雷狱 闪电箭 1049
public class HKSpell_1049 : HKSpellDataL
{
    /// <summary>
    /// Radius of each bolt's hit check.
    /// </summary>
    private float hurtRadius = 3f;
    /// <summary>
    /// Bound to the bolt timer, so cancelling it from either callback stops the remaining bolts.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_1049(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase startEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Skill_Leiyu_Start",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };
        GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
            .HKExecuteEffect(startEffectData, Owner.gameObject);

        // One-shot, so the wide buff lands before the first bolt falls.
        vp_Timer.In(0.7f, delegate
        {
            if (null == Owner || null == Owner.HKTransform)
            {
                handle.Cancel();
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
                return;
            }

            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.2f, 0.2f, 0.8f);
            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpritesByTransform(effectGo.transform, 7.5f, 180,
                    Owner,
                    HKSpriteDefine.HKSpritePower.Enemy);
            if (null != sprites && sprites.Count > 0)
            {
                foreach (HKSpriteL sprite in sprites)
                {
                    if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                    {
                        continue;
                    }

                    sprite.AddBuff(1011, 30);
                }
            }
        });

        HKEffectDataBase leiEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Skill_Leiyu_End",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };

        // 24 bolts 0.1 s apart run from 1.4 s to 3.7 s (1.4 + 23 × 0.1).
        vp_Timer.In(1.4f, delegate()
        {
            if (null == Owner || null == Owner.HKTransform)
            {
                handle.Cancel();
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
                return;
            }
            GameObject targetGo = new GameObject();
            // Distance and angle are drawn separately, so points cluster toward the centre. Half
            // of them land within 3.6, although that disc is only a quarter of the full area.
            float distance = UnityEngine.Random.Range(0, 7.2f);
            float angle = UnityEngine.Random.Range(0f, 360f);
            Quaternion quaternion = Quaternion.Euler(0, angle, 0);
            // The rotation swings a forward offset of length distance around the vertical axis.
            // For example, angle 90 with distance 2 gives a point 2 units along +x from the
            // effect.
            targetGo.transform.position = effectGo.transform.position + quaternion * new Vector3(0, 0, distance);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
                .HKExecuteEffect(leiEffectData, targetGo);

            // The hit check runs in the same tick that the bolt effect spawns, with no delay.
            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpritesByTransform(targetGo.transform, hurtRadius, 180,
                    Owner,
                    HKSpriteDefine.HKSpritePower.Enemy);
            if (null != sprites && sprites.Count > 0)
            {
                foreach (HKSpriteL sprite in sprites)
                {
                    if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                    {
                        continue;
                    }

                    sprite.AddBuff(1011, 30);

                    HKAttackParams attackParams = PackageAttackParams(Owner, sprite);
                    attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10};
                    attackParams.hitBackSpeed = 0;
                    attackParams.isRotationToSource = false;

                    CallInjuredFunction(attackParams);
                }
            }

            // Each tick creates and destroys its own anchor.
            Destroy(targetGo);
        }, 24, 0.1f, handle);
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
