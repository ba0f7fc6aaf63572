/// <summary>
/// Raises the owner's critical by a percentage of a base value, which is the occupation-level crt
/// for a hero and the current critical otherwise, and subtracts the stored amount on Delete.
/// </summary>
public class Buff_1009 : HKBuffL {
    int value;
    public Buff_1009(HKBuffData _buffData) : base(_buffData) {

    }
    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        int critical = (int)owner.Data.critical; 
        if (null != (owner as HKHeroL))
        {
            var levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (levelData != null)
            {
                critical = levelData.crt;
            }
        }

        // Example: base 40 with params "15" gives 6; the int cast drops any fraction.
        value = (int)(critical * (float.Parse(data.parmams, System.Globalization.CultureInfo.InvariantCulture) / 100.0f));
        owner.Data.critical += value;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.critical -= value;
        base.Delete(_spriteL);
    }
}
