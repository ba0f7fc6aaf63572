/*
 * Defines the child bullet created by HKBulletL_5140_1's split. Execute loads the model, places it
 * at an offset from the given transform, turns it by the requested yaw and lets HKBulletMove fly
 * it. HKBulletMove then drives BulletFlyUpdate every frame and BulletCollider on each trigger
 * contact, where only the hero takes damage and a burst effect plays on the bullet.
 */
using UnityEngine;

/// <summary>
/// 玛娜替换技能 子弹
/// </summary>
public class HKBulletL_5140_2 : HKBulletL
{

    /// <summary>
    /// Anchor transform passed in by the splitting parent and read directly by Execute, so the
    /// four-argument constructor must be used.
    /// </summary>
    Transform sprite;
    public HKBulletL_5140_2(HKBulletData _data, HKSpellDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
    public HKBulletL_5140_2(HKBulletData _data, HKSpellDataL _bulletOwnerSpellDataL, HKSpriteL _owner, Transform _go = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
        sprite = _go;
    }

    public virtual void Execute(AttackParamsBullet _attackParamsBullet)
    {

        if (data == null)
        {
            return;
        }

        //根据子弹发射配置信息,发射子弹
        bulletGameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance()
            .LoadSpriteByName(data.avatar, SpriteLoadType.Bullet);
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
        // offset.z moves the spawn point along the anchor's forward, while offset.x and offset.y
        // are added on world axes and world z gets no extra offset.
        Vector3 position = sprite.position + sprite.forward * offset.z;
        bulletGameObject.transform.localEulerAngles = sprite.localEulerAngles;
        bulletGameObject.transform.position = new Vector3(position.x + offset.x, position.y + offset.y, position.z);

        //设置旋转
        Quaternion relativeRotation = Quaternion.Euler(0, _attackParamsBullet.angle, 0) * bulletGameObject.transform.rotation;
        // The yaw from the params is applied about world Y on top of the anchor's facing.
        bulletGameObject.transform.rotation = relativeRotation;

        // Fly sounds play 0.1 seconds after launch, skipping null entries.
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
        // Any sprite other than the hero is ignored; the hero is damaged on every trigger entry.
        if (_targetSprite == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            CreateEffect();

            HKAttackParams hkAtkParams = bulletOwnerSpellL.PackageAttackParams(owner, _targetSprite);
            if (data.hurtEffectDataBases.Count > 0)
            {
                hkAtkParams.hitEffectDatas = data.hurtEffectDataBases;
            }

            if (data.hurtAudioDataBases.Count > 0)
            {
                hkAtkParams.hitAudioDatas = data.hurtAudioDataBases;
            }

            // The knock direction is the owner's facing, not the bullet's direction of travel.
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

        // Below 1.8 units above the owner the bullet keeps only its yaw, which levels its flight.
        if (bulletGameObject.transform.position.y - owner.HKTransform.position.y < 1.8f)
        {
            float eulerAnglesY = bulletGameObject.transform.localEulerAngles.y;
            bulletGameObject.transform.rotation = Quaternion.Euler(new Vector3(0, eulerAnglesY, 0));
        }
    }

    private void CreateEffect()
    {
        HKEffectDataBase effectDataBase = new HKEffectDataBase();
        effectDataBase.path = "FX/CH/CH_M042/FX_CH_M042_Skill_Liebian_Boom";
        effectDataBase.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, bulletGameObject);
    }
}
