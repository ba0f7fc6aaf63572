/*
 * Shows a rectangular warning area, made of one box and two edge lines, in front of the owner when
 * the spell starts. All three effects are despawned 0.9 seconds later. The hit itself is left to
 * the base class.
 */
using UnityEngine;

public class HKSpell_6008 : HKSpellDataL
{
    GameObject bindAttackGo;

    public HKSpell_6008(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();

    


        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Fang";

        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        // The box is 4 wide and 16 long in its own X and Z.
        effect.transform.localScale = new Vector3(4, 1, 16);

        HKEffectDataBase effectdata1 = new HKEffectDataBase();

        effectdata1.path = "FX/CH/COM/FX_CH_Com_Target_Line";

        effectdata1.IsRelativelyCoordinate = true;
        effectdata1.relativelybindLocalAngle = true;
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, 16);
        // The offset is turned by the box's rotation, so the line stays on the box's right side
        // whatever the owner's facing. With the box at P facing world +Z, the line goes at P + (4,
        // 0, 0).
        effectLine1.transform.position = effect.transform.position +  effect.transform.rotation* new Vector3(4, 0, 0);

        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, 16);
        // The mirror offset puts the second line on the box's left side.
        effectLine2.transform.position = effect.transform.position +effect.transform.rotation* new Vector3(-4, 0, 0);
        vp_Timer.In(0.9f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
        });
    }
}
