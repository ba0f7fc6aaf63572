/*
 * Schedules three delayed strikes along the caster's facing line. The points 5.5, 8.5 and 11.5
 * units ahead are fixed when the spell starts, and they are hit at 2.2, 2.4 and 2.6 s. Each strike
 * places a temporary GameObject at its point and asks the sprite manager for enemies around that
 * transform. It then builds attack parameters for each victim from one entry of the local data's
 * hit-move and hit-force lists, applies the injury, and destroys the marker. A strike is skipped
 * entirely if the owner has died by the time it fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5025: HKSpellDataL {

    // 伤害点列表
    public List<Vector3> hurtPoints = new List<Vector3>();

    public HKSpell_5025(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        HKDebug.Log("5025 攻击开始");
        // The points are computed once here, so turning or moving by the caster during the delays
        // does not shift where the strikes land. For example, a caster at the origin facing +Z
        // gets (0,0,5.5), (0,0,8.5) and (0,0,11.5).
        Vector3 oneHurtPoint = owner.HKTransform.position + owner.HKTransform.forward * 5.5f;
        Vector3 twoHurtPoint = owner.HKTransform.position + owner.HKTransform.forward * 8.5f;
        Vector3 thredHurtPoint = owner.HKTransform.position + owner.HKTransform.forward * 11.5f;
        // Each strike's delay is 0.2 s after the previous one, and each uses the next point
        // further out, so the hits step outward from the caster.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.2f, () => {
            if (owner.IsDead()) return;
            // A bare GameObject gives the search query a Transform at the stored point. It lives
            // only for this callback and is destroyed after the victims are processed.
            GameObject go = new GameObject();
            go.transform.position = oneHurtPoint;
            List<HKSpriteL> hurtSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(
                                          go.transform, 0, 4, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL spriteL in hurtSpriteL) {
                // Null entries in the search result are skipped rather than hit.
                if (null == spriteL) continue;
                HKAttackParams hkAttackParams = PackageAttackParams(owner, spriteL);
                // This strike reads entry 1, and the later strikes read entries 2 and 3, so each
                // wave uses its own configured hit data. The lists must therefore hold at least
                // four entries.
                hkAttackParams = AttackHitAboutExecute(LocalData.hitMoveParamses[1], hkAttackParams);
                if (null != LocalData) {
                    hkAttackParams.spellHitInfo = LocalData.hitForceInfo[1];
                }
                CallInjuredFunction(hkAttackParams);
            }
            Object.Destroy(go);
        });
        // The second strike is identical to the first except for the 2.4 s delay, the 8.5-unit
        // point and entry 2 of the hit lists.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.4f, () => {
            if (owner.IsDead()) return;
            GameObject go = new GameObject();
            go.transform.position = twoHurtPoint;
            List<HKSpriteL> hurtSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(
                                          go.transform, 0, 4, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL spriteL in hurtSpriteL) {
                if (null == spriteL) continue;
                HKAttackParams hkAttackParams = PackageAttackParams(owner, spriteL);
                hkAttackParams = AttackHitAboutExecute(LocalData.hitMoveParamses[2], hkAttackParams);
                if (null != LocalData) {
                    hkAttackParams.spellHitInfo = LocalData.hitForceInfo[2];
                }
                CallInjuredFunction(hkAttackParams);
            }
            Object.Destroy(go);
        });
        // The third strike uses the 11.5-unit point and entry 3 of the hit lists, 0.4 s after the
        // first.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.6f, () => {
            if (owner.IsDead()) return;
            GameObject go = new GameObject();
            go.transform.position = thredHurtPoint;
            List<HKSpriteL> hurtSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(
                                          go.transform, 0, 4, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL spriteL in hurtSpriteL) {
                if (null == spriteL) continue;
                HKAttackParams hkAttackParams = PackageAttackParams(owner, spriteL);
                hkAttackParams = AttackHitAboutExecute(LocalData.hitMoveParamses[3], hkAttackParams);
                if (null != LocalData) {
                    hkAttackParams.spellHitInfo = LocalData.hitForceInfo[3];
                }
                CallInjuredFunction(hkAttackParams);
            }
            Object.Destroy(go);
        });

    }
}
