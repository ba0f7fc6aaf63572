/*
 * Moves a spawned bullet object and reports its contacts back to the HKBulletL that launched it.
 * StartFly stores that bullet, activates the object and picks a flight mode from the bullet's
 * attack params; for Bezier flights it also picks a target and builds four control points. It then
 * schedules the object's destruction after max_duration. Update forwards each frame to
 * BulletFlyUpdate, FixedUpdate moves the object in a line or along the curve, and trigger
 * callbacks pass hits to BulletCollider with a running hit index. Nothing moves until StartFly
 * sets isRunning and bulletData has been assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKBulletMove : MonoBehaviour
{

    /// <summary>
    /// Line and PingPang share straight-line movement; PingPang also reports trigger exits.
    /// </summary>
    public enum BulletFlyType
    {
        //线性运动
        Line = 0,
        //贝塞尔曲线
        Bezier = 1,
        PingPang = 2
    }

    /// <summary>
    /// Chosen in StartFly, and Line when the bullet has no attack params.
    /// </summary>
    private BulletFlyType flyType = BulletFlyType.Line;
    //攻击目标
    public HKSpriteL ownerSprite;
    /// <summary>
    /// Set only for Bezier flights; while it is non-null, the curve's end point follows it every
    /// physics step.
    /// </summary>
    public HKSpriteL targetSprite;
    //子弹位置
    [HideInInspector]
    public Transform bulletGameObjectTransform;
    //子弹数据
    public HKBulletData bulletData;
    

    public delegate void BulletFlyEnd(GameObject _bulletObject);
    public BulletFlyEnd bulletFlyEndEvent;

    public delegate void BulletColliderHandler(HKSpriteL _targetSprite, int _targetIndex);
    public BulletColliderHandler bulletColliderEvent;

    //计时器
    private float runningTime = 0;
    //运行状态
    private bool isRunning = false;
    /// <summary>
    /// Counts accepted hits from zero and is passed to BulletCollider as the target index, so the
    /// first hit gets 0.
    /// </summary>
    private int colliderCount;

    public HKBulletL bulletL;

    /// <summary>
    /// Copied from the bullet's data in StartFly; a caller may overwrite it afterwards and
    /// FixedUpdate uses the new value.
    /// </summary>
    public float bulletSpeed = 0.0f;

    /// <summary>
    /// Seconds the Bezier flight takes, derived in StartFly as distance over speed.
    /// </summary>
    public float needTime = 1;

    /// <summary>
    /// Cubic Bezier control points: the start, two shaping points and the end.
    /// </summary>
    public Vector3[] posBezier = new Vector3[4];
    void Start()
    {
        bulletGameObjectTransform = gameObject.transform;
    }

    void Update()
    {
        if (bulletData != null && isRunning)
        {

            if (bulletL != null)
            {
                bulletL.BulletFlyUpdate();
            }
        }
    }

    void FixedUpdate()
    {
        if (bulletData != null && isRunning)
        {

            switch (flyType)
            {
                case BulletFlyType.PingPang:
                case BulletFlyType.Line:
                {
                    //子弹向前位移
                    //设置子弹飞行的轨迹
                    bulletGameObjectTransform.Translate(new Vector3(0, 0, bulletSpeed) * Time.deltaTime);
                    runningTime += Time.deltaTime;

                    //子弹飞行销毁
                    if (runningTime > bulletData.max_duration)
                    {
                        if (bulletL != null)
                        {
                            bulletL.BulletFlyEnd(gameObject);
                        }
                        isRunning = false;
                    }
                }
                    break;
                case BulletFlyType.Bezier:
                {
                    runningTime += Time.deltaTime;

                    if (null != targetSprite)
                    {
                        // Tracks a moving target by refreshing the end point, raised along the
                        // target's up by the birth offset's y.
                        posBezier[3] = targetSprite.HKTransform.position + targetSprite.HKTransform.up * bulletL.attackParamsBullet.bulletBirthOffset.y;
                    }
                    MoveCurveByBezier(bulletGameObjectTransform, posBezier, runningTime, needTime);

                    // Ending 0.02 seconds past needTime lets the last step land on the end point.
                    // The hurt effects then play at the bullet and the bullet is destroyed.
                    if (runningTime > needTime + 0.02f)
                    {
                        //统一设置 碰撞销毁特效
                        foreach (var effect in bulletData.hurtEffectDataBases)
                        {

                            HKEffectDataBase effectDataBase = new HKEffectDataBase
                            {
                                path = effect.path,
                                IsRelativelyCoordinate = true
                            };

                            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, gameObject);
                        }
                        BulletDestory();
                    }
                }
                    break;
            }


        }
    }

    void OnTriggerEnter(Collider other)
    {
        HKSpriteL sprite = other.GetComponent<HKSpriteL>();
        // Dead sprites, and sprites blocked by the LOCK disabled action, are ignored and do not
        // advance the hit count.
        if (null != sprite && !sprite.IsDead())
        {
            if (sprite.IsDisableAction(HKSpriteDefine.HKDisableAction.LOCK))
            {
                return;
            }
            if (CommonTools.IsInRift())
            {
                // Inside a rift, bullets fired by monsters pass through boss monsters.
                if ((null != ownerSprite) && (ownerSprite is HKSpriteMonsterL) )
                {
                    if ((sprite is HKSpriteMonsterL) && (sprite.Data != null) && (sprite.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Boss))
                    {
                        return;
                    }
                }
            }
            
            if (bulletL != null)
            {
                bulletL.BulletCollider(sprite, colliderCount);
            }
            // Incremented even when no bullet logic is attached, so indices follow contact order.
            colliderCount++;
        }
    }

    void OnTriggerExit(Collider _other)
    {
        // Exits are reported only for PingPang flights.
        if (flyType == BulletFlyType.PingPang)
        {
            HKSpriteL sprite = _other.GetComponent<HKSpriteL>();
            if (null != sprite && !sprite.IsDead() && bulletL != null)
            {
                bulletL.BulletColliderExit(sprite);
            }
        }
    }


    public void StartFly(HKBulletL _bulletL)
    {
        HKDebug.Log("start fly !!!!");
        if (_bulletL != null)
        {
            bulletL = _bulletL;
        }

        // A second StartFly on a running bullet skips reactivation but still recomputes the speed
        // and the path.
        if (!isRunning)
        {
            gameObject.SetActive(true);
            isRunning = true;
        }

        if (bulletL != null)
        {
            bulletSpeed = bulletL.Data.speed;
        }

        // The launcher must set the bullet's attack params before this call, or the flight falls
        // back to Line.
        AttackParamsBullet atkParamsBullet = bulletL.attackParamsBullet;
        if (atkParamsBullet == null)
        {
            flyType = BulletFlyType.Line;
        }
        else
        {
            flyType = atkParamsBullet.bulletFlyType;
        }
        if (flyType == BulletFlyType.Bezier)
        {
            // Random targeting aims the bullet straight at the chosen target before the roll below
            // is applied.
            if (atkParamsBullet.isRandomTarget)
            {
                targetSprite = FindRandomOneTarget(atkParamsBullet);
                if (null != targetSprite)
                {
                    bulletGameObjectTransform.LookAt(targetSprite.HKTransform.position + targetSprite.HKTransform.up * atkParamsBullet.bulletBirthOffset.y);
                }
            }
            else
            {
                targetSprite = FindNearOneTarget(atkParamsBullet);
            }

            float angle = atkParamsBullet.bezierAngle;
            float bHeight = atkParamsBullet.bezierHeight;
            float bPeak1 = atkParamsBullet.bezierPeak1;
            float bPeak2 = atkParamsBullet.bezierPeak2;
            if (atkParamsBullet.isRandomBezier)
            {
                //随机化子弹飞行曲线
                angle = Random.Range(-90f, 90f);
                bHeight = Random.Range(0f, 7f);
                bPeak1 = Random.Range(0, 0.5f);
                bPeak2 = Random.Range(0.5f, 1);

                // Adding the angle to the z euler angle rolls the bullet, which tilts its up
                // vector so the arc bends sideways by that angle.
                bulletGameObjectTransform.rotation = Quaternion.Euler(bulletGameObjectTransform.localEulerAngles.x, bulletGameObjectTransform.localEulerAngles.y, bulletGameObjectTransform.localEulerAngles.z + angle);

            }
            else
            {
                bulletGameObjectTransform.rotation = Quaternion.Euler(bulletGameObjectTransform.localEulerAngles.x, bulletGameObjectTransform.localEulerAngles.y, bulletGameObjectTransform.localEulerAngles.z + angle);

            }

            posBezier[0] = bulletGameObjectTransform.position;

            float height = 0;
            if (null == targetSprite)
            {
                // The height is capped: if bHeight exceeds the flight distance, the arc uses half
                // the distance; e.g. bHeight 7 with distance 4 gives height 2, while bHeight 3
                // stays 3.
                height = bHeight > atkParamsBullet.attackDistance ? atkParamsBullet.attackDistance * 0.5f : bHeight;

                posBezier[1] = posBezier[0] + bulletGameObjectTransform.up * height + bulletGameObjectTransform.forward * atkParamsBullet.attackDistance * bPeak1;
                posBezier[2] = posBezier[0] + bulletGameObjectTransform.up * height + bulletGameObjectTransform.forward * atkParamsBullet.attackDistance * bPeak2;
                // Without a target, the curve ends attackDistance ahead of the bullet.
                posBezier[3] = bulletGameObjectTransform.position + bulletGameObjectTransform.forward * atkParamsBullet.attackDistance;
            }
            else
            {
                float dis = Vector3.Distance(bulletGameObjectTransform.position, targetSprite.HKTransform.position);
                height = bHeight > dis ? dis * 0.5f : bHeight;

                posBezier[1] = posBezier[0] + bulletGameObjectTransform.up * height + bulletGameObjectTransform.forward * dis * bPeak1;
                posBezier[2] = posBezier[0] + bulletGameObjectTransform.up * height + bulletGameObjectTransform.forward * dis * bPeak2;
                posBezier[3] = targetSprite.HKTransform.position + targetSprite.HKTransform.up * atkParamsBullet.bulletBirthOffset.y;
            }

            // For example, a start-to-end distance of 10 at speed 5 gives a needTime of 2 seconds.
            needTime = Vector3.Distance(posBezier[0], posBezier[3]) / bulletSpeed;
        }

        if (null != gameObject)
        {

            // The scheduled destruction limits every flight type to max_duration seconds,
            // including Bezier flights that would last longer.
            Destroy(gameObject, bulletData.max_duration);
        }
    }

    public void BulletDestory()
    {
        if (flyType == BulletFlyType.Bezier)
        {
            // Stops any iTween animation on the object before destroying it.
            iTween.Stop(gameObject);
        }
        if (null != gameObject)
        {
            Destroy(gameObject);
        }
    }

    public void ttt()
    {
        HKDebug.Log("ttt");
    }

    public HKSpriteL FindNearOneTarget(AttackParamsBullet _atkParamsBullet)
    {
        if (_atkParamsBullet == null)
        {
            return null;
        }

        if (_atkParamsBullet.attackRangeType == HKSpellDefine.AttackRangeType.Line)
        {
            // For Line ranges, enemies within an attackWidth by attackDistance area are gathered,
            // and the one nearest the owner is returned.
            List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(ownerSprite.HKTransform
                , HKSpellDefine.AttackRangeType.Line, new[] { _atkParamsBullet.attackWidth, _atkParamsBullet.attackDistance }, ownerSprite, HKSpriteDefine.HKSpritePower.Enemy);

            return HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteWithMinDistanceByList(list, ownerSprite.HKTransform);
        }
        else
        {
            // Other range types use the distance and attack angle to find a single enemy.
            return HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                FindSpriteByTransformWithOne(ownerSprite.HKTransform
                    , _atkParamsBullet.attackDistance,_atkParamsBullet.attackAngle
                    , ownerSprite, HKSpriteDefine.HKSpritePower.Enemy);
        }
    }

    public HKSpriteL FindRandomOneTarget(AttackParamsBullet _atkParamsBullet)
    {
        if (_atkParamsBullet == null)
        {
            return null;
        }

        List<HKSpriteL> list;
        if (_atkParamsBullet.attackRangeType == HKSpellDefine.AttackRangeType.Line)
        {
            list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(ownerSprite.HKTransform
                , HKSpellDefine.AttackRangeType.Line, new[] {_atkParamsBullet.attackWidth, _atkParamsBullet.attackDistance}, ownerSprite, HKSpriteDefine.HKSpritePower.Enemy);
        }
        else
        {
            list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                FindSpritesByTransform(ownerSprite.HKTransform, _atkParamsBullet.attackDistance, _atkParamsBullet.attackAngle, ownerSprite, HKSpriteDefine.HKSpritePower.Enemy);
        }
        
        if (list != null && list.Count > 0)
        {
            // The int overload of Random.Range excludes the maximum, so with three candidates the
            // index is 0, 1 or 2.
            return list[Random.Range(0, list.Count)];
        }

        // Returns null when nothing is in range, which makes the Bezier path end along the
        // bullet's own forward.
        return null;
    }

    /// <summary>
    /// Places target on a cubic Bezier at t = runTime / needTime by repeated linear interpolation.
    /// It clamps t to 1 and does nothing when either time is not positive.
    /// </summary>
    public void MoveCurveByBezier(Transform target, Vector3[] positions, float runTime, float needTime)
    {
        if (null == target || runTime <= 0 || needTime <= 0)
        {
            return;
        }
        if (runTime > needTime)
        {
            runTime = needTime;
        }
        float t = runTime / needTime;
        //构造第一个贝塞尔曲线关键帧
        Vector3 pos1 = Vector3.Lerp(positions[0], positions[1], t);
        Vector3 pos2 = Vector3.Lerp(positions[1], positions[2], t);
        Vector3 pos3 = Vector3.Lerp(positions[2], positions[3], t);

        //构造第二个贝塞尔曲线关键帧
        Vector3 pos21 = Vector3.Lerp(pos1, pos2, t);
        Vector3 pos22 = Vector3.Lerp(pos2, pos3, t);

        //构造第三个贝塞尔曲线关键帧，即目标当前的位置
        Vector3 pos31 = Vector3.Lerp(pos21, pos22, t);

        // Calling LookAt before assigning the position points the bullet along its direction of
        // travel.
        target.LookAt(pos31);
        target.position = pos31;
    }
}
