/*
 * Drives one fired bullet as an attack rather than as a scene sprite. Execute loads the bullet
 * model, checks its BoxCollider and HKBulletMove, places it at the owner and hands itself to
 * HKBulletMove.StartFly. BulletCollider decides whether a touched sprite counts as a hit, deals
 * damage through the owning spell, and then destroys, keeps or retargets the bullet depending on
 * its fly type. attackSprits and pingPangCount are reset by each Execute and shared with
 * BulletColliderExit, so penetrating and bouncing bullets do not hit a target twice while still
 * inside it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CLRSharp;

/// <summary>
/// 子弹对象赋值
/// 子弹作为攻击变量存在，不属于场景精灵
/// 子弹结算是终结点，无后续技能
/// </summary>
public class HKBulletL : ICrossBind
{
    // 精灵配置表
    public readonly HKBulletData data;
    // 子弹拥有者
    public readonly HKSpriteL owner;
    // 得到子弹对象
    public GameObject bulletGameObject;
    public HKSpellBaseDataL bulletOwnerSpellL;//L#技能对象
    /// <summary>
    /// Set by Execute; BulletCollider reads penetrate, fly type, splash and bounce settings from
    /// it, and with null it behaves as a plain bullet that is destroyed on its first hit.
    /// </summary>
    public AttackParamsBullet attackParamsBullet;
    /// <summary>
    /// Bounces done so far; compared against attackCount to end a PingPang bullet.
    /// </summary>
    private int pingPangCount = 0;
    public List<string> attackSprits = new List<string>();  //表示子弹所有碰撞体碰撞到的目标

    
    public HKBulletL(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null)
    {
        data = _data;
        bulletOwnerSpellL = _bulletOwnerSpellDataL;
        // owner stays null when none is given, and Execute then stops before launching.
        if (null != _owner)
        {
            this.owner = _owner;
        }
        HKDebug.Log("L# crossbind 底层的构造函数被执行", "g", "HKDEBUG");

    }

    // L#需要的构造函数，不可删除
    public HKBulletL() { }
    public HKBulletData Data
    {
        get { return data; }
    }

    public Type Type
    {
        get { return typeof(HKBulletL); }
    }

    // 初始化子弹状态
    public virtual void Execute(AttackParamsBullet _attackParamsBullet)
    {
        HKDebug.Log("L# crossbind Execute最底层的方法被执行", "g", "HKDEBUG");
        if (data == null) return;

        // Each check below logs and returns before any per-shot state is reset or the bullet is
        // launched.
        bulletGameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByName(data.avatar, SpriteLoadType.Bullet);
        if (null == bulletGameObject)
        {
            HKDebug.Log("获取子弹模型失败", "g", "HKDEBUG");
            return;
        }
        BoxCollider boxCl = bulletGameObject.GetComponent<BoxCollider>();
        if (null == boxCl)
        {
            HKDebug.Log("子弹没有对应的碰撞器，无法进行碰撞检测", "g", "HKDEBUG");
            return;
        }
        HKBulletMove bulletMove = bulletGameObject.GetComponent<HKBulletMove>();
        if (null == bulletMove)
        {
            HKDebug.Log("子弹缺少移动脚本，不能进行移动", "g", "HKDEBUG");
            return;
        }
        if (null == owner)
        {
            HKDebug.Log("子弹的owner已经死亡", "g", "HKDEBUG");
            return;
        }

        // Per-shot state is reset only after all checks pass, so a reused HKBulletL starts with no
        // recorded targets and zero bounces.
        attackSprits.Clear();
        pingPangCount = 0;
        attackParamsBullet = _attackParamsBullet;
        bulletMove.ownerSprite = owner;
        bulletMove.bulletData = data;
        bulletGameObject.SetActive(false);
        Vector3 posOffset = _attackParamsBullet.bulletBirthOffset;

        bulletGameObject.transform.rotation = owner.transform.rotation;
        // The birth offset is in the owner's local space: with the owner at the origin turned 90°
        // about Y and an offset of (0, 1, 2), the bullet starts at (2, 1, 0).
        bulletGameObject.transform.position = owner.transform.position + owner.transform.rotation * posOffset;
        switch (attackParamsBullet.bulletFlyType)
        {
            case HKBulletMove.BulletFlyType.Line:
                // Only Line (shot) bullets are turned by angle around Y, relative to the owner's facing.
                bulletGameObject.transform.rotation = Quaternion.Euler(0.0f, _attackParamsBullet.angle, 0.0f) * bulletGameObject.transform.rotation;
                break;
            default:
                break;
        }

        bulletMove.StartFly(this);
        // Fly sounds start 0.1 s after launch at volume 0.5, and null entries are skipped.
        vp_Timer.In(0.1f, () => {
            if (data.flyAudioDataBases.Count > 0)
            {
                foreach (HKAudioDataBase audioData in data.flyAudioDataBases)
                {
                    if (audioData == null) continue;
                    HKAudio.Play(audioData.name, 0.5f);
                }
            }
        });

    }

    public virtual void BulletFlyUpdate()
    {
    }
    public virtual void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        if (null == _targetSprite || null == _targetSprite.HKTransform)
        {
            return;
        }


        if (attackParamsBullet != null)
        {
            // 如果子弹设置为穿透或者子弹是弹跳子弹过滤相同目标
            if (attackParamsBullet.penetrate || attackParamsBullet.bulletFlyType == HKBulletMove.BulletFlyType.PingPang)
            {
                if (attackSprits.Contains(_targetSprite.LocalId))
                {
                    return;
                }
            }
        }

        HKDebug.Log("碰撞到的对象 = " + _targetSprite.gameObject.name + "_targetIndex = " + _targetIndex, "g", "HKDEBUG");

        // A hit counts when the target is on another side and not Neutrality, or, in a scuffle
        // scene, when both are Scuffle and the target is not the owner. Anything else returns
        // without damage and leaves the bullet flying.
        if ((_targetSprite.power != owner.power && _targetSprite.power != HKSpriteDefine.HKSpritePower.Neutrality)
            || (_targetSprite.power == HKSpriteDefine.HKSpritePower.Scuffle && _targetSprite.power == owner.power && CommonTools.IsInScuffleScene() && _targetSprite != owner))
        {

            // 播放子弹命中的特效
            if (null != bulletOwnerSpellL)
            {
                // The spell builds the attack; the bullet's own hit effects and sounds replace the
                // spell's only when the bullet lists any.
                HKAttackParams attackParams = bulletOwnerSpellL.PackageAttackParams(owner, _targetSprite);
                if (data.hurtEffectDataBases.Count > 0)
                {
                    attackParams.hitEffectDatas = data.hurtEffectDataBases;
                }
                if (data.hurtAudioDataBases.Count > 0)
                {
                    attackParams.hitAudioDatas = data.hurtAudioDataBases;
                }
                // Damage is dealt only while the owner still has a transform, but the lifetime
                // handling further down runs either way.
                if (null != owner && null != owner.HKTransform)
                {
                    attackParams.hitDirection = owner.HKTransform.forward;
                    // Only the first entry of hitMoveParamses is applied to the attack.
                    if (null != bulletOwnerSpellL.LocalData && bulletOwnerSpellL.LocalData.hitMoveParamses != null && bulletOwnerSpellL.LocalData.hitMoveParamses.Count > 0)
                    {
                        IHitParams ihitParam = bulletOwnerSpellL.LocalData.hitMoveParamses[0];
                        attackParams = bulletOwnerSpellL.AttackHitAboutExecute(ihitParam, attackParams);
                    }
                    bulletOwnerSpellL.CallInjuredFunction(attackParams);
                    if (attackParamsBullet != null && attackParamsBullet.isSplashDamage && null != _targetSprite && null != _targetSprite.HKTransform && !_targetSprite.IsDead())
                    {
                        // 如果子弹是范围波及，获取范围内的敌人
                        List<HKSpriteL> splashEnemys = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(_targetSprite.HKTransform, attackParamsBullet.splashDamageRadius, 180.0f, owner, HKSpriteDefine.HKSpritePower.Enemy);
                        // The struck target is dropped from the splash list so it is not damaged a
                        // second time.
                        if (splashEnemys.Contains(_targetSprite))
                        {
                            splashEnemys.Remove(_targetSprite);
                        }
                        if (splashEnemys != null && splashEnemys.Count > 0)
                        {
                            foreach (HKSpriteL item in splashEnemys)
                            {
                                HKAttackParams attackParamsSplash = bulletOwnerSpellL.PackageAttackParams(owner, item);
                                // Splash victims get a fresh HitForceInfo and are not turned
                                // toward the source; the hit-move parameters above apply only to
                                // the primary target.
                                attackParamsSplash.spellHitInfo = new HitForceInfo();
                                attackParamsSplash.hitBackSpeed = 0;       // 击退距离设置为 0
                                attackParamsSplash.isRotationToSource = false;
                                bulletOwnerSpellL.CallInjuredFunction(attackParamsSplash);
                            }
                        }
                    }
                }

            }

            if (null != bulletGameObject)
            {
                // Penetrating and PingPang bullets survive the hit; any other bullet is destroyed
                // at the end of this block.
                if (attackParamsBullet != null && (attackParamsBullet.penetrate || attackParamsBullet.bulletFlyType == HKBulletMove.BulletFlyType.PingPang))
                {

                    if (attackParamsBullet.bulletFlyType == HKBulletMove.BulletFlyType.PingPang)
                    {
                        // With attackCount 3, the bullet bounces after its first and second hits
                        // (pingPangCount 0 and 1) and is destroyed on the third, when 2 + 1 >= 3.
                        // It is also destroyed once the owner is dead or has no transform.
                        if (null == owner || null == owner.HKTransform || owner.IsDead() || (pingPangCount + 1) >= attackParamsBullet.attackCount)
                        {
                            attackSprits.Add(_targetSprite.LocalId);
                            UnityEngine.GameObject.Destroy(bulletGameObject);
                            return;
                        }
                        HKBulletMove bulletMove = bulletGameObject.GetComponent<HKBulletMove>();

                        if (null == bulletMove)
                        {
                            UnityEngine.GameObject.Destroy(bulletGameObject);
                            return;
                        }
                        // Only a hit on the current chase target, or one with no target set,
                        // records it and picks the next target. A hit on another sprite along the
                        // way has already dealt damage above but is neither recorded nor counted.
                        if (bulletMove.targetSprite == _targetSprite || null == bulletMove.targetSprite)
                        {
                            attackSprits.Add(_targetSprite.LocalId);
                            // The next target is searched around the owner, not around the struck
                            // sprite, within attackDistance and attackAngle.
                            List<HKSpriteL> nextPingPangEnemys = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, attackParamsBullet.attackDistance, attackParamsBullet.attackAngle, owner, HKSpriteDefine.HKSpritePower.Enemy);
                            if (nextPingPangEnemys.Contains(_targetSprite))
                            {
                                nextPingPangEnemys.Remove(_targetSprite);
                            }
                            // 如果列表中没有 则调用子弹销毁 取消后续处理
                            if (nextPingPangEnemys == null || nextPingPangEnemys.Count <= 0)
                            {
                                UnityEngine.GameObject.Destroy(bulletGameObject);
                                return;
                            }
                            // 寻找出的列表中随机取出一个进行追踪
                            HKSpriteL newTargetEnemy = nextPingPangEnemys[UnityEngine.Random.Range(0, nextPingPangEnemys.Count)];
                            // Aims at the new target, raised by the birth offset's y along the
                            // target's up axis.
                            bulletGameObject.transform.LookAt(newTargetEnemy.HKTransform.position + newTargetEnemy.HKTransform.up * attackParamsBullet.bulletBirthOffset.y);
                            bulletMove.targetSprite = newTargetEnemy;
                            ++pingPangCount;
                        }
                        return;
                    }
                    // A penetrating bullet records the target so that repeated collisions with it
                    // are ignored, and keeps flying.
                    attackSprits.Add(_targetSprite.LocalId);
                    return;
                }
                UnityEngine.GameObject.Destroy(bulletGameObject);
            }
        }
    }

    /// <summary>
    /// Removing the target lets a penetrating or bouncing bullet hit it again after it leaves and
    /// re-enters. Dead targets return early and stay recorded.
    /// </summary>
    public virtual void BulletColliderExit(HKSpriteL _targetSprite)
    {
        if (null == _targetSprite || null == _targetSprite.HKTransform || _targetSprite.IsDead())
        {
            return;
        }
        if (attackSprits.Contains(_targetSprite.LocalId))
        {
            attackSprits.Remove(_targetSprite.LocalId);
        }
    }

    public virtual void BulletFlyEnd(GameObject _bulletObject)
    {
        HKDebug.Log("子弹飞行结束", "g", "HKDEBUG");
    }

    //暂时作为可以在某些逻辑中获取一级结果的方法
    public virtual HKBulletL ReturnBaseBind()//L#
    {
        return szwtest(this);
    }

    public HKBulletL szwtest(HKBulletL mthis)
    {
        return mthis;
    }

    /// <summary>
    /// Returns the base object held by the script instance and logs each call.
    /// </summary>
    public object CreateBind(CLRSharp.CLRSharp_Instance inst)
    {
        HKDebug.Log("L# Crossbind 这个方法的调用在哪", "g", "HKDEBUG");
        return inst.system_base;
    }



}
