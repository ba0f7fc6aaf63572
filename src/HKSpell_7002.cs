/*
 * Shows a circular target marker on the caster at spell start, scaled to 6 on x and z with y at 1,
 * and despawns it 1.4 seconds later through a timer that captures the returned effect object.
 */
using UnityEngine;

public class HKSpell_7002 : HKSpellDataL
{
    public HKSpell_7002(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Yuan",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, owner.gameObject);
        effect.transform.localScale = new Vector3(6, 1, 6);
        vp_Timer.In(1.4f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
        }, null);
    }
}
