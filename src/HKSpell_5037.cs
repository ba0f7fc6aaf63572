/*
 * Fires configured bullets on the attack key frame. The constructor copies the local data's bullet
 * parameter list once. On each key frame, every entry schedules its own timer at its delayTime.
 * When that timer fires, it looks up the bullet model by id, optionally retargets first, and
 * launches an HKBulletL_5037 with that entry's parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5037: HKSpellDataL {
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();
    public HKSpell_5037(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
        if (null != localData && null != localData.bulletAttackParams && localData.bulletAttackParams.Count > 0) {
            foreach (AttackParamsBullet bulletAttackParam in localData.bulletAttackParams) {
                bulletAttackParams.Add(bulletAttackParam);
            }
        }
    }

    public override void SpellStart() {
        base.SpellStart();
    }

    public override void AttackKeyFrame() {
        foreach (AttackParamsBullet bulletAttackParam in bulletAttackParams) {
            // Copying into a per-iteration local gives each timer closure its own entry.
            AttackParamsBullet currentParam = bulletAttackParam;
            vp_Timer.In(bulletAttackParam.delayTime, () => {
                int bulletid = currentParam.bulletId;
                HKBulletData hkBulletData = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletid);
                // An unknown bullet id is logged and only that bullet is skipped; the other
                // entries still fire.
                if (null == hkBulletData) {
                    HKDebug.Log("获取bullet Data 失败");
                    return;
                }
                // Retargeting runs when the bullet fires, not at the key frame, so it reflects
                // positions after the delay.
                if (currentParam.rotationTarget) {
                    AutoFindTarget();
                }
                HKBulletL_5037 hkBulletL = new HKBulletL_5037(hkBulletData, this, Owner);
                hkBulletL.Execute(currentParam);
            });
        }
    }
}
