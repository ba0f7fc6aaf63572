/*
 * Hits enemies in a line in front of the owner during the first part of the spell. The first
 * attack key frame starts a repeating 0.1 s scan. The scan hits each enemy it finds, slows time
 * and particle playback to half for currentStandTime, and records the hit per target. The second
 * key frame stops that scan through handle and adds a 0.2 s slow-down of its own. SpellStart
 * resets the key-frame counter and the hit record, and SpellEnd cancels the scan if it is still
 * running.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_2015 : HKSpellDataL {
    
    /// <summary>
    /// Shared by the scan timer and both places that cancel it.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();
    /// <summary>
    /// Counts attack key frames since SpellStart; only the values 0 and 1 trigger anything.
    /// </summary>
    private int keyFrameIndex = 0;
    private const int maxAttackNumber = 3;

    /// <summary>
    /// 攻击玩家记录
    /// </summary>
    private Dictionary<string,List<string>> attackSpriteLocalIdList = new Dictionary<string, List<string>>();

    public HKSpell_2015(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public HKSpell_2015(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName) {
    }

    public override void SpellStart() {
        base.SpellStart();
        
        keyFrameIndex = 0;
        attackSpriteLocalIdList.Clear();
        
    }

    public override void SpellEnd() {
        base.SpellEnd();
        if (handle!=null) {
            handle.Cancel();
        }
    }

    public override void AttackKeyFrame() {
        if (keyFrameIndex == 0) {
            
            //固定摄像机
            
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().heightDamping = 15f;
            //捕捉范围内怪物
            vp_Timer.In(0, (a) => {

                // Each tick queries enemies again, in a Line range with parameters 5 and 3 around
                // the owner.
                List<HKSpriteL> _lists02 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                    .GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line,
                        new float[] {5, 3}, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (_lists02 != null && _lists02.Count > 0) {
                    //添加受伤逻辑
                    //打包受伤参数
                    foreach (var _spriteL in _lists02) {

                        if (_spriteL == null) {
                            continue;
                        }
                        List<string> _lid = null;
                        // A target is skipped once its record holds more than maxAttackNumber
                        // entries. With 3, records of 0, 1, 2 and 3 all pass, so a target can be
                        // hit on up to four ticks.
                        if (attackSpriteLocalIdList.TryGetValue(_spriteL.LocalId, out _lid)) {
                            if (_lid.Count > maxAttackNumber) {
                                continue;
                            }
                        }
                        
                        // The target is turned to face the owner before the hit is packaged.
                        _spriteL.HKTransform.LookAt(owner.HKTransform);
                        HKAttackParams _attackParams = PackageAttackParams(owner, _spriteL);
                        _attackParams.spellHitInfo = new HitForceInfo() {
                            hitDownForce = 10f,
                            hitBackForce = 10f,
                            hitForce = 10f
                        };
                        _attackParams.hitBackDuration = 0f;
                        _attackParams.shakeScreenParams = new Vector4(0.3f,0.3f,0.3f,0.2f);
                        CallInjuredFunction(_attackParams);
                        // Each hit schedules its own restore, so slow-downs from consecutive ticks
                        // overlap and any restore that fires sets timeScale back to 1.
                        Time.timeScale = 0.5f;
                        foreach (var _effectParticle in effectParticleSystem) {
                            if (_effectParticle != null) {
                                _effectParticle.playbackSpeed = 0.5f;
                            }
                        }
                        vp_Timer.In(currentStandTime,()  => {
                            Time.timeScale = 1f;
                            foreach (var _effectParticle in effectParticleSystem) {
                                if (_effectParticle != null) {
                                    _effectParticle.playbackSpeed = 1f;
                                }
                            }
                        },null);

                        List<string> _localIds = null;
                        if (!attackSpriteLocalIdList.TryGetValue(_spriteL.LocalId, out _localIds)) {
                            _localIds = new List<string>();
                            attackSpriteLocalIdList.Add(_spriteL.LocalId,_localIds);
                        }
                        // The list stores the sprite's own LocalId once per hit, so its Count is
                        // the hit count checked above.
                        if(_localIds!=null)
                        _localIds.Add(_spriteL.LocalId);
                    }
                }
            }, null, -1, 0.1f,handle);
        } else if (keyFrameIndex == 1) {
            // On the second key frame the scan stops before a fixed 0.2 s slow-down.
            if (handle != null) {
                handle.Cancel();
            }
            Time.timeScale = 0.5f;
            vp_Timer.In(0.2f, () => {
                Time.timeScale = 1f;
            },null);
        }
        // Key frames after the second only advance the counter.
        keyFrameIndex++;
    }
}
