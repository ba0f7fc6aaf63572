/*
 * Telegraphs a strip in front of the caster at spell start with a rectangle and two edge lines,
 * all despawned after 1 second. The class overrides only SpellStart.
 */
using UnityEngine;

public class HKSpell_7007 : HKSpellDataL
{
    
    public HKSpell_7007(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        // width 6 and height 12 are local variables, so they size only these markers.
        float width = 6f, height = 12f;
        HKEffectDataBase effecData = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Fang",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };

        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effecData, owner.gameObject);
        // Example: the rectangle gets x scale 6 / 2 = 3 and z scale 12.
        effect.transform.localScale = new Vector3(width / 2, 1, height);

        HKEffectDataBase line = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Line",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(line, owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, height);
        // The lines sit 3 units to either side of the rectangle's center in its own frame, so they
        // are 6 units apart.
        effectLine1.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(width / 2, 0, 0);
        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(line, owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, height);
        effectLine2.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(-width / 2, 0, 0);


        vp_Timer.In(1f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
        }, null);
    }
}
