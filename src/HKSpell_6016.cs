using UnityEngine;
/// <summary>
/// 释放训示
/// </summary>
public class HKSpell_6016 : HKSpellDataL
{
    

    public HKSpell_6016(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    /// <summary>
    /// Shows only a warning circle of scale 11 on the owner, removed after 0.9 s. The key frame is
    /// inherited unchanged.
    /// </summary>
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effectdata1 = new HKEffectDataBase();

        effectdata1.path = "FX/CH/COM/FX_CH_Com_Target_Yuan";

        effectdata1.IsRelativelyCoordinate = true;
        effectdata1.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effect.transform.localScale = new Vector3(11, 1, 11);

        vp_Timer.In(0.9f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);

        });
    }


}
