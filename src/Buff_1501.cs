/// <summary>
/// Slows the target by a configured percentage. The constructor turns params into a multiplier.
/// Execute applies base speed times that multiplier and pushes the result to ForceUpdateRunSpeed.
/// Delete restores the speed that was saved at Execute.
/// </summary>
public class Buff_1501 : HKBuffL
{
    private float slowDownValue = 1.0f;
    private float oldMoveSpeed = 8;
    public Buff_1501(HKBuffData _buffData) : base( _buffData)
    {
        string parmams = _buffData.parmams;
        float value = 1;
        if(float.TryParse(parmams, out value))
        {
            // Example: params "25" gives 0.25 and then 0.75. Unparsable params keep the multiplier
            // at 1, so speed equals the base.
            slowDownValue = value * 0.01f;
            slowDownValue = 1 - slowDownValue;
            HKDebug.Log("获取到减速的目标数值 = " + slowDownValue);
        }
    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);

        if(null != _spriteL)
        {
            // The target's speed before the slow is saved here and written back by Delete.
            oldMoveSpeed = _spriteL.Data.move_speed;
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
        _spriteL.Data.move_speed = oldMoveSpeed;
        _spriteL.ForceUpdateRunSpeed(_spriteL.Data.move_speed);
    }
}
