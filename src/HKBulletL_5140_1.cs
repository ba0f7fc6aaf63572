/*
 * Defines a bullet that, when built with a spawn transform, flies from that transform and after
 * half a second splits into three HKBulletL_5140_2 children using bullet row 5026, fanned at 30, 0
 * and -30 degrees, then plays a burst effect and removes its model. Execute places and launches
 * the model from the stored transform and hands it to HKBulletMove, which then calls
 * BulletFlyUpdate every frame and BulletCollider on each contact. Only hits on the hero deal
 * damage, both here and in the children.
 */
using UnityEngine;

/// <summary>
/// 玛娜替换技能 子弹
/// </summary>
public class HKBulletL_5140_1 : HKBulletL
{

    /// <summary>
    /// Spawn anchor whose position, forward and angles Execute reads, so it must be non-null before
    /// Execute runs; only the four-argument constructor sets it.
    /// </summary>
    Transform sprite;

    /// <summary>
    /// Delay in seconds between construction and the split.
    /// </summary>
    private const float splitTime = 0.5f;
    public HKBulletL_5140_1(HKBulletData _data, HKSpellDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
    public HKBulletL_5140_1(HKBulletData _data, HKSpellDataL _bulletOwnerSpellDataL, HKSpriteL _owner, Transform _go =null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
        sprite = _go;
        // The timer starts at construction, not at Execute, so Execute must follow promptly for
        // bulletGameObject to exist when the split fires.
        vp_Timer.In(splitTime, () => {

            AttackParamsBullet attackParamsBullet = new AttackParamsBullet();
            attackParamsBullet.bulletId = 5026;

            for (int i = 0; i < 3; i++)
            {

                // Yields 30, 0 and -30 for i = 0, 1, 2; one params object is reused because each
                // child's Execute reads the angle before the next iteration changes it.
                attackParamsBullet.angle = 30-(i*30);

                HKBulletData _bulletData = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(attackParamsBullet.bulletId);

                if (_bulletData == null)
                {
                    HKDebug.Log("获取bullet Data 失败");
                    // A missing row ends the whole callback, so the remaining children, the effect
                    // and the destroy are all skipped.
                    return;
                }

                // Children spawn from the parent model's current transform, so they start where
                // the parent has flown to.
                HKBulletL_5140_2 bullet = new HKBulletL_5140_2(_bulletData, _bulletOwnerSpellDataL, _owner, bulletGameObject.transform);

                bullet.Execute(attackParamsBullet);
            }

            CreateEffect();

            
            // Removes only this bullet's model; each child has its own.
            Object.Destroy(bulletGameObject);
        });
        
    }

    public virtual void Execute(AttackParamsBullet _attackParamsBullet)
    {
        if (data == null)
        {
            return;
        }

        //根据子弹发射配置信息,发射子弹
        bulletGameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByName(data.avatar, SpriteLoadType.Bullet);
        if (null == bulletGameObject)
        {
            HKDebug.Log("获取子弹模型失败");
            return;
        }

        BoxCollider collider = bulletGameObject.GetComponent<BoxCollider>();
        if (null == collider)
        {
            HKDebug.Log("子弹没有对应的碰撞器，无法进行碰撞检测");
            return;
        }

        HKBulletMove bulletMove = bulletGameObject.GetComponent<HKBulletMove>();
        if (null == bulletMove)
        {
            HKDebug.Log("子弹缺少移动脚本，不能进行移动");
            return;
        }
        bulletMove.ownerSprite = owner;
        bulletMove.bulletData = data;
        bulletGameObject.SetActive(false);
        //设置出生偏移
        Vector3 offset = _attackParamsBullet.bulletBirthOffset;
        // offset.z is measured along the anchor's forward, while x and y are added on world axes;
        // e.g. an anchor at the origin facing +x with offset (1,2,3) puts the bullet at (4,2,0).
        Vector3 position = sprite.transform.position + sprite.transform.forward * offset.z;
        bulletGameObject.transform.localEulerAngles = sprite.transform.localEulerAngles;
        bulletGameObject.transform.position = new Vector3(position.x + offset.x, position.y + offset.y, position.z);

        //设置旋转
        Quaternion relativeRotation = Quaternion.Euler(0, _attackParamsBullet.angle, 0) * bulletGameObject.transform.rotation;
        // Multiplying the yaw on the left turns it about world Y, so an angle of 30 swings the
        // heading 30 degrees from the anchor's facing.
        bulletGameObject.transform.rotation = relativeRotation;

        // Fly sounds start 0.1 seconds after launch, and null entries in the list are skipped.
        vp_Timer.In(0.1f, () =>
        {
            foreach (HKAudioDataBase flyAudioData in data.flyAudioDataBases)
            {
                if (flyAudioData == null)
                {
                    continue;
                }
                HKAudio.Play(flyAudioData.name);
            }

        });

        //开始飞行
        bulletMove.StartFly(this);
    }

    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        // Only the hero is affected; contacts with any other sprite do nothing.
        if (_targetSprite == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
           CreateEffect();
            HKAttackParams hkAtkParams = bulletOwnerSpellL.PackageAttackParams(owner, _targetSprite);
            // Configured hurt effects and audio replace the packaged defaults only when their
            // lists are non-empty.
            if (data.hurtEffectDataBases.Count > 0)
            {
                hkAtkParams.hitEffectDatas = data.hurtEffectDataBases;
            }
            if (data.hurtAudioDataBases.Count > 0)
            {
                hkAtkParams.hitAudioDatas = data.hurtAudioDataBases;
            }
            hkAtkParams.hitDirection = owner.HKTransform.forward;
            bulletOwnerSpellL.CallInjuredFunction(hkAtkParams);
        }
    }

    public override void BulletFlyUpdate()
    {
        if (null == owner || null == owner.HKTransform)
        {
            return;
        }

        // When the bullet is less than 1.8 units above the owner, pitch and roll are dropped and
        // only yaw is kept; e.g. with the owner at y 0 a bullet at y 1 is flattened and one at y 2
        // is left alone.
        if (bulletGameObject.transform.position.y - owner.HKTransform.position.y < 1.8f)
        {
            float eulerAnglesY = bulletGameObject.transform.localEulerAngles.y;
            bulletGameObject.transform.rotation = Quaternion.Euler(new Vector3(0, eulerAnglesY, 0));
        }
    }

    private void CreateEffect()
    {
        HKEffectDataBase effectDataBase = new HKEffectDataBase();
        // Spawns the burst effect on bulletGameObject in its local coordinates.
        effectDataBase.path = "FX/CH/CH_M042/FX_CH_M042_Skill_Liebian_Boom";
        effectDataBase.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, bulletGameObject);
    }
}
