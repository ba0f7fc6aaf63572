/*
 * Fires a configured set of bullets at the attack key frame. The constructor copies each
 * AttackParamsBullet from localData into bulletAttackParams, and AttackKeyFrame schedules one
 * bullet per entry after that entry's delayTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_7005 : HKSpellDataL
{
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();
    public HKSpell_7005(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
        // If localData is null or has no entries, the list stays empty and the key frame fires
        // nothing.
        if (null != localData && localData.bulletAttackParams != null && localData.bulletAttackParams.Count > 0)
        {
            foreach (AttackParamsBullet temp in localData.bulletAttackParams)
            {
                bulletAttackParams.Add(temp);
            }
        }
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        foreach (AttackParamsBullet param in bulletAttackParams)
        {
            AttackParamsBullet temp = param;
            vp_Timer.In(param.delayTime, delegate ()
            {
                int bulletId = temp.bulletId;
                HKBulletData bulletModel = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletId);
                // A missing bullet model only logs and skips that entry; the other entries still
                // fire.
                if (bulletModel == null)
                {
                    HKDebug.Log("获取bullet Data 失败", "g", "HKDEBUG");
                    return;
                }
                // With rotationTarget set, AutoFindTarget runs before the bullet is built.
                if (temp.rotationTarget)
                {
                    AutoFindTarget();
                }
                
                HKBulletL_5132 bullet = new HKBulletL_5132(bulletModel, this, owner);
                bullet.Execute(temp);
            }, null);
        }
    }

    
}
