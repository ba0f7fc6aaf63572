/*
 * Summons five shadow copies of the owner that dash between points around it. On a key frame, the
 * owner is rotated in 72° steps to place five empty marker objects 5 units away, then its rotation
 * is restored. The markers are stored under keys 3, 1, 4, 2 and 0, so walking the keys in order
 * visits angles 288, 72, 216, 0 and 144. Each step is +144°, which traces a five-pointed star.
 * Shadows spawn 0.1 s apart. Each one faces the next key's marker, casts spell 2018, dashes there
 * and then runs damage passes around the owner. A 1.0 s timer destroys the markers and shows the
 * owner's meshes. SendCD2UI sends this spell's cooldown to spell 2018.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 现世无双 战士8技能2
/// </summary>
public class HKSpell_2019 : HKSpellDataL
{
    /// <summary>
    /// 距离
    /// </summary>
    private float distance = 5;

    /// <summary>
    /// Maps dash order (0 to 4) to marker objects. It is cleared at SpellStart, because Add throws
    /// on a duplicate key if AttackKeyFrame runs twice in one cast.
    /// </summary>
    private readonly Dictionary<int, GameObject> shadowTranformList = new Dictionary<int, GameObject>();

    public HKSpell_2019(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2019(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        shadowTranformList.Clear();
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        HKEffectDataBase effectDataBase = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/CH_H002_Woman_XiaoShi",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true

        };

        if (owner != null)
        {
            //播放特效
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);
        }

        // The original angles are saved so the temporary rotation used for placing markers can be
        // undone below.
        var heroRotationValue = owner.HKTransform.localEulerAngles;
        //依次生成五个影子
        for (int i = 0; i < 5; i++)
        {
            float angleOffset = 72 * i;
            // Rotating the owner's real transform is what makes forward point at each of the five
            // 72°-spaced directions.
            owner.HKTransform.localEulerAngles = new Vector3(heroRotationValue.x, heroRotationValue.y + angleOffset, heroRotationValue.z);
            // Each marker sits at distance 5 along the rotated forward from the owner's current
            // position.
            Vector3 shadowPosition = owner.HKTransform.position + owner.HKTransform.forward * distance;

            GameObject tempGameObject = new GameObject();
            tempGameObject.transform.position = shadowPosition;

            // This branch chain is the shuffle that turns evenly spaced angles into the
            // star-shaped visiting order.
            if (i == 0)
            {
                this.shadowTranformList.Add(3, tempGameObject);
            }
            else if (i == 1)
            {
                this.shadowTranformList.Add(1, tempGameObject);
            }
            else if (i == 2)
            {
                this.shadowTranformList.Add(4, tempGameObject);
            }
            else if (i == 3)
            {
                this.shadowTranformList.Add(2, tempGameObject);
            }
            else if (i == 4)
            {
                this.shadowTranformList.Add(0, tempGameObject);
            }

        }
        // Restores the owner's facing before anything else reads it.
        owner.HKTransform.localEulerAngles = heroRotationValue;

        for (int i = 0; i < 5; i++)
        {
            GameObject go = shadowTranformList[i];
            // j and k copy i because a C# for-loop variable is shared by all iterations; the
            // delayed closures would otherwise all see its final value, 5.
            int j = i;
            int k = i;
            // Spawns are staggered by i × 0.1 s, so the fifth shadow appears at 0.4 s.
            vp_Timer.In(i * 0.1f, () =>
            {
                var spriteData = new HKSpriteData();
                spriteData.m_name_i18n = this.owner.name + "_影子" + j;
                spriteData.occupation = 100;
                spriteData.id = UnityEngine.Random.Range(-10000, -20000);

                //添加一个影子
                var playerL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(spriteData, go.transform.position, false);
                if (null != playerL)
                {
                    // Gives the shadow the owner's animator controller so it plays the same
                    // animations.
                    playerL.HKAnimator.runtimeAnimatorController = this.Owner.HKAnimator.runtimeAnimatorController;
                    playerL.isShadow = true;
                }

                // Re-colors the shadow with the occlusion shader to set it apart from the real
                // owner.
                HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(playerL.gameObject, HKShaderDefine.HKShaderType.Occlusion, -1f, _base =>
                {
                    _base.color01 = new Color(104.0f / 255, 80.0f / 255, 178.0f / 255);
                });

                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(playerL);


                //冲到下一个影子的位置
                if (k < 6)
                {
                    //冲锋到下一个点
                    int nextKey = k + 1;
                    // Wraps 4 to 0 so the last shadow closes the star back at the first point.
                    if (nextKey >= 5)
                    {
                        nextKey = 0;
                    }

                    GameObject tempNextGameObject = shadowTranformList[nextKey];

                    if (null != tempNextGameObject)
                    {
                        // The shadow faces its destination before casting, so the 2018 cast points
                        // along the dash.
                        playerL.HKTransform.LookAt(tempNextGameObject.transform);

                        // Installs spell 2018 on the shadow first, because PlaySpell looks the
                        // spell up by that id.
                        playerL.LearnAndInstallByid(2018, 1);

                        playerL.PlaySpell(2018);

                        // The 0.1 s dash completes before the next shadow spawns, so each shadow
                        // moves on its own in sequence.
                        playerL.HKTransform.DOMove(tempNextGameObject.transform.position, 0.1f).OnComplete(() =>
                         {
                             // Three damage passes 0.1 s apart. The area is anchored on the
                             // owner's transform, not the shadow's, with the values 0, 6 and 180.
                             vp_Timer.In(0, () =>
                             {
                                 // 造成伤害
                                 List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                                FindSpritesByTransform(owner.HKTransform, 0f, 6f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);

                                 //遍历目标,执行攻击
                                 foreach (HKSpriteL item in list)
                                 {
                                     if (null == item)
                                     {
                                         continue;
                                     }

                                     HKAttackParams myAttackParams = PackageAttackParams(owner, item);

                                     myAttackParams.spellHitInfo = new HitForceInfo() { hitBackForce = 10.0f, hitDownForce = 10.0f, hitForce = 10.0f };

                                     // Zero knockback speed keeps enemies in place so later passes
                                     // and shadows can still reach them.
                                     myAttackParams.hitBackSpeed = 0;
                                     myAttackParams.IsShakeScreen = false;
                                     CallInjuredFunction(myAttackParams);
                                 }
                             }, 3, 0.1f);
                             // Each shadow is destroyed 0.5 s after its dash ends; for the last
                             // one that is about 1.0 s after the key frame.
                             vp_Timer.In(0.5f, () =>
                             {
                                 Object.Destroy(playerL.gameObject);
                             });
                         });
                    }
                }

                //震动
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.08f, 0.08f, 0.08f, 0.08f);
            });
        }


        // By 1.0 s every dash has finished, since the last one ends at about 0.5 s, so the markers
        // are no longer needed.
        vp_Timer.In(1.0f, () =>
        {
            // Works because the keys are exactly 0 to 4, matching Count, 5. Entries stay in the
            // dictionary until the next SpellStart clears them.
            for (int ii = 0; ii < shadowTranformList.Count; ii++)
            {
                GameObject tempGameObj = shadowTranformList[ii];
                if (null != tempGameObj)
                {
                    Object.Destroy(tempGameObj);
                }
            }
            if (null != this.owner && null != this.owner.HKTransform)
            {
                this.owner.ShowOrHideByMeshRender(true);
            }
        });

    }
    /// <summary>
    /// 将冷却同步到不二法门技能
    /// </summary>
    public override void SendCD2UI()
    {
        // Copies this spell's remaining cooldown onto spell 2018 and refreshes that spell's
        // display. This spell's own base SendCD2UI is not called.
        HKSpellDataL spellDataL = this.owner.GetSpellDataById(2018);
        if (spellDataL != null)
        {
            spellDataL.cdRts = this.cdRts;
            spellDataL.SendCD2UI();
        }
    }

}
