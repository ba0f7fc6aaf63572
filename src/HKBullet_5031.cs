/*
 * Defines a bullet for the HKSpell_1203 spell that launches from its owner with a random yaw and a
 * random speed taken from the spell's ranges. On its first opposing hit it spawns an effect on the
 * target, removes itself and hands the effect to the spell. Execute prepares and launches the
 * model through HKBulletMove, which reports contacts back to BulletCollider.
 */
using UnityEngine;
using System;

public class HKBullet_5031 : HKBulletL
{
  
    public HKBullet_5031(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        if (null == _targetSprite || null == _targetSprite.HKTransform)
        {
            return;
        }

        HKDebug.Log("碰撞到的对象 = " + _targetSprite.gameObject.name + "_targetIndex = " + _targetIndex);
        //记录碰撞对象

        if (_targetSprite.power != owner.power)
        {
            //技能触发伤害结算     
            if (bulletOwnerSpellL != null )
            {
                // Only sprites whose power differs from the owner's get the effect, and only when
                // an owning spell exists.
                HKEffectDataBase effectDataBase = new HKEffectDataBase();
                effectDataBase.path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_ShenFa_Start_02";
                // The effect is bound to the target's mid rig point with zero offset.
                effectDataBase.effectBindPosType = EffectBindPosType.Rig_Point_Mid;
                effectDataBase.bindOffset = new Vector3(0, 0, 0);

                GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, _targetSprite.gameObject);
                if (null!=effect)
                {
                    var t=effect.transform.localEulerAngles;
                    // Both arguments are ints, so the roll is a whole number of degrees from 0 to
                    // 179.
                    effect.transform.localEulerAngles=new Vector3(t.x,t.y,UnityEngine.Random.Range(0,180));
                }

                // The bullet is removed on its first qualifying hit, so each bullet marks at most
                // one target.
                GameObject.Destroy(bulletGameObject);

                // The direct cast requires the owning spell to be an HKSpell_1203.
                HKSpell_1203 spell_1203Owner=(HKSpell_1203)bulletOwnerSpellL;
                if (spell_1203Owner!=null)
                {
                    // The spell receives the target together with its effect, which is null if
                    // spawning the effect failed.
                    spell_1203Owner.AddEffect(_targetSprite,effect);
                }
            }
        }
        
        

    }

    public override void Execute(AttackParamsBullet _attackParamsBullet)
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

        // Returns before launch when the owner is gone.
        if(null==owner)
        {
            HKDebug.Log("子弹的owner已经死亡");
            return;
        }

        HKSpell_1203 spell_1203Owner=(HKSpell_1203)bulletOwnerSpellL;
        // Empties the inherited attackSprits list before the new flight.
        attackSprits.Clear();
        // Stored so that HKBulletMove.StartFly can read the fly type and curve settings from it.
        this.attackParamsBullet = _attackParamsBullet;

        bulletMove.ownerSprite = owner;
        bulletMove.bulletData = data;
        bulletGameObject.SetActive(false);

        //设置出生偏移
        Vector3 offset = _attackParamsBullet.bulletBirthOffset;
        // offset.z moves the spawn point along the owner's forward, while x and y are added on
        // world axes.
        Vector3 position = owner.transform.position + owner.transform.forward * offset.z;
        bulletGameObject.transform.localEulerAngles = owner.transform.localEulerAngles;
        bulletGameObject.transform.position = new Vector3(position.x + offset.x, position.y + offset.y, position.z);

        //设置旋转
        Quaternion relativeRotation = Quaternion.Euler(0, UnityEngine.Random.Range(spell_1203Owner.angleRange.x,spell_1203Owner.angleRange.y), 0) * bulletGameObject.transform.rotation;
        bulletGameObject.transform.rotation = relativeRotation;

        vp_Timer.In(0.1f, delegate ()
        {
            foreach (var flyAudioData in data.flyAudioDataBases)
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

        // Set after StartFly because StartFly copies the data speed into bulletSpeed. A Bezier
        // flight's needTime has already been computed from the data speed.
        bulletMove.bulletSpeed=UnityEngine.Random.Range(spell_1203Owner.speedRange.x,spell_1203Owner.speedRange.y);
    }
}
