/// <summary>
/// Lowers the owner's defence and raises its attack, each by a percentage of a base value, and
/// reverses both on Delete. Params are "defencePercent#attackPercent". For a hero the base values
/// come from the occupation-level table, otherwise from the owner's current stats. The amounts
/// applied are kept in fields so Delete removes exactly what Execute changed.
/// </summary>
public class Buff_1008 : HKBuffL{
    int attack = 0;
    int defence = 0;
    public Buff_1008( HKBuffData _buffData ) : base(_buffData) {

    }

    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        string[] value = data.parmams.Split('#');
        // With fewer than two '#'-separated parts neither stat changes, and the stored amounts
        // keep their earlier values.
        if(value.Length < 2) {
            HKDebug.Error("解析参数数量错误","HKDEBUG");
            return;
        }
        int att = (int)owner.Data.attack;

        if(null != (owner as HKHeroL))
        {
            var levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (levelData!=null)
            {
                att = levelData.atk;
            }
        }

        int def = (int)owner.Data.defence;
        if(null != (owner as HKHeroL))
        {
            var levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (levelData != null)
            {
                def = levelData.def;
            }
        } 

        // Example: base defence 200 with params "10#25" gives 20; base attack 82 gives 20.5,
        // truncated to 20 by the int cast.
        defence = (int)(def * (float.Parse(value[0], System.Globalization.CultureInfo.InvariantCulture) / 100.0f));
        attack = (int)( att * (float.Parse(value[1], System.Globalization.CultureInfo.InvariantCulture) / 100.0f));

        owner.Data.defence -= defence;
        owner.Data.attack += attack;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.defence += defence;
        owner.Data.attack -= attack;
        base.Delete(_spriteL);
    }
}
