/*
 * Attack-down buff. Execute subtracts a whole-number percent of the owner's attack, and Delete
 * adds the same stored amount back.
 */
using UnityEngine;

/**
 * 攻击降低
 * 持续时间内，按百分比减幅攻击力
 */
public class Buff_1004 : HKBuffL
{
    int value = 0;

    public Buff_1004(HKBuffData _buffData) : base(_buffData) { }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        base.Execute(_spriteL, _caster);
        // With attack 250 and parmams "20", value is 50 and attack drops to 200.
        value = (int)((int)(owner.Data.attack) * (System.Convert.ToInt32(data.parmams) / 100f));
        owner.Data.attack -= value;
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        owner.Data.attack += value;
        base.Delete(_spriteL);
    }
}
