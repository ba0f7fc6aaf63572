/*
 * Runs a turret that looks for an enemy in front of it, optionally charges, fires a shell at the
 * spot where the enemy stood, and then deals area damage there for a while. Update moves the
 * MyState machine one step per frame, while timed transitions come from Delay callbacks and from
 * the HKItemFly impact callback. There must be two or three parameter units: with three, the first
 * is the charge. The last unit always supplies the blast effect and the one before it the shell
 * effect, and an optional rotate node turns toward the current aim every frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKSceneTrap_RangeDamShoot : HKSceneTrapBase
{
    /// <summary>
    /// The normal order is Idle, Locking, Ready, Reading, Fly, Flying, Boom, WaitingDam, Daming and
    /// back to Idle. Reading, Flying and WaitingDam are waits that a Delay or HKItemFly callback
    /// ends, except that WaitingDam also ends at once when DamStartTime is not positive.
    /// </summary>
    private enum MyState
    {
        Idle,
        Locking,
        Ready,
        Reading,
        Fly,
        Flying,
        Boom,
        WaitingDam,
        Daming
    }

    [Serializable]
    public class MyParam
    {
        public double DamStartTime;
        public string RotateNode;
        public double AttackSpanTime = 5;
        public double DamSpan = 2; //两次攻击的间隔时间
        public double ReadyTime = 0.5; //蓄力时间，第一组ment.蓄力时间是发射环节的准备时间，在这个时间之前需要将火炮转向目标地点。
        public double ShootFlyTime = 0.5; //飞行时间,从动物触发到命中期间的时间，这里可以指子弹的飞行时间
        public double DamEndTime = 2; //伤害持续时间
        public double DamRadio = 1.5; //伤害的半径
        public double RotateSpeed = 0.1f;
        public double FindAngle = 30;
    }

    /// <summary>
    /// Starts at 0.5, so the first search in FindTarget runs without waiting.
    /// </summary>
    private float findTargetSpan = 0.5f;
    private float lockTime = 0.5f;
    private MyState mState;
    private MyParam myParam;

    /// <summary>
    /// Set at each blast. FindTarget waits AttackSpanTime from it, so with the defaults the next
    /// search comes at least 5 s after a blast, which is 3 s after the damage ends.
    /// </summary>
    private float lastAttackTime;
    /// <summary>
    /// Time of the last damage tick in Daming; it is not reset for each blast.
    /// </summary>
    private float lastDamTime;

    private HKSpriteL spriteL; // 当前检测到的动物
    private GameObject target; //机关的伤害区域，bullet的目标。与小动物重合。
    /// <summary>
    /// The charge effect from the first unit; Fly starts the shell from its local position.
    /// </summary>
    private GameObject lv1Bullet;
    private GameObject RotateGameObject;
    private Transform node;

    public override void Play()
    {
        Enable = true;
        base.Play();
    }

    private void Update()
    {
        if (!Enable)
        {
            return;
        }

        // Parsed on the first enabled frame, not in Play.
        if (myParam == null)
        {
            myParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        }

        // 【旋转】获得需要旋转的节点
        if (RotateGameObject == null && !string.IsNullOrEmpty(myParam.RotateNode))
        {
            // While the node is missing, the lookup is retried and logged every frame.
            Transform go = transform.FindChild(myParam.RotateNode);
            if (go != null)
            {
                RotateGameObject = go.gameObject;
            }
            else
            {
                HKDebug.Error("没有获取到机关" + gameObject.name + "的旋转节点：" + myParam.RotateNode);
            }
        }
        if (RotateGameObject != null)
        {
            Vector3 v;
            if (target != null)
            {
                // Only x and z come from the aim, and y stays at the node's own height, so LookAt
                // turns it about the vertical axis alone. The target marker takes priority over
                // the enemy.
                v = RotateGameObject.transform.position;
                v.x = target.transform.position.x;
                v.z = target.transform.position.z;
                RotateGameObject.transform.LookAt(v);
            }
            else if (spriteL != null)
            {
                v = RotateGameObject.transform.position;
                v.x = spriteL.transform.position.x;
                v.z = spriteL.transform.position.z;
                RotateGameObject.transform.LookAt(v);
            }
        }

        // 还未检测到欲攻击的目标的时候，设为空闲状态
        if (spriteL == null)
        {
            // Flying, Boom and the damage after it carry on even if the enemy is lost, so the shell
            // in flight still lands, explodes and deals its damage.
            if (mState != MyState.Flying && mState != MyState.Boom && mState != MyState.WaitingDam && mState != MyState.Daming)
            {
                mState = MyState.Idle;
            }
        }

        switch (mState)
        {
            case MyState.Idle:
                FindTarget();
                break;
            case MyState.Locking:
                LockTarget();
                break;
            case MyState.Ready:
                Ready();
                break;
            case MyState.Reading:
                ReadyAttack();
                break;
            case MyState.Fly:
                Fly();
                break;
            case MyState.Flying:
                Flying();
                break;
            case MyState.Boom:
                BoomDam();
                break;
            case MyState.WaitingDam:
                WaitingDam();
                break;
            case MyState.Daming:
                Daming();
                break;
        }
    }

    private void FindTarget()
    {
        // This is the cooldown: no search runs until AttackSpanTime seconds after the last blast.
        // Because lastAttackTime starts at 0, searching begins once game time passes
        // AttackSpanTime.
        if (Time.time - lastAttackTime < myParam.AttackSpanTime)
        {
            return;
        }

        // 每 0.5s 检测一次是否有欲攻击的目标
        if (findTargetSpan >= 0.5f)
        {
            findTargetSpan = 0;
            // Searches for enemies only, with a distance argument of 10 and the FindAngle cone.
            // Losing this result later sends Update back to Idle.
            spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(transform, 10, (float)myParam.FindAngle, null, HKSpriteDefine.HKSpritePower.Enemy);
            if (spriteL != null)
            {
                // 找到了，设置为锁定状态
                mState = MyState.Locking;
            }
        }
        // Frame time builds up until it reaches 0.5 s, so at 60 fps a search runs about every 30
        // frames.
        findTargetSpan += Time.deltaTime;
    }

    private void LockTarget()
    {
        // Locking holds no logic and hands over to Ready on the next frame.
        mState = MyState.Ready;
    }

    private void Ready()
    {
        if (myParam.ReadyTime > 0)
        {
            // With a charge time, the first of three units is the charge: its sound, animation and
            // effect play, and the effect object becomes lv1Bullet.
            if (MSceneTrapParamUnits.Count == 3)
            {
                SceneTrapParamUnit one = MSceneTrapParamUnits[0];
                PlayAudio(one.mAudioUnit);
                PlayAnimation(one.mAnimationUnit);
                PlayEffect(one.mEffectUnit, (_o) =>
                    {
                        if (_o == null)
                        {
                            HKDebug.Error("找不到特效：" + one.mEffectUnit.name);
                            // Without the charge effect the shell has no start point, so the trap
                            // is switched off.
                            Enable = false;
                            return;
                        }
                        lv1Bullet = _o;
                    });
                Delay(() =>
                {
                    mState = MyState.Fly;
                }, (float)myParam.ReadyTime);
            }
            else
            {
                HKDebug.Error("如果有准备时间，就应该有三组参数，其中第一组为蓄力特效与攻击动画");
                mState = MyState.Fly;
                return;
            }
            // This is set after the Delay is scheduled, so Update waits in Reading until ReadyTime
            // has passed and the Delay switches to Fly.
            mState = MyState.Reading;
        }
        else
        {
            mState = MyState.Fly;
        }
    }

    /// <summary>
    ///     保存等待发射的特效。这个方法作为回调传入到SceneTrapParamItem中
    /// </summary>
    /// <param name="go">特效的游戏物体</param>
    public void SaveEffectGameObject(GameObject go)
    {
        lv1Bullet = go;
    }

    private void ReadyAttack()
    {
        // ready动画状态中计算
    }

    private void Fly()
    {
        // An empty carrier under this trap; the shell effect is attached to it and HKItemFly moves
        // it.
        GameObject bullet = new GameObject("机关子弹 Create by : HKSceneTrap_PenSheDam.cs");
        bullet.transform.parent = transform;
        bullet.transform.localPosition = Vector3.zero;

        SceneTrapParamUnit mParam = null;
        // The shell unit is the second of three or the first of two.
        if (MSceneTrapParamUnits.Count == 3)
        {
            mParam = MSceneTrapParamUnits[1];
        }
        else if (MSceneTrapParamUnits.Count == 2)
        {
            mParam = MSceneTrapParamUnits[0];
        }
        else
        {
            HKDebug.Error("蓄力发射机关的参数数量不对，确保只有2个或3个(蓄力).");
            Enable = false;
            return;
        }
        if(mParam == null)
        {
            HKDebug.Error("蓄力发射机关的参数数量不对，看到速速联系小王。");
            Enable = false;
            return;
        }
        if (lv1Bullet == null)
        {
            HKDebug.Error("机关特效被莫名删除，停止机关。检测特效身上是否挂有selfDestory脚本");
            // This turns off the whole component, so Update stops until enabled is set again, not
            // just until Enable changes.
            enabled = false;
            return;
        }
        // Starts the carrier at the charge effect's local position plus the unit's offset.
        bullet.transform.localPosition = lv1Bullet.transform.localPosition + mParam.mEffectUnit.OffsetVector3;

        HKEffectDataBase ef = new HKEffectDataBase();
        ef.path = mParam.mEffectUnit.name;
        ef.effectBindPosType = EffectBindPosType.None;
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(ef, bullet);

        // A marker left over from an earlier shot is replaced.
        if (target != null)
        {
            Destroy(target);
        }
        target = new GameObject("攻击目标 Create by : HKSceneTrap_RangeDamShoot.cs ");
        // The marker is fixed at the enemy's position at firing time, so the shell lands where the
        // enemy was and the area damage is centred there.
        target.transform.position = spriteL.transform.position;

        HKItemFly fly = bullet.AddComponent<HKItemFly>();
        fly.Target = target;
        // The flight lasts ShootFlyTime seconds, 0.5 by default.
        fly.FlyTime = (float)myParam.ShootFlyTime;
        // On impact, the machine moves to Boom and the shell's effect and carrier are removed.
        fly.ColliderActions.Add(() =>
        {
            mState = MyState.Boom;


            // 销毁游戏物体
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);

            Destroy(bullet);
        });
        fly.FlyTo(target, HKItemFly.FlyType.Uniform);

        mState = MyState.Flying;
    }

    private void Flying()
    {
        //飞行状态在HKItemFly中计算。
    }

    private void BoomDam()
    {
        // 伤害区域gameobject产生了，这里应该进入爆炸状态(相同特效，比如icebomb)
        SceneTrapParamUnit mParam = null;
        if (MSceneTrapParamUnits.Count == 3)
        {
            // The blast unit is always the last one: the third of three or the second of two.
            mParam = MSceneTrapParamUnits[2];
        }
        else if (MSceneTrapParamUnits.Count == 2)
        {
            mParam = MSceneTrapParamUnits[1];
        }
        else
        {
            HKDebug.Error("蓄力发射机关的参数数量不对，确保只有2个或3个(蓄力).");
            Enable = false;
            return;
        }

        HKEffectDataBase ef = new HKEffectDataBase();
        ef.path = mParam.mEffectUnit.name;
        ef.effectBindPosType = EffectBindPosType.None;
        // The blast effect is attached to the target marker.
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(ef, target);

        // Both delays are timed from the blast: damage starts after DamStartTime and lasts
        // DamEndTime, and the aim object is destroyed 0.5 s after that.
        Delay(() =>
        {
            mState = MyState.Daming;
        }, (float)myParam.DamStartTime);
        // The cooldown for the next search starts at the blast, not when the damage ends.
        lastAttackTime = Time.time;

        // With the defaults, a DamStartTime of 0 and a DamEndTime of 2, damage runs from the blast
        // until 2 s after it, and the marker is destroyed at 2.5 s.
        Delay(() =>
        {
            mState = MyState.Idle;
            Delay(() =>
            {
                if (target != null)
                {
                    Destroy(target);
                }
            }, 0.5f);

        }, (float)(myParam.DamStartTime + myParam.DamEndTime));

        // Set last, so Update waits in WaitingDam until the first Delay switches to Daming.
        mState = MyState.WaitingDam;
    }

    private void WaitingDam()
    {
        // 动画
        if (myParam.DamStartTime <= 0)
        {
            mState = MyState.Daming;
        }
    }

    private void Daming()
    {
        // Ticks at most once per DamSpan seconds; with a DamSpan of 2 and a DamEndTime of 2, the
        // window usually holds a single tick.
        if (Time.time - lastDamTime < myParam.DamSpan)
        {
            return;
        }
        lastDamTime = Time.time;
        List<HKSpriteL> spiters = new List<HKSpriteL>();
        List<HKSpriteL> tempSprites = null;

        // The search is centred on the target marker, with radius DamRadio and an angle argument
        // of 180. mTargetType chooses enemies, friendlies or both; any other value leaves the list
        // empty, so nothing is hit.
        switch (mTargetType)
        {
            case SceneTrapDefine.TargetType.Enamy:
                tempSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(target.transform, (float)myParam.DamRadio, 180, null, HKSpriteDefine.HKSpritePower.Enemy);
                spiters.AddRange(tempSprites);
                break;
            case SceneTrapDefine.TargetType.Friend:
                tempSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(target.transform, (float)myParam.DamRadio, 180, null, HKSpriteDefine.HKSpritePower.Friendly);
                spiters.AddRange(tempSprites);
                break;
            case SceneTrapDefine.TargetType.All:
                tempSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(target.transform, (float)myParam.DamRadio, 180, null, HKSpriteDefine.HKSpritePower.Enemy);
                spiters.AddRange(tempSprites);
                tempSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(target.transform, (float)myParam.DamRadio, 180, null, HKSpriteDefine.HKSpritePower.Friendly);
                spiters.AddRange(tempSprites);
                break;
        }

        if (spiters.Count == 0)
        {
            return;
        }

        foreach (HKSpriteL spiter in spiters)
        {
            // Every sprite found is damaged once per tick.
            mAction(spiter.gameObject, () =>
            {
            });
        }
    }
}
