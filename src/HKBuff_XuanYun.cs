/// <summary>
/// Every override except Delete is empty, and Delete only logs. None of them calls its base
/// version.
/// </summary>
public class HKBuff_XuanYun : HKBuffL
{
    public HKBuff_XuanYun(HKBuffData _buffData) : base (_buffData) {

    }

    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {

    }

    public override void BuffUpdate(float updateTime) {

    }

    public override void Delete(HKSpriteL _spriteL) {
        HKDebug.Log("眩晕buff时间到");
    }
}
