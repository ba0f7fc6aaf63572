/*
 * Holds static helpers that traps call to play sound and effects and to deal damage or add buffs
 * to sprites. Audio and effects are delayed through HKToolsUtil.DelayExecute. Dam checks the level
 * state, the target sprite and the faction in turn, then applies damage scaled to the target's
 * maximum HP. SingleAddBuff picks which component to look for from the trap's target type and adds
 * a buff only if it is not already there.
 */
using UnityEngine;


public class HKSceneTrapManage {
    public static void PlayAudio(string name, float vol, float delay) {
        // The name check runs inside the delayed callback, so an empty name still takes up a
        // delayed call but plays nothing.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(delay, delegate () {
            if (!string.IsNullOrEmpty(name)) {
                HKAudio.Play(name, vol);
            }
        });
    }
    public static void PlayAudioByVector3(string name, float vol, Vector3 pos) {
        if (!string.IsNullOrEmpty(name)) {
            HKAudio.Play(name, pos, vol);
        }
    }
    public static void PlayEffect(GameObject target, EffectUnit unit) {
        if (unit == null) {
            // The exception is thrown right away, before anything is scheduled. A null unit
            // therefore fails at the call site and not later in the callback.
            throw new System.ArgumentNullException("unit");
        }
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(unit.delay, delegate () {
            HKEffectDataBase mEffectData = new HKEffectDataBase();
            mEffectData.path = unit.name;
            // By default the effect is placed with only the offset. A non-empty Node switches the
            // effect to bind to the child with that name.
            mEffectData.effectBindPosType = EffectBindPosType.None;
            mEffectData.bindOffset = unit.OffsetVector3;
            if (!string.IsNullOrEmpty(unit.Node)) {
                mEffectData.effectBindPosType = EffectBindPosType.BindName;
                mEffectData.bindName = unit.Node;
            }
            GameObject obj = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(mEffectData, target);
            if (obj != null) {
                // The scale is applied only when the effect manager returned an object.
                obj.transform.localScale = unit.localSize;
            }

        });
    }
    /// <summary>
    /// Returns without doing anything, and without calling finishAction, on any failed check.
    /// Damage is (int)hp_max * damRadio truncated to int, for example hp_max 1000 and damRadio 0.05
    /// give 50. isDown takes priority over isBack: both set force 10 on every axis, and isDown also
    /// switches to the hit-down animation.
    /// </summary>
    public static void Dam(HKSceneTrapBase trapBase, GameObject gameObject, float damRadio, System.Action finishAction, bool isDown = false, bool isBack = false) {
        if (gameObject == null || trapBase == null) {
            return;
        }

        // Damage is blocked while a level exists but is not in the Procing state. It is allowed
        // when there is no level data.
        if (HKGuanQiaPlay.Instance.data != null && HKGuanQiaPlay.Instance.data.currentState != GuanQiaState.Procing) {
            return;
        }
        HKSpriteL sprite = null;
        sprite = gameObject.GetComponent<HKSpriteL>();

        if (sprite == null || sprite.Data == null) {
            return;
        }
        if (sprite.IsDisableAction(HKSpriteDefine.HKDisableAction.INJURED)) {
            return;
        }
        HKHeroTurnedL _t1 = sprite as HKHeroTurnedL;

        // The turned hero controlled by the player takes trap damage only in "HKScene_Dungeon",
        // and not while in the Lv2 state.
        if (_t1 != null && sprite == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero) {
            if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_Dungeon" || _t1.currentState == HKHeroTurnedL.MyState.Lv2) {
                return;
            }
        }

        CharacterController controller = sprite.GetComponent<CharacterController>();
        if (controller != null && !controller.enabled) {
            //可能有子弹在飞行过程中，英雄死亡 
            return;
        }
        // Enamy hits only Enemy-power sprites and Friend hits only Friendly ones. All, or any
        // other value, passes through.
        switch (trapBase.mTargetType) {
            case SceneTrapDefine.TargetType.Enamy:
                if (sprite.power != HKSpriteDefine.HKSpritePower.Enemy) {
                    return;
                }
                break;
            case SceneTrapDefine.TargetType.Friend:
                if (sprite.power != HKSpriteDefine.HKSpritePower.Friendly) {
                    return;
                }
                break;
        }

        HKAttackParams _attackParams = new HKAttackParams() {
            target = sprite,
            hitDirection = -trapBase.transform.forward,
            shakeScreenParams = new Vector4(0.0f, 0.0f, 0.0f, 0.0f),
            actionName = "STATE_INJURED.hit_01",
            dam = new HKDamage.DamHandle { damNum = (int)((int)sprite.Data.hp_max * damRadio), power = sprite.power },
            spellHitInfo = new HitForceInfo()
        };
        if (isBack) {
            _attackParams.spellHitInfo = new HitForceInfo { hitDownForce = 10f, hitForce = 10f, hitBackForce = 10f };
        }
        if (isDown) {
            _attackParams.spellHitInfo = new HitForceInfo { hitDownForce = 10f, hitForce = 10f, hitBackForce = 10f };
            _attackParams.actionName = "STATE_INJURED.hitdown";
        }


        _attackParams.target.SpriteInjured(_attackParams);
        // finishAction runs only after damage was applied. Callers can use it to react to a real
        // hit.
        finishAction();
    }

    public static void SingleAddHot(HKSceneTrapBase trapBase, GameObject gameObject) {
    }
    public static void SingleAddBuff(HKSceneTrapBase trapBase, GameObject gameObject, int id, int lv) {
        if (gameObject == null || trapBase == null) {
            return;
        }
        HKSpriteL sprite = null;
        // Friend looks for HKPlayerL, Enamy for HKSpriteMonsterL, and All for any HKSpriteL. A
        // sprite of the wrong kind comes back null and is skipped.
        switch (trapBase.mTargetType) {
            case SceneTrapDefine.TargetType.Friend:
                sprite = gameObject.GetComponent<HKPlayerL>();
                break;
            case SceneTrapDefine.TargetType.Enamy:
                sprite = gameObject.GetComponent<HKSpriteMonsterL>();
                break;
            case SceneTrapDefine.TargetType.All:
                sprite = gameObject.GetComponent<HKSpriteL>();
                break;
            default:
                break;
        }
        if (sprite == null) {
            return;
        }
        if (sprite.isShow == false) {
            return;
        }

        HKBuffL buff = sprite.SpriteBuff.getHKBuffL(id);
        // An existing buff with the same id is neither stacked nor refreshed. The buff is added
        // only when it is absent.
        if (buff == null) {
            HKDebug.Log("【场景机关" + trapBase.id + "】 给精灵 【" + sprite.Data.m_name_i18n + "】 添加了buff:" + id, "g", "场景机关");
            sprite.AddBuff(id, lv);
        }
    }

}
