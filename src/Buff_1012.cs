/// <summary>
/// Slows the target by a configured percentage. The constructor turns params into a multiplier.
/// Execute sets the target's move speed to a base speed times that multiplier and passes it to
/// ForceUpdateRunSpeed. Delete writes back the target's initMoveSpeed.
/// </summary>
public class Buff_1012 : HKBuffL
{
    private float slowDownValue = 1.0f;
    private float oldMoveSpeed = 8;
    public Buff_1012(HKBuffData _buffData) : base( _buffData)
    {
        string parmams = _buffData.parmams;
        float value = 1;
        if(float.TryParse(parmams, out value))
        {
            // Example: params "30" gives 0.3 and then 0.7, so the target keeps 70% of the base
            // speed. Unparsable params leave the multiplier at 1.
            slowDownValue = value * 0.01f;
            slowDownValue = 1 - slowDownValue;
            HKDebug.Log("获取到减速的目标数值 = " + slowDownValue);
        }
    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);

        if(null != _spriteL)
        {
            oldMoveSpeed = _spriteL.Data.move_speed;
            // The base speed comes from the buff owner, or from the occupation-level table when
            // the owner is a hero, not from _spriteL.
            float ms = (float)owner.Data.move_speed;
            if (null != (owner as HKHeroL))
            {
                var levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
                if (levelData != null)
                {
                    ms = levelData.move_speed;
                }
            }
            _spriteL.Data.move_speed = ms * slowDownValue;
            HKDebug.Log("speed = " + _spriteL.Data.move_speed);
            _spriteL.ForceUpdateRunSpeed(_spriteL.Data.move_speed);
        }
    }

    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        _spriteL.Data.move_speed = _spriteL.initMoveSpeed;
        _spriteL.ForceUpdateRunSpeed(_spriteL.Data.move_speed);
    }
}
