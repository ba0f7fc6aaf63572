/*
 * Fires bullets on the attack key frame, one per bullet entry the constructor copies from
 * localData. For each entry AttackKeyFrame fetches the bullet row by id, calls AutoFindTarget
 * first when the entry asks for target rotation, and builds an HKBulletL_3014 that runs with that
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小技能，剪破天光 子技能释放子弹
/// </summary>
public class HKSpell_3014 : HKSpellDataL
{
    public HKSpell_3014(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
        // With no localData or no entries the list stays empty and the key frame fires nothing.
        if (localData != null)
        {
            if (localData.bulletAttackParams != null)
            {
                if (localData.bulletAttackParams.Count > 0)
                {
                    foreach (var bullet in localData.bulletAttackParams)
                    {
                        bulletAttackParams.Add(bullet);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 子弹攻击类型，伤害类型
    /// </summary>
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();
    public override void SpellStart()
    {
        base.SpellStart();
    }



    public override void AttackKeyFrame()
    {
        foreach (var item in bulletAttackParams)
        {
            AttackParamsBullet attackParams = item;
            int bulletId = attackParams.bulletId;

            HKBulletData bulletDta = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletId);
            if (bulletDta == null)
            {
                HKDebug.Log("获取bullet Data 失败", "g", "HKDEBUG");
                // A missing bullet row ends the whole loop, so later entries in the list are not
                // fired either.
                return;
            }
            if (attackParams.rotationTarget)
            {
                //自动寻路
                AutoFindTarget();
            }
            HKBulletL_3014 bullet = new HKBulletL_3014(bulletDta, this, Owner);
            bullet.Execute(attackParams);
        }


    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
