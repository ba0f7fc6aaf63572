/*
 * Places a timed damage effect in front of the owner and hits enemies inside it repeatedly.
 * SpellStart finds the enemy in a line ahead nearest to a sideways line through the owner and
 * centres the effect that far ahead. With no enemies, it raycasts forward or falls back to
 * maxAtkDis (12). CreateEffect spawns the effect from a temporary anchor and reads its
 * HKSelfDestroy lifetime. FindSprites spreads attackCount ticks over that lifetime, and the shared
 * handle lets a tick cancel the rest when the owner dies or the effect is gone.
 */
using Assets.HKBaseRes.HKArtScripts;
using System.Collections.Generic;
using UnityEngine;
public class HKSpell_3007 : HKSpellDataL
{
    private float qiangColliderHeight = 4;//困妖咒棒子碰撞高度
    private float qiangColliderWidth = 8;//困妖咒棒子碰撞宽度
    private float maxAtkDis = 12;//最大施放距离

    private float firstAttackInterval = 0.4f;//第一次伤害间隔
    private int attackCount = 10;//伤害次数
    private float effectDestoryTime;

    private static vp_Timer.Callback arr;

    /// <summary>
    /// One handle per spell instance; Cancel on it stops the repeating damage timer started in
    /// FindSprites.
    /// </summary>
    vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_3007(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3007(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

        var effectData = new HKEffectDataBase
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_Huoqiang_End",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(Owner.HKTransform,
            HKSpellDefine.AttackRangeType.Line,
            new float[] { qiangColliderWidth, maxAtkDis },
            owner,
            HKSpriteDefine.HKSpritePower.Enemy);
        if (null != sprites && sprites.Count > 0)
        {
            HKSpriteL minPointSprite = null;
            float minPointDis = 1000;
            foreach (HKSpriteL sprite in sprites)
            {
                if(null == sprite || null == sprite.HKTransform)
                {
                    continue;
                }
                // The line runs sideways through the owner's own position (local z 0), so dis is
                // the sprite's XZ distance ahead of or behind the owner, ignoring sideways offset.
                float dis = DistanceOfPointToVector(Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(-qiangColliderWidth / 2, 0, 0),
                    Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(qiangColliderWidth / 2, 0, 0),
                    sprite.HKTransform.position);
                if (dis < minPointDis)
                {
                    minPointSprite = sprite;
                    minPointDis = dis;
                }

            }
            // The effect is centred at the nearest sprite's distance, with no radius adjustment.
            CreateEffect(effectData, Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(0, 0, minPointDis),
                Owner.HKTransform.rotation);
        }
        else
        {
            RaycastHit hitInfo;
            // The ray starts 2.2 above the owner, with no backward offset, and is limited to 12
            // units with no layer mask.
            if (Physics.Raycast(Owner.HKTransform.position + Owner.HKTransform.up * 2.2f, Owner.HKTransform.forward, out hitInfo, maxAtkDis))
            {
                CreateEffect(effectData, new Vector3(hitInfo.point.x, Owner.HKTransform.position.y, hitInfo.point.z),
                    Owner.HKTransform.rotation);
            }
            else
            {
                CreateEffect(effectData,
                    Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(0, 0, maxAtkDis),
                    Owner.HKTransform.rotation);
            }
        }

    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

    public void CreateEffect(HKEffectDataBase _effectData, Vector3 _position, Quaternion _rotation)
    {
        GameObject attackGo = new GameObject();
        attackGo.transform.position = _position;
        attackGo.transform.rotation = _rotation;
        var effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectData, attackGo);
        // The lifetime must be set before FindSprites, which divides it into tick intervals; the
        // spawned effect must carry an HKSelfDestroy component.
        effectDestoryTime = effectGo.GetComponent<HKSelfDestroy>().destroyTime;

        FindSprites(effectGo);
        vp_Timer.In(0.5f, () =>
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.1f, 0.1f, 0.1f, 0.5f);
        });

        GameObject.Destroy(attackGo);
    }

    public void FindSprites(GameObject _effectCreateGo)
    {
        // The first tick comes after 0.4 s, then 10 ticks in all, spaced (lifetime - 0.4) / 10
        // apart. With a lifetime of 4.4, that gives 0.4 s spacing, so the ticks run from 0.4 s to
        // 4.0 s.
        vp_Timer.In(firstAttackInterval, () =>
        {
            // Any of these ends the cast at once: the effect is despawned, StopAllFX runs and the
            // remaining ticks are cancelled through handle.
            if (null == Owner || null == Owner.HKTransform || Owner.IsDead() || null == _effectCreateGo)
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(_effectCreateGo);
                StopAllFX();
                handle.Cancel();
                return;
            }
            // Two Line queries run from the effect's transform, width 8 and lengths +2 and -2
            // (half of qiangColliderHeight); a sprite found by both is hit twice in that tick.
            List<HKSpriteL> spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(_effectCreateGo.transform,
                                                                           HKSpellDefine.AttackRangeType.Line,
                                                                           new float[] { qiangColliderWidth, qiangColliderHeight / 2 },
                                                                           Owner,
                                                                           HKSpriteDefine.HKSpritePower.Enemy);
            HurtSprites(spriteList, _effectCreateGo);

            List<HKSpriteL> spriteList1 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(_effectCreateGo.transform,
                                                        HKSpellDefine.AttackRangeType.Line,
                                                        new float[] { qiangColliderWidth, -qiangColliderHeight / 2 },
                                                        Owner,
                                                        HKSpriteDefine.HKSpritePower.Enemy);
            HurtSprites(spriteList1, _effectCreateGo);
        }, attackCount, (effectDestoryTime - firstAttackInterval) / attackCount, handle);
    }

    public void HurtSprites(List<HKSpriteL> _hitSprites, GameObject _source)
    {
        if (null == _hitSprites || Owner.IsDead())
        {
            return;
        }
        foreach (HKSpriteL hitSprite in _hitSprites)
        {
            if(null == hitSprite || null == hitSprite.HKTransform)
            {
                continue;
            }
            //击打效果
            HKAttackParams attackParams = PackageAttackParams(owner, hitSprite);
            // Clearing isRotationToSource is the only change made to the packaged attack params
            // here.
            attackParams.isRotationToSource = false;
            CallInjuredFunction(attackParams);

        }
    }

    public override HKSpriteL AutoFindTarget()
    {
        //不过滤直接返回
        return null;
    }

    /// <summary>
    /// The same XZ point-to-line distance as in HKSpell_3006; start and end must differ in XZ.
    /// </summary>
    public float DistanceOfPointToVector(Vector3 startPoint, Vector3 endPoint, Vector3 point)
    {
        Vector2 startPoint2 = new Vector2(startPoint.x, startPoint.z);
        Vector2 endPoint2 = new Vector2(endPoint.x, endPoint.z);
        float A = endPoint2.y - startPoint2.y;
        float B = startPoint2.x - endPoint2.x;
        float C = endPoint2.x * startPoint2.y - startPoint2.x * endPoint2.y;

        float sqrt = Mathf.Sqrt(A * A + B * B);
        Vector2 point2 = new Vector2(point.x, point.z);
        return Mathf.Abs((A * point2.x + B * point2.y + C) / sqrt);
    }
}
