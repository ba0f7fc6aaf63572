/*
 * Blinks the caster. SpellStart plays a start effect and adds the Banlock disable action. The
 * attack key frame then moves the caster, plays an end effect, triggers attack_04 and removes
 * Banlock. The destination is toPos when set, otherwise a random direction. SpellEnd removes
 * Banlock again, so it is lifted even when the finish step never runs.
 */
using System;
using UnityEngine;

public class HKSpell_7008 : HKSpellDataL
{
    /// <summary>
    /// Zero means unset. A nonzero value is used once and then reset, so a destination at the world
    /// origin is treated as no destination.
    /// </summary>
    public Vector3 toPos = new Vector3();
    public HKSpell_7008(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effectStart = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M038/FX_CH_M038_Skill_Shanxian_Start",
            IsRelativelyCoordinate = true,

        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectStart, owner.gameObject);
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        if (toPos != Vector3.zero)
        {
            // After 0.6 s the caster is placed at toPos and shown, and toPos is cleared. The next
            // cast then falls back to the random move unless toPos is set again.
            vp_Timer.In(0.6f, delegate ()
            {
                owner.HKTransform.position = toPos;
                owner.ShowOrHideByMeshRender(true, true, true);
                toPos = Vector3.zero;
                owner.HKAnimator.SetTrigger("attack_04");
                HKEffectDataBase effectEnd = new HKEffectDataBase()
                {
                    path = "FX/CH/CH_M038/FX_CH_M038_Skill_Shanxian_End",
                    IsRelativelyCoordinate = true,

                };
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectEnd, owner.gameObject);
                owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            }, null);
        }
        else
        {
            // A random yaw of 0 to 360 degrees is added to the current heading. MoveByTime then
            // gets 0.6 and 10 * 1.6 = 16 along the new forward, and the finish steps run in its
            // callback.
            float angle = UnityEngine.Random.Range(0f, 360f);
            owner.HKTransform.localEulerAngles = new Vector3(owner.HKTransform.localEulerAngles.x, owner.HKTransform.localEulerAngles.y + angle, owner.HKTransform.localEulerAngles.z);
            HKToolsUtil.MoveByTime(owner.gameObject, 0.6f, 10 * 1.6f, owner.HKTransform.forward, true, delegate ()
            {
                owner.ShowOrHideByMeshRender(true, true, true);
                owner.HKAnimator.SetTrigger("attack_04");
                HKEffectDataBase effectEnd = new HKEffectDataBase()
                {
                    path = "FX/CH/CH_M038/FX_CH_M038_Skill_Shanxian_End",
                    IsRelativelyCoordinate = true,

                };
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectEnd, owner.gameObject);
                owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            });
        }

        
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }
}
