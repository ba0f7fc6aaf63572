/// <summary>
/// Adds to the base sprite animator hooks: leaving the third ATTACK_NAMES state fires the current
/// spell's key frame, and the ShapeChange event casts the logic to HKMonster_4006 and resets its
/// actions and spells.
/// </summary>
public class HKActionAR_4006 : HKSpriteAR
{
    public override void RegisterAnimatorEvent()
    {
        base.RegisterAnimatorEvent();

        states[ "Base Layer."+HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[2]].TransitionOut(()=>
        {
            if(null!=spriteL && spriteL.CurrentSpellDataL!=null)
				{
	            spriteL.CurrentSpellDataL.AttackKeyFrame();
				}
        });

        //变身 
        states["Base Layer.STATE_OTHER.ShapeChange"].On("ShapeChange", _i =>
        {
            if (null != spriteL)
            {
                HKMonster_4006 t = (HKMonster_4006)spriteL;
                if (null != t)
                {
                    t.ResetActionAndSpell();
                }
            }
        });
    }
}
