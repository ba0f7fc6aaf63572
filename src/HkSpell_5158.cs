/*
 * Vanishing dash: SpellStart turns the owner by a random yaw. The key frame hides its meshes, adds
 * the Banlock disable action and moves it along its facing. When the move completes, the owner
 * reappears, triggers attack_04, plays an end effect at its bottom rig point and loses Banlock.
 */
using UnityEngine;
using System;

/// <summary>
/// 影武者 疾步 
/// </summary>
public class HkSpell_5158 : HKSpellDataL
{
    public Vector3 toPos = Vector3.zero;
    public HkSpell_5158(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

        // Added to the current yaw, so the later dash heads in a random direction relative to
        // where the owner already faced.
        float angle = UnityEngine.Random.Range(0f, 360f);
        owner.HKTransform.localEulerAngles = new Vector3(owner.HKTransform.localEulerAngles.x,
                                                         owner.HKTransform.localEulerAngles.y + angle,
                                                         owner.HKTransform.localEulerAngles.z);
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        this.owner.ShowOrHideByMeshRender(false, true, true);
        this.owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);


        // 底座向前移动
        HKToolsUtil.MoveByTime(owner.gameObject, 0.6f, 16, this.owner.HKTransform.forward, true, () =>
        {
            // Runs only when the move finishes, so the owner stays hidden for the whole move.
            this.owner.ShowOrHideByMeshRender(true, true, true);
            this.owner.HKAnimator.SetTrigger("attack_04");


            HKEffectDataBase effectDataBase = new HKEffectDataBase 
            {
                path = "FX/CH/CH_M049/FX_CH_M049_Skill_Shunguang_End",
                effectBindPosType = EffectBindPosType.Rig_Point_Bottom,
            };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);
            this.owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);

        });

    }
    public override void SpellEnd()
    {
        base.SpellEnd();

        // Banlock is removed here as well, so it is lifted even when the spell ends before the
        // move's callback runs.
        owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }


}
