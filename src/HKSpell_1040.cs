/*
 * Spell that shakes the screen at start and marks a point 5 units ahead of the owner. From 0.8 s
 * it strikes enemies within 4 of that point 9 times, 0.4 s apart, adding buff 1012 for 20 with
 * zero knockback speed. The repeating timer is bound to handle, so if the owner or point is gone a
 * tick cancels the remaining repeats and stops all effects. A separate timer destroys the point
 * after 5 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_1040 : HKSpellDataL
{
    /// <summary>
    /// Passing this to vp_Timer.In lets a tick cancel the timer's remaining repeats.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_1040(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1040(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.3f, 0.3f, 0.3f);

        GameObject effectGo = new GameObject();
        // Fixed once at cast time, so later owner movement does not move the hit area.
        effectGo.transform.position = Owner.HKTransform.position + Owner.HKTransform.forward * 5f;
        // Ticks run from 0.8 s to 4.0 s (0.8 + 8 × 0.4), inside the point's 5 s lifetime.
        vp_Timer.In(0.8f, delegate
        {
            if (null == Owner || null == Owner.HKTransform || null == effectGo)
            {
                handle.Cancel();
                StopAllFX();
                return;
            }

            if (null == effectGo)
            {
                return;
            }

            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpritesByTransform(effectGo.transform, 4f, 180,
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

                    sprite.AddBuff(1012, 20);

                    HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                    attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10f};
                    attackParams.hitBackSpeed = 0;
                    CallInjuredFunction(attackParams);
                }
            }
        }, 9, 0.4f, handle);
        
        vp_Timer.In(5f, delegate
        {
            Destroy(effectGo);
            // Clearing the captured variable means any tick that still runs finds null and takes
            // the cancel path.
            effectGo = null;
        });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
