/// <summary>
/// Subtracts a flat integer from the owner's move speed, read from params on Execute, and adds the
/// same amount back on Delete.
/// </summary>
public class Buff_1998 : HKBuffL
{
    public Buff_1998(HKBuffData _buffData) : base(_buffData) {

    }

    int value;
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        value = System.Convert.ToInt32(data.parmams);
        owner.Data.move_speed -= value;
    }

    public override void Delete(HKSpriteL _spriteL) {
        owner.Data.move_speed += value;
        base.Delete(_spriteL);
    }

}
