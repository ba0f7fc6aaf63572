/*
 * Adds no behaviour of its own; its single override only calls the base.
 */
using UnityEngine;
public class HKSpell_1201 : HKSpellDataL
{

    public HKSpell_1201(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void UpdateSpellActionSpeedCurve()
    {
        base.UpdateSpellActionSpeedCurve();
    }
}
