/*
 * Runs a hide, reappear and strike sequence on the attack key frame. The owner's meshes are
 * hidden, a looping effect plays on it, and the disableSpell and Banlock actions are added. After
 * moveDuractionTime, the meshes return, the loop effect is destroyed, and a landing action and end
 * effect play. Then 0.6 s later, enemies found around the owner are hit and given buff 1011, and
 * the camera shakes. Every branch of the timer chain that still has an owner removes both disable
 * actions, so the full sequence ends about 1.6 s after the key frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_1102 : HKSpellDataL {

    /// <summary>
    /// Holds the looping effect so the delayed callback can destroy it.
    /// </summary>
    private GameObject solesEffectGo;

    /// <summary>
    /// Seconds the owner stays hidden before reappearing.
    /// </summary>
    private float moveDuractionTime = 1f;

    public HKSpell_1102(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public HKSpell_1102(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName) {
    }

    public override void SpellStart() {
        base.SpellStart();
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        //先隐藏人物模型
        if (owner != null && owner.HKTransform != null) {
            owner.ShowOrHideByMeshRender(false,true,true);
            
        }
        

        if (owner != null) {
            //显示闪现效果
            HKEffectDataBase _dataBase = new HKEffectDataBase();
            _dataBase.path = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Skill_ChuanSong_Loop";
            _dataBase.effectBindPosType = EffectBindPosType.None;
            
            solesEffectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
                .HKExecuteEffect(_dataBase, owner.gameObject);
            // Both actions added here are removed by whichever branch of the timers below runs,
            // provided the owner still exists.
            owner.AddDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
            owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            
            //闪现持续时间
            vp_Timer.In(moveDuractionTime, () => {
                //闪现
                //更换人物模型并且添加攻击
                if (owner != null && owner.HKTransform != null) {
                    
                    owner.ShowOrHideByMeshRender(true,true,true);
                
                    //移除闪现效果
                    if (solesEffectGo!=null) {
                        GameObject.Destroy(solesEffectGo);
                    }
                    //播放动作
                    if (owner.ActionPlayAction != null) {
                        owner.IsCanbeRun = false;
                        // The damage timer below starts when this action starts, so damage lands
                        // 0.6 s into the action and 1.6 s after the key frame.
                        owner.ActionPlayAction.PlayActionByName("STATE_ATTACK.chuansong_down",0.0f);
                        //播放下落效果
                        HKEffectDataBase _downEffectDataBase = new HKEffectDataBase();
                        _downEffectDataBase.path = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Skill_ChuanSong_End";
                        _downEffectDataBase.IsRelativelyCoordinate = true;
                        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
                            .HKExecuteEffect(_downEffectDataBase, owner.gameObject);
                        //查找怪物伤害 下落攻击
                        vp_Timer.In(0.6f, () => {
                            //击晕怪物
                            if (owner != null && owner.HKTransform != null) {
                                //查找命中精灵
                                List<HKSpriteL> _spriteLs =
                                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                                        .FindSpritesByTransform(owner.HKTransform, 0f,
                                            5f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
                                // An empty or null result skips the damage loop but still shakes
                                // the camera and removes the disable actions below.
                                if (_spriteLs != null && _spriteLs.Count > 0) {

                                    foreach (var _spriteL in _spriteLs) {
                                        if (_spriteL == null) {
                                            continue;
                                        }

                                        // Each hit replaces the packaged hit forces with fixed
                                        // values of 10 and pushes along the negative of the
                                        // target's own forward.
                                        HKAttackParams _attackParams = PackageAttackParams(owner, _spriteL);
                                        _attackParams.spellHitInfo = new HitForceInfo() {
                                            hitDownForce = 10f,
                                            hitBackForce = 10f,
                                            hitForce = 10f
                                        };
                                        _attackParams.hitDirection = -_spriteL.HKTransform.forward;
                                        _attackParams.hitBackDuration = 0.3f;
                                        _attackParams.hitBackSpeed = 20f;
                                        _attackParams.IsShakeScreen = false;
                                        CallInjuredFunction(_attackParams);
                                        if (_spriteL.SpriteBuff != null) {
                                            _spriteL.SpriteBuff.AddBuff(1011, 30);
                                        }
                                    }
                                }
                            }
                            
                            // The shake plays whether or not anything was hit.
                            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(1f, 3f,1f,0.5f);

                            // These removals have their own owner null check, so they run on
                            // every landing where the owner still exists.
                            if (owner != null) {
                                owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
                                owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                            }
                        }, null);
                    } else {
                        // Without ActionPlayAction there is no landing action or damage, so the
                        // disable actions are removed at once.
                        owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
                        owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                    }
                } else if (owner != null) {
                    // When the owner lost its transform the meshes stay hidden and only the
                    // disable actions are removed.
                    owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
                    owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
            },null);
        }
    }

    /// <summary>
    /// Only Banlock is removed here; disableSpell is removed only by the timer chain, so it stays
    /// on past SpellEnd when the spell ends within those 1.6 s.
    /// </summary>
    public override void SpellEnd() {
        
        owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }
}
