/*
 * Links the spell to an HKHuolei component found under its effect objects, then turns each object
 * passed to ExecuteHurt into a delayed explosion. SpellStart scans SpellEffectGameObjects in order
 * and keeps the first one whose children contain an HKHuolei, giving that component a back
 * reference to this spell. Each ExecuteHurt call waits a random 0.5–2.0 s. It then plays an
 * explosion effect and a sound on the object, destroys the object, and damages at most one enemy
 * found near it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5026: HKSpellDataL {

    public HKHuolei HKHuolei;
    // 伤害点列表
    public List<GameObject> HurtGameObjects = new List<GameObject>();

    public HKSpell_5026(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();

        foreach (GameObject spellEffectGo in this.SpellEffectGameObjects) {
            if (null == spellEffectGo) continue;

            // This local array shadows the field of the same name. Only its first element is
            // stored in the field, and the loop stops at the first effect object that yields a
            // match.
            HKHuolei[] HKHuolei = spellEffectGo.GetComponentsInChildren<HKHuolei>();
            if (HKHuolei.Length > 0) {
                this.HKHuolei = HKHuolei[0];
                this.HKHuolei.spelldataL = this;
                HKDebug.Log("找到火雷了。。。。");
                break;
            }
        }
    }

    public void ExecuteHurt(GameObject hurtGameObject) {
        // 地面
        if (null == hurtGameObject) return;
        // Every call draws its own delay, so several objects passed in together explode at
        // staggered times.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(Random.Range(0.5f, 2.0f), () => {
            if (owner.IsDead()) return;
            // 爆炸
            HKEffectDataBase effect = new HKEffectDataBase();
            effect.path = "FX/CH/CH_M015/FX_CH_M015_Skill_Huolei_End";
            effect.bindGameObject = hurtGameObject;
            effect.IsRelativelyCoordinate = true;
            // 播放音效
            HKAudio.Play("Sound_at_Spell_5026_2", 0.5f);

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, hurtGameObject);
            Object.Destroy(hurtGameObject);
            // Unity defers Object.Destroy to the end of the frame, so the transform is still
            // readable for this single-target search.
            HKSpriteL hurtSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(hurtGameObject.transform, 3, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null == hurtSpriteL) return;
            HKDebug.Log("sprite l = " + hurtSpriteL.gameObject.name);
            HKAttackParams hkAttackParams = PackageAttackParams(owner, hurtSpriteL);
            // The Count checks let the spell run with empty hit lists. In that case the attack
            // parameters stay as PackageAttackParams built them.
            if (null != LocalData && LocalData.hitMoveParamses.Count > 0)
                hkAttackParams = AttackHitAboutExecute(LocalData.hitMoveParamses[0], hkAttackParams);
            if (null != LocalData) {
                if (LocalData.hitForceInfo.Count > 0)
                    hkAttackParams.spellHitInfo = LocalData.hitForceInfo[0];
            }
            CallInjuredFunction(hkAttackParams);
        });
    }
}
