/*
 * Fires a burst of bullets on the attack key frame and resolves the marks they leave three seconds
 * later. Effect objects reported through AddEffect are grouped under the sprite they belong to in
 * targets. The delayed pass deals one hit per sprite, with damage multiplied by that sprite's
 * effect count. It then adds buff 1011, destroys the effects, and shakes the camera if any sprite
 * was marked. targets is emptied only in SpellStart.
 */
using System.Collections.Generic;
using UnityEngine;

#region 枪类

public class HKSpell_1203 : HKSpellDataL {

    private float forward = 6f;

    //扩散角度
    public Vector2 angleRange = new Vector2(-20f,20f);
    //子弹速度
    public Vector2 speedRange = new Vector2(15f,15f);

    //攻击参数集合
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();

    /// <summary>
    /// Only this constructor copies bulletAttackParams; with the scriptName constructor the list
    /// stays empty and AttackKeyFrame returns at once.
    /// </summary>
    public HKSpell_1203(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
        //初始化参数
        if (localData != null && localData.bulletAttackParams != null && localData.bulletAttackParams.Count > 0) {
            foreach (AttackParamsBullet _attackParamse in localData.bulletAttackParams) {
                bulletAttackParams.Add(_attackParamse);
            }
        }
    }

    public HKSpell_1203(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName) {
    }

    /// <summary>
    /// Keyed by sprite; each list gathers the effect objects reported for it since the last
    /// SpellStart.
    /// </summary>
    private Dictionary<HKSpriteL,List<GameObject>> targets = new Dictionary<HKSpriteL, List<GameObject>>();

    public override void SpellStart() {
        base.SpellStart();
        
        if(targets!=null)targets.Clear();
    }

    public void AddEffect(HKSpriteL _spriteL, GameObject _effectObj) {
        List<GameObject> _list = null;
        if (!targets.TryGetValue(_spriteL, out _list)) {
            _list = new List<GameObject>();
            targets.Add(_spriteL,_list);
        }
        _list.Add(_effectObj);
    }

    public override void AttackKeyFrame() {
        if (bulletAttackParams.Count <= 0) return;
        

        //创建hero下子弹参数
        
        AttackParamsBullet bulletParams = bulletAttackParams[0];
        if (bulletParams != null) {
            HKAudio.Play("Sound_at_Spell_1103_2");
            // Requests 10 iterations 0.1 s apart, so up to ten bullets, each built from model 5031
            // and run with the first bullet parameters; a missing model only logs and skips that
            // shot.
            vp_Timer.In(0f, (a) => {
                //创建子弹
                int _bulletModelId = 5031;
                //子弹数据
                HKBulletData bulletDataById = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance()
                    .GetBulletModelById(_bulletModelId);
                if (bulletDataById == null) {
                    HKDebug.Log("获取bullet Data 失败");
                    return;
                }
                //创建子弹
                HKBulletL bulletL = HKSingletonMonoBehaviour<HKBulletFactory>.GetInstance()
                    .CreateBullet(bulletDataById, this, owner);
                //执行新物体操作
                bulletL.Execute(bulletParams);
            }, null, 10, 0.1f,null);
        }
        // The resolution pass is scheduled even when bulletParams is null, and it works on
        // whatever targets holds 3 s later.
        vp_Timer.In(3f,() => {
            foreach (var kvp in targets) {
                if (kvp.Key == null || kvp.Value == null) {
                    continue;
                }

                //执行攻击
                HKAttackParams _attackParams = PackageAttackParams(owner, kvp.Key);
                _attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10f, hitDownForce = 10, hitBackForce = 10};
                // Damage scales with effect count: damNum 100 with 4 effects on one sprite becomes
                // 400.
                _attackParams.dam.damNum *= kvp.Value.Count;
                kvp.Key.AddBuff(1011,20);
                CallInjuredFunction(_attackParams);

                // The effects are destroyed, but their lists stay in targets until the next
                // SpellStart.
                for (int i = 0; i < kvp.Value.Count; i++) {
                    GameObject _obj = kvp.Value[i];
                    if (_obj != null) {
                        GameObject.Destroy(_obj);
                    }
                }
            }

            if (targets.Count > 0) {
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.4f, 0.5f, 0.4f, 0.4f);
            }
        },null );
    }

    public override HKSpriteL AutoFindTarget() {
        return base.AutoFindTarget();
    }
}
#endregion
