/*
 * Hits every enemy inside a straight strip in front of the owner and pushes them back along the
 * owner's facing. SpellStart draws that strip with one box and two edge lines, sized from the same
 * hitWidth and hitHeight values that the key-frame query uses, so the warning matches the real hit
 * area.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6013 : HKSpellDataL
{
    /// <summary>
    /// The full width of the hit strip. The warning box is drawn at half this value in X, and its
    /// edge lines sit hitWidth / 2 to either side.
    /// </summary>
    float hitWidth = 7;
    /// <summary>
    /// Length of the hit strip. It is also the Z scale of the box and of both lines.
    /// </summary>
    const float hitHeight = 9;
    public HKSpell_6013(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();

        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Fang";

        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        effect.transform.localScale = new Vector3(hitWidth / 2, 1, hitHeight);

        HKEffectDataBase effectdata1 = new HKEffectDataBase();

        effectdata1.path = "FX/CH/COM/FX_CH_Com_Target_Line";

        effectdata1.IsRelativelyCoordinate = true;
        effectdata1.relativelybindLocalAngle = true;
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, hitHeight);
        effectLine1.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(hitWidth / 2, 0, 0);

        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, hitHeight);
        // With hitWidth 7 the two lines sit at +3.5 and -3.5 from the box center, 7 apart. That
        // matches the width passed to the Line query.
        effectLine2.transform.position = effect.transform.position +effect.transform.rotation* new Vector3(-hitWidth / 2, 0, 0);
        vp_Timer.In(0.8f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
        });
    }


    public override void AttackStartEvent()
    {
        base.AttackStartEvent();

    }


    public override void AttackKeyFrame()
    {

        // The Line query gets hitWidth and hitHeight as its size array, from the owner's
        // transform.
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(Owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { hitWidth, hitHeight }, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (sprites != null && sprites.Count > 0)
        {
            if (null != owner && null != owner.HKTransform)
            {
                foreach (HKSpriteL s in sprites)
                {
                    
                    HKAttackParams attack_ = PackageAttackParams(owner, s);
                    attack_.spellHitInfo = new HitForceInfo();
                    attack_.spellHitInfo.hitBackForce = 10;
                    attack_.spellHitInfo.hitDownForce = 10;
                    attack_.spellHitInfo.hitForce = 10;
                    attack_.hitBackSpeed = 20;
                    attack_.hitBackDuration = 0.2f;
                    // Every target is pushed the same way, along the owner's forward, whatever its
                    // side of the strip.
                    attack_.hitDirection = Owner.HKTransform.forward;
                    CallInjuredFunction(attack_);
                }

            }

        }

    }


}
