/*
 * Fires bullets from data-driven entries at the attack key frame and shows a rectangular warning
 * when the spell starts. The constructor copies the entries from localData. AttackKeyFrame
 * schedules one delayed bullet for each entry, and each bullet can first re-aim the owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6012 : HKSpellDataL
{

    /// <summary>
    /// Filled once in the constructor. It stays empty when localData or its list is null or empty.
    /// </summary>
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();

    public HKSpell_6012(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
        if (null != localData)
        {
            if (localData.bulletAttackParams != null && localData.bulletAttackParams.Count > 0)
            {
                foreach (AttackParamsBullet a in localData.bulletAttackParams)
                {

                    bulletAttackParams.Add(a);
                }

            }
        }
    }

    public override void SpellStart()
    {
        base.SpellStart();


      HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Fang";
       
        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        // The box is 3.5 wide and 16 long. The edge lines below sit 3.5 to either side of its
        // center.
        effect.transform.localScale = new Vector3(3.5f, 1, 16);

        HKEffectDataBase effectdata1 = new HKEffectDataBase();

        effectdata1.path = "FX/CH/COM/FX_CH_Com_Target_Line";

        effectdata1.IsRelativelyCoordinate = true;
        effectdata1.relativelybindLocalAngle = true;
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, 16);
        effectLine1.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(3.5f, 0, 0);

        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, 16);
        effectLine2.transform.position = effect.transform.position +effect.transform.rotation* new Vector3(-3.5f, 0, 0);
        vp_Timer.In(0.8f, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
        });

    }


    public override void AttackKeyFrame()
    {
        foreach (AttackParamsBullet a in bulletAttackParams)
        {


            // The per-iteration copy gives each delayed closure its own entry. Without it, older
            // C# compilers share one foreach variable across iterations, and every closure would
            // see the last entry.
            AttackParamsBullet b = a;
            vp_Timer.In(a.delayTime, delegate()
            {
                int bulletId = b.bulletId;
                HKBulletData data = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletId);
                // A missing bullet model is logged and skips only that entry.
                if (data == null)
                {
                    HKDebug.Log("获取bullet Data 失败","g");
                    return;
                }

                if (b.rotationTarget)
                {
                    // Re-aims the owner before the bullet is created, so the bullet follows the
                    // new facing.
                    AutoFindTarget();
                }


                HKBulletL_5100 bullet = new HKBulletL_5100(data, this, Owner);
                bullet.Execute(b);

            });

        }

    }


}
