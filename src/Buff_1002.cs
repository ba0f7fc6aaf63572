/*
 * Life-steal buff. Execute turns data.parmams from a percent into a fraction, and AddHP heals the
 * owner by that fraction of a hit's damage plus one.
 */
using UnityEngine;

/**
 * 吸血
 * 根据命中伤害回复一定百分比的血量，立刻回复。
 */
public class Buff_1002 : HKBuffL
{
    private float paramsValue;

    public Buff_1002(HKBuffData _buffData) : base(_buffData) { }


    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        // 继承父类的逻辑
        base.Execute(_spriteL, _caster);

        //记录
        if (float.TryParse(data.parmams, out paramsValue))
        {
            paramsValue = paramsValue * 0.01f;
        }
    }

    public void AddHP(float _value)
    {
        // Zero or negative damage heals nothing.
        if (_value <= 0)
        {
            return;
        }

        if (null != owner)
        {
            // With damage 200 and parmams "10", the fraction is 0.1 and the heal is 21. If parsing
            // failed, TryParse leaves the fraction at 0, so every positive hit heals 1.
            int result = (int)(_value * paramsValue) + 1;
            HKDebug.Log("吸血值 = " + result, "g");
            owner.AddSpriteHP(result);
        }
    }
}
