/// <summary>
/// Execute applies the Rim shader to the sprite's game object, and Delete restores the default
/// shader. While the buff is active, isDisableAction reports injury, new buffs and HP loss as
/// blocked.
/// </summary>
public class Buff_1999 : HKBuffL {
    public Buff_1999(HKBuffData _buffData) : base(_buffData) {

    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(_spriteL.gameObject, HKShaderDefine.HKShaderType.Rim, -1);
    }

    /// <summary>
    /// Movement, casting and every other unlisted action stay allowed; only the three cases below
    /// return true.
    /// </summary>
    public override bool isDisableAction(HKSpriteDefine.HKDisableAction action) {
        switch (action) {
            case HKSpriteDefine.HKDisableAction.INJURED:            ///<受伤
                {
                    return true;
                }
            case HKSpriteDefine.HKDisableAction.BUFF:          ///<buff
                {
                    return true;
                }
            case HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD:          ///<不扣血
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }

    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(_spriteL);
    }
}
