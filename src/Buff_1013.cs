/// <summary>
/// A shield. Execute reads its amount from params, and HurtShild subtracts incoming damage and
/// reports what remains.
/// </summary>
public class Buff_1013 : HKBuffL
{
    public int shieldValue;
    public Buff_1013(HKBuffData _buffData) : base(_buffData)
    {
        
    }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        base.Execute(_spriteL, _caster);
        if (int.TryParse(data.parmams,out shieldValue))
        {
            HKDebug.Log("增加了护盾，获取护盾值 = " + shieldValue);            
        }
    }

    public int HurtShild(int _shield)
    {
        shieldValue = shieldValue - _shield;
        // At zero or below the buff is removed from the owner by id. The result can be negative: a
        // shield of 50 hit for 80 returns -30.
        if(shieldValue <= 0)
        {
            owner.SpriteBuff.RemoveBuff(data.id);
        }
        else
        {
            HKDebug.Log("护盾抵消伤害 = " + _shield);
        }
        return shieldValue;
    }
}
