/*
 * Defence buff. Execute adds a percent from data.parmams to the owner's defence, and Delete
 * subtracts the same stored amount.
 */
using UnityEngine;

/**
 * 防御调整
 * 持续时间内，按百分比改变防御力
 */
public class Buff_1006 : HKBuffL
{
    int value = 0;

    public Buff_1006(HKBuffData _buffData) : base(_buffData) { }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        // 继承父类的逻辑
        base.Execute(_spriteL, _caster);
        int currentDef = owner.Data.defence;
        // Heroes with a matching occupation-level row use the table's base def. A negative percent
        // lowers defence: def 200 with "-10" gives -20, and the cast truncates toward zero.
        if (null != owner as HKHeroL)
        {
            Table_OccupationLevel table = HKOccupationLevellManager.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (table != null)
            {
                currentDef = table.def;
            }
        }
        value = (int)(currentDef* (float.Parse(data.parmams, System.Globalization.CultureInfo.InvariantCulture) / 100f));
        owner.Data.defence += value;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.defence -= value;
        // 继承父类的逻辑
        base.Delete(_spriteL );
    }
}
