/*
 * Shows a circular warning and then strikes enemies around a child object of the owner named "1".
 * SpellStart must run before AttackKeyFrame, because it sets bindAttackGo, which AttackKeyFrame
 * uses as the center of the hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6007 : HKSpellDataL
{
    /// <summary>
    /// Set in SpellStart and kept for the key frame. It is the center of both the warning circle
    /// and the hit search.
    /// </summary>
    GameObject bindAttackGo;

    public HKSpell_6007(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();

        bindAttackGo = HKFindTools.FindChildByName(Owner.HKTransform, "1");
        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Yuan";

        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        effect.transform.localScale = new Vector3(7, 1, 7);
        // The circle sits at the child's position instead of the owner's pivot, so it matches
        // where AttackKeyFrame searches.
        effect.transform.position = bindAttackGo.transform.position;


        vp_Timer.In(0.8f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
        });
    }

    /// <summary>
    /// Calls the base AttackEndEvent before resolving hits. The 7 given to the search matches the 7
    /// by 7 scale of the warning circle.
    /// </summary>
    public override void AttackKeyFrame()
    {
        base.AttackEndEvent();

        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(bindAttackGo.transform, 7, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);

        foreach (HKSpriteL s in sprites)
        {
            // Null or dead targets are skipped, so a corpse is never hit again.
            if (null == s || null == s.HKTransform  || s.IsDead())
            {

                continue;
            }
            HKAttackParams attack_ = PackageAttackParams(owner, s);
            attack_.spellHitInfo = new HitForceInfo();
            attack_.spellHitInfo.hitBackForce = 10;
            attack_.spellHitInfo.hitDownForce = 10;
            attack_.spellHitInfo.hitForce = 10;
            attack_.hitBackSpeed = 20;
            attack_.hitBackDuration = 0.2f;
            // The knockback points outward from the child's position. A target to the child's east
            // is pushed east.
            attack_.hitDirection = (s.HKTransform.position - bindAttackGo.transform.position).normalized;
            CallInjuredFunction(attack_);
        }

    }


    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
