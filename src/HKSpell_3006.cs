/*
 * Places an effect in front of the owner and damages enemies around its box colliders. SpellStart
 * picks the spot: among enemies in a line ahead, it takes the one nearest to a line across the
 * owner one unit ahead and puts the effect just short of it. With no enemies, it raycasts forward
 * and uses the hit point, or else the maximum distance. CreateEffect spawns the effect from a
 * temporary anchor, starts FindSprites, shakes the screen after 0.5 s and despawns the effect
 * after 5.2 s. FindSprites samples enemies at each collider on a timer, and HurtSprites applies
 * the hits.
 */
using Assets.HKBaseRes.HKArtScripts;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_3006 : HKSpellDataL
{
    private float qiangWidth = 9f;//太刀的宽
    private float maxAtkDis = 20f;//最大施放距离

    private float firstAttackInterval = 0.4f;//第一次伤害间隔
    private int attackCount = 4;//伤害次数
    private float qiangColliderDepth = 0.1f;//困妖咒棒子碰撞深度
    private float qiangColliderWidth = 5f;//困妖咒棒子碰撞宽度
    private float effectDestoryTime;

    private static vp_Timer.Callback arp;
    public HKSpell_3006(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3006(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Positions here are built as position + rotation * local offset, so a local z offset
        // turns into a point straight ahead along the owner's facing.
        var targetTransform = Owner.HKTransform;
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(targetTransform,
            HKSpellDefine.AttackRangeType.Line,
            new float[] { qiangWidth, maxAtkDis },
            Owner,
            HKSpriteDefine.HKSpritePower.Enemy);
        if (null != sprites && sprites.Count > 0)
        {
            HKSpriteL minPointSprite = null;
            // 1000 is only a starting value, so any sprite nearer than 1000 replaces it.
            float minPointDis = 1000;
            foreach (HKSpriteL sprite in sprites)
            {
                if(null == sprite || null == sprite.HKTransform)
                {
                    continue;
                }
                // The reference line lies across the owner's facing, one unit ahead, from local x
                // -4.5 to 4.5. Since the distance is measured to that infinite line in XZ, dis is
                // how far ahead of or behind that line the sprite stands, whatever its sideways
                // offset.
                float dis = DistanceOfPointToVector(targetTransform.position + targetTransform.rotation * new Vector3(-qiangWidth / 2, 0, 1),
                    targetTransform.position + targetTransform.rotation * new Vector3(qiangWidth / 2, 0, 1),
                    sprite.HKTransform.position);
                if (dis < minPointDis)
                {
                    minPointSprite = sprite;
                    minPointDis = dis;
                }

            }
            // The effect goes straight ahead at GetTargetRadius minus 3, but never nearer than the
            // owner radius plus half the collider depth. Example: dis 10 and sprite radius 1 give
            // 9 - 3 = 6; with owner radius 1 the floor is 1.05, so 6 is used.
            CreateEffect(targetTransform.position + targetTransform.rotation * new Vector3(0, 0, Mathf.Max(GetTargetRadius(minPointSprite, minPointDis) - 3, Owner.modelRadius + qiangColliderDepth / 2)),
                targetTransform.rotation);
        }
        else
        {
            RaycastHit hitInfo;
            // The ray starts one unit behind the owner and 2.2 up, and runs forward up to
            // maxAtkDis (20) with no layer mask.
            if (Physics.Raycast(targetTransform.position + targetTransform.rotation * new Vector3(0, 0, -1) + targetTransform.up * 2.2f, targetTransform.forward, out hitInfo, maxAtkDis))
            {
                // Height comes from the owner, not the hit, so the effect stays at the owner's
                // level.
                CreateEffect(new Vector3(hitInfo.point.x, targetTransform.position.y, hitInfo.point.z),
                    targetTransform.rotation);
            }
            else
            {
                CreateEffect(
                    targetTransform.position + targetTransform.rotation * new Vector3(0, 0, maxAtkDis),
                    targetTransform.rotation);
            }
        }

    }

    /// <summary>
    /// Returns how far ahead to stop for this sprite: its distance minus its radius. When the
    /// sprite is within owner radius + depth + its radius, it returns owner radius + half depth
    /// instead. With radii 1 and 1 and depth 0.1, distance 2 (≤ 2.1) gives 1.05 and distance 5
    /// gives 4. The sprite must not be null, since its modelRadius is read.
    /// </summary>
    public float GetTargetRadius(HKSpriteL sprite, float distance)
    {
        if(distance <= Owner.modelRadius + qiangColliderDepth + sprite.modelRadius)
        {
            return Owner.modelRadius + qiangColliderDepth / 2;
        }
        return distance - sprite.modelRadius;
    }

    public void CreateEffect(Vector3 _position, Quaternion _rotation)
    {
        var effectData = new HKEffectDataBase
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_Bingqiang_End",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };

        // An empty object is used only as the spawn anchor for position and rotation, and it is
        // destroyed right after the effect is spawned from it.
        GameObject attackGo = new GameObject();
        attackGo.transform.position = _position;
        attackGo.transform.rotation = _rotation;
        var effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, attackGo);
        GameObject.Destroy(attackGo);
        // The box colliders in the spawned effect's children set where damage is sampled, so the
        // effect prefab must contain them.
        var boxColliders = effectGo.GetComponentsInChildren<BoxCollider>();
        FindSprites(boxColliders);
        vp_Timer.In(0.5f, () =>
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.1f, 0.1f, 0.1f, 0.5f);
        });
        // The effect is despawned 5.2 s after spawning, unless it is already null by then.
        vp_Timer.In(5.2f, () =>
        {
            if(null == effectGo)
            {
                return;
            }
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
        });

    }

    public void FindSprites(BoxCollider[] _boxColliders)
    {
        // The first run comes after firstAttackInterval (0.4 s), then 2 runs in all, 4 s apart, so
        // hits land at about 0.4 s and 4.4 s, both before the 5.2 s despawn.
        vp_Timer.In(firstAttackInterval, () =>
        {
            if (_boxColliders == null || _boxColliders.Length == 0)
            {
                return;
            }
            foreach (BoxCollider boxCollider in _boxColliders)
            {
                // The two queries differ only in the sign of the length, 1.8 and -1.8, with width
                // 5; a sprite found by both is hit twice in the same run.
                List<HKSpriteL> spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(boxCollider.transform,
                                                                               HKSpellDefine.AttackRangeType.Line,
                                                                               new float[] { qiangColliderWidth, 1.8f },
                                                                               Owner,
                                                                               HKSpriteDefine.HKSpritePower.Enemy);
                HurtSprites(spriteList, boxCollider.gameObject);

                List<HKSpriteL> spriteList1 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(boxCollider.transform,
                                                            HKSpellDefine.AttackRangeType.Line,
                                                            new float[] { qiangColliderWidth, -1.8f },
                                                            Owner,
                                                            HKSpriteDefine.HKSpritePower.Enemy);
                HurtSprites(spriteList1, boxCollider.gameObject);
            }


        }, 2, 4f);
    }

    public void HurtSprites(List<HKSpriteL> _hitSprites, GameObject _source)
    {
        // No hits are applied once the owner is dead, even if the timer keeps firing.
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
            CallInjuredFunction(attackParams);

        }
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

    public override HKSpriteL AutoFindTarget()
    {
        //不过滤直接返回
        return null;
    }

    /// <summary>
    /// Returns the XZ distance from point to the infinite line through the two points, using Ax +
    /// By + C = 0 with A = dz and B = -dx; y is ignored. Example: line (0,0) to (2,0), point (1,3):
    /// A = 0, B = -2, C = 0, so |-6 / 2| = 3. Start and end must differ in XZ, or sqrt is 0.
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
