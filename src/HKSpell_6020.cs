/*
 * Shows a circular target marker on the caster at spell start and despawns it after 1 second. The
 * marker is scaled to 6 by 6 and shifted 1 unit left and 2 forward in its own frame by rotating
 * the offset (-1,0,2) into world space.
 */
using UnityEngine;

public class HKSpell_6020 : HKSpellDataL
{
    public HKSpell_6020(HKSpellDataBase _data, HKSpriteL _owner)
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
        effect.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(-1, 0, 2);
        vp_Timer.In(1f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
        }, null);
    }
}
