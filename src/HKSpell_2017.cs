/*
 * Drives a four-step combo from animation key frames. Each key frame first auto-targets and runs
 * the base handling. Then keyFrameIndex picks the step: the first three key frames each strike
 * once, and the fourth starts five strikes 0.3 s apart. Every strike hits all enemies in a line
 * area in front of the owner with the same force profile. The counter is reset in SpellStart.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 雕刻时光 战士7技能
/// </summary>
public class HKSpell_2017 : HKSpellDataL
{

    /// <summary>
    /// Counts key frames since SpellStart and selects the combo step in AttackKeyFrame.
    /// </summary>
    private int keyFrameIndex;

    public HKSpell_2017(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2017(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

        // Resets the combo so each cast starts again at the first step.
        keyFrameIndex = 0;
    }

    public override void AttackKeyFrame()
    {

        // Facing is updated before the strike, so the line area below points at the chosen target.
        AutoFindTarget();

        base.AttackKeyFrame();

        switch (keyFrameIndex)
        {
            // Steps 0 to 2 alternate between two named bones: Prop1, then Prop3, then Prop1.
            case 0:
                this.intervalAttack(2, "Bip01 Prop1");
                break;
            case 1:
                this.intervalAttack(2, "Bip01 Prop3");
                break;
            case 2:
                this.intervalAttack(2, "Bip01 Prop1");
                break;
            case 3:
                // Fires at 0, 0.3, 0.6, 0.9 and 1.2 s, five strikes in total, with no handle to
                // cancel them.
                vp_Timer.In(0f, a =>
                {
                    // The timer outlives this key frame, so each strike re-checks that the owner
                    // still exists.
                    if (null == this.owner || null == this.owner.HKTransform)
                    {
                        return;
                    }

                    intervalAttack(3, "Bip01 Prop3");
                }, null, 5, 0.3f);
                break;
        }

        // From the fifth key frame on, no case matches and only the counter advances.
        keyFrameIndex++;
    }

    private void intervalAttack(float _radius, string _bindName)
    {

        //获取左手武器
        GameObject leftPickaxeGameObject = HKFindTools.GetControlInChildren(owner.HKTransform, _bindName).gameObject;

        //遍历一个范围内的怪物

        //获取目标列表
        List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
            GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { 3f, 6.5f }, owner, HKSpriteDefine.HKSpritePower.Enemy);

        // A null result means no strike; an empty list simply skips the loop.
        if (null == list)
        {
            return;
        }

        foreach (HKSpriteL item in list)
        {
            if (null == item)
            {
                continue;
            }

            HKAttackParams myAttackParams = PackageAttackParams(owner, item);
            myAttackParams.spellHitInfo = new HitForceInfo() { hitForce = 10.0f, hitDownForce = 9.0f, hitBackForce = 10f };
            // A 0.2 s knockback at speed 5 is a light push compared with the heavy hits of other
            // spells.
            myAttackParams.hitBackSpeed = 5;
            //拍飞时间
            myAttackParams.hitBackDuration = 0.2f;

            CallInjuredFunction(myAttackParams);
        }
    }

}
