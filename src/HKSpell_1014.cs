/*
 * On the first and third key frames the owner's animator is frozen for 0.05 seconds as a hit
 * pause, instead of running the base key frame; every other key frame runs the base one.
 */
using UnityEngine;

public class HKSpell_1014: HKSpellDataL
{
    public HKSpell_1014(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1014(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    private int keyFrameIndex;
    public override void SpellStart()
    {
        base.SpellStart();

        this.keyFrameIndex = 0;

    }
    public override void AttackKeyFrame()
    {
        // Reset to 0 at SpellStart and raised first, so the first key frame counts as 1.
        keyFrameIndex ++ ;

        if (keyFrameIndex == 1 || keyFrameIndex == 3)
        {
            // With no owner or animator, key frames 1 and 3 do nothing at all.
            if (null != owner && null != owner.HKAnimator)
            {
                owner.HKAnimator.speed = 0;
                vp_Timer.In(0.05f, () => 
                {
                    owner.HKAnimator.speed = 1f;
                });
                
            }
        }
        else
        {
            base.AttackKeyFrame();
        }
    }


}
