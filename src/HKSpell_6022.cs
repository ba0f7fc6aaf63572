/*
 * Shows a circular target marker on the caster at spell start, scaled to 12 on x and z with y kept
 * at 1, and despawns it 1 second later through a timer that holds the returned effect object.
 */
using UnityEngine;

public class HKSpell_6022 : HKSpellDataL
{
    public HKSpell_6022(HKSpellDataBase _data, HKSpriteL _owner)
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
        effect.transform.localScale = new Vector3(12, 1, 12);
        vp_Timer.In(1f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
        }, null);
    }
}
