/// <summary>
/// Raises move speed by a percentage of base speed; the gain is kept for Delete.
/// </summary>
public class Buff_1010 : HKBuffL{
    float value;
    public Buff_1010(HKBuffData _buffData) : base(_buffData)
    { 
    
    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        float ms = (float)owner.Data.move_speed;
        if (null != (owner as HKHeroL))
        {
            var levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (levelData != null)
            {
                ms = levelData.move_speed;
            }
        }

        // Example: base 6.5 with params "20" gives 1.3.
        value = (ms * (float.Parse(data.parmams, System.Globalization.CultureInfo.InvariantCulture)/100.0f));
        owner.Data.move_speed += value;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.move_speed -= value;
        base.Delete(_spriteL);
    }
}
