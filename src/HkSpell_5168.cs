/*
 * Vanish-and-dash done entirely at the key frame. The owner is hidden, its collider enabled, its
 * yaw turned by a random angle and Banlock added before it moves along the new facing. The
 * completion callback shows it, triggers attack_04, plays an end effect at the bottom rig point
 * and removes Banlock. SpellEnd does not remove Banlock, so only that callback lifts it.
 */
using UnityEngine;
using System;

/// <summary>
/// 影武者 永御 
/// </summary>
public class HkSpell_5168 : HKSpellDataL
{
    public HkSpell_5168(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public override void SpellStart()
    {
        base.SpellStart();
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        this.owner.ShowOrHideByMeshRender(false, true, true);
        owner.collider.enabled = true;
        // The turn comes before MoveByTime reads forward, so the dash heads in the new random
        // direction.
        float angle = UnityEngine.Random.Range(0f, 360f);
        owner.HKTransform.localEulerAngles = new Vector3(owner.HKTransform.localEulerAngles.x, 
                                                         owner.HKTransform.localEulerAngles.y + angle,
                                                         owner.HKTransform.localEulerAngles.z);
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);


        // 底座向前移动
        HKToolsUtil.MoveByTime(owner.gameObject, 0.6f, 16, this.owner.HKTransform.forward, true, () => 
        {
            this.owner.ShowOrHideByMeshRender(true, true, true);
            this.owner.HKAnimator.SetTrigger("attack_04");

            HKEffectDataBase effectDataBase = new HKEffectDataBase { path = "FX/CH/CH_M058/FX_CH_M058_Skill_Youzou_End", effectBindPosType = EffectBindPosType.Rig_Point_Bottom };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);
            owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);

        });

    }
    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
