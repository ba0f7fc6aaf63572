/*
 * Summons four minions in bursts at the attack key frame. Each minion starts hidden at the owner's
 * position, dashes a short way in a random local direction, then appears with its own AI and a
 * looping effect.
 */
using UnityEngine;
using System;

/// <summary>
/// 召唤闪电怪
/// </summary>
public class HKSpell_6010 : HKSpellDataL
{

    public HKSpell_6010(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }


    public override void SpellStart()
    {
        base.SpellStart();
    }



    /// <summary>
    /// The trailing 4 and 0.5f on the vp_Timer call are its iteration count and interval. So the
    /// spawn callback runs four times, half a second apart, starting at once.
    /// </summary>
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        HKEffectDataBase effectData = new HKEffectDataBase();
        effectData.path = "FX/CH/CH_M062/FX_CH_M062_Skill_Leizi_Loop";
        effectData.IsRelativelyCoordinate = true;
        effectData.relativelybindLocalAngle = true;

        vp_Timer.In(0, delegate()
        {
            //召唤小怪
            HKSpriteMonsterL child = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(1456, Owner.transform.position, new Vector3(0, 0, 0), UnityEngine.Random.Range(-100000, -200000), true);
            child.ShowOrHideByMeshRender(false, 1, true);
            // The cast means the owner must be an HKSpriteMonsterL.
            child.monsterParent = (HKSpriteMonsterL)Owner;

            // The random point lies in a 10 by 10 square around the owner, in the owner's local
            // frame.
            Vector3 toPos = Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(UnityEngine.Random.Range(-5f, 5f), 0, UnityEngine.Random.Range(-5f, 5f));
            child.HKTransform.LookAt(toPos);
            float time = UnityEngine.Random.Range(0.16f, 0.3f);
            // The dash runs for the random time in the range 0.16 to 0.3 seconds. The same value
            // times the reveal below, so the minion appears where the dash ends.
            HKToolsUtil.MoveByTime(child.gameObject, time, 30, (toPos - Owner.HKTransform.position).normalized);

            vp_Timer.In(time, delegate()
            {
                child.ShowOrHideByMeshRender(true, 1, true);
                child.Behavior = new HKAi_Behavior(child);
                child.Behavior.Enter();

                // All four minions share the one effectData built above.
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, child.gameObject);
            });

        }, 4, 0.5f);

    }


    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
