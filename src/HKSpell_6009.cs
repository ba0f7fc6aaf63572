/*
 * Shows a 7 by 7 circular warning centered on the owner's child named "1" when the spell starts.
 * The effect is despawned 0.8 seconds later, and no key-frame hit is defined here.
 */
using UnityEngine;

public class HKSpell_6009 : HKSpellDataL
{
    GameObject bindAttackGo;

    public HKSpell_6009(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();
       
        // The child's position is read right away to place the circle. If no child has that name,
        // the next transform access fails.
        bindAttackGo = HKFindTools.FindChildByName(Owner.HKTransform, "1");
        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Yuan";
       
        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        effect.transform.localScale = new Vector3(7, 1, 7);
        effect.transform.position = bindAttackGo.transform.position;


        vp_Timer.In(0.8f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
        });

    }
}
