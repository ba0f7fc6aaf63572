/// <summary>
/// Parses params as a float into the public field percentage. Execute only logs, and BuffUpdate is
/// empty.
/// </summary>
public class HKBuff_XiXue : HKBuffL
{

    public float percentage;
    public HKBuff_XiXue(HKBuffData _buffData) : base (_buffData) {
        if(null == _buffData.parmams || _buffData.parmams.Length <= 0)
        {
            HKDebug.Log(_buffData.name_i18n+"参数配置错误");
        }
        // Invariant culture is used, so "12.5" is read with a dot as the decimal separator on any
        // system locale.
        percentage = float.Parse(_buffData.parmams, System.Globalization.CultureInfo.InvariantCulture);
    }

    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        HKDebug.Log("吸血技能执行");
    }

    public override void BuffUpdate(float updateTime) {

    }
}
