/// <summary>
/// Visual-only buff. The birth hook applies the Rim shader to the sprite and the dead hook restores
/// the default shader. BuffUpdate is empty and does not call the base version.
/// </summary>
public class HKBuffSuperArmor : HKBuffL {
    public HKBuffSuperArmor(HKBuffData _buffData) : base(_buffData) {

    }

    public override void BuffUpdate(float updateTime) {

    }

    public override void PlayBuffBirthInfo(HKSpriteL _spriteL,HKSpriteL _caster) {
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeSpriteShader(_spriteL, HKShaderDefine.HKShaderType.Rim, -1);
    }

    public override void PlayBuffDeadInfo(HKSpriteL _spriteL) {
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(_spriteL);
    }
}
