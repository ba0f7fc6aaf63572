/*
 * Attack-up buff. Execute adds a percent from data.parmams to the owner's attack, and Delete
 * subtracts the same stored amount.
 */
using UnityEngine;

/**
 * 攻击提高
 * 持续时间内，按百分比增幅攻击力
 */
public class Buff_1005 : HKBuffL
{
    int value = 0;

    public Buff_1005(HKBuffData _buffData) : base(_buffData) { }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        // 继承父类的逻辑
        base.Execute(_spriteL, _caster);
        int currentAtk = owner.Data.attack;
        // For a hero with a matching occupation-level row, the percent is taken of the table's
        // base atk rather than the current, possibly already buffed, attack. For example, table
        // atk 300 and parmams "15" add 45.
        if (null != owner as HKHeroL)
        {
            Table_OccupationLevel table = HKOccupationLevellManager.GetInstance().GetOccupationLevelByLevel(owner.Data.occupation, owner.Data.level);
            if (table != null)
            {
                currentAtk = table.atk;
            }
        }
        value = (int)(currentAtk* (float.Parse(data.parmams, System.Globalization.CultureInfo.InvariantCulture) / 100f));
        owner.Data.attack += value;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.attack -= value;
        // 继承父类的逻辑
        base.Delete(_spriteL);
    }
}
