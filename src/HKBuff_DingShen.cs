/// <summary>
/// Execute runs the base version and logs. BuffUpdate and Delete are empty and do not call their
/// base versions.
/// </summary>
public class HKBuff_DingShen : HKBuffL
{
    public HKBuff_DingShen(HKBuffData _buffData) : base (_buffData) {

    }

    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        HKDebug.Log("定身技能执行");
    }

    public override void BuffUpdate(float updateTime) {

    }

    public override void Delete(HKSpriteL _spriteL) {

    }
}
