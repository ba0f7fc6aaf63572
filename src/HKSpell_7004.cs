/*
 * Shows two fan-shaped markers on the caster at spell start, turned 15 degrees either way from the
 * effect's own yaw, and despawns both after 1.5 seconds.
 */
using UnityEngine;

public class HKSpell_7004 : HKSpellDataL
{
    float width = 3, height = 10;
    public HKSpell_7004(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effecData = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Shan_02",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };

        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effecData, owner.gameObject);
        // Only the yaw is kept: the world rotation is rebuilt from localEulerAngles.y plus 15,
        // dropping any x or z tilt. The second marker uses minus 15, so the pair is 30 degrees
        // apart.
        effect.transform.rotation = Quaternion.Euler(new Vector3(0, effect.transform.localEulerAngles.y + 15, 0));
        // A y scale of 0 flattens the marker to zero height.
        effect.transform.localScale = new Vector3(11, 0, 11);

        GameObject effect1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effecData, owner.gameObject);
        effect1.transform.rotation = Quaternion.Euler(new Vector3(0, effect1.transform.localEulerAngles.y - 15, 0));
        effect1.transform.localScale = new Vector3(11, 0, 11);

        vp_Timer.In(1.5f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect1);
        }, null);
    }
}
