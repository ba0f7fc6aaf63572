/*
 * A three-hit forward strike. Timers started in SpellStart call Hurt with index 0, 1 and 2 at
 * 0.35, 0.6 and 0.7 s. Each Hurt places a marker GameObject ahead of the owner and hits one enemy
 * near it. AttackKeyFrame counts key frames in keyFrameIndex. The first frame turns off hero and
 * sprite collision and, outside the IsInMorePVP mode, adds a slow-motion and field-of-view pulse;
 * the second turns collision back on. SpellEnd destroys the markers, forces time scale 1 and field
 * of view 60, and restores collision if only one key frame ran.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKSpell_2007 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";

    private const string spriteLayer = "HKSpriteLayer";

    /// <summary>
    /// Number of key frames seen this cast. 0 means the next frame is the first, 1 the second;
    /// later frames change nothing.
    /// </summary>
    private int keyFrameIndex;

    /// <summary>
    /// Marker objects made by Hurt are kept here so SpellEnd can destroy them.
    /// </summary>
    private readonly List<GameObject> targetPosGos = new List<GameObject>();

    /// <summary>
    /// Time scale set at the first key frame before tweening back to 1.
    /// </summary>
    private float slowTime = 0.3f;
    public HKSpell_2007(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_2007(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Emptied at start; markers from an earlier cast were already destroyed by its SpellEnd.
        this.targetPosGos.Clear();
        vp_Timer.In(0.35f, delegate
        {
            this.Hurt(0);
        });
        vp_Timer.In(0.6f, delegate
        {
            this.Hurt(1);
        });
        vp_Timer.In(0.7f, delegate
        {
            this.Hurt(2);
        });
        this.keyFrameIndex = (0);
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        if (this.keyFrameIndex != 0)
        {
            if (this.keyFrameIndex == 1)
            {
                Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"), false);
            }
        }
        else
        {
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"));
            if (!CommonTools.IsInMorePVP())
            {
                Time.timeScale = (this.slowTime);
                DOTween.To(delegate(float value)
                {
                    Time.timeScale = (value);
                }, this.slowTime, 1f, 0.42f);
                // Field of view zooms 60 to 50 over 0.21, then a second tween takes it back from
                // 50 to 60 over another 0.21.
                DOTween.To(delegate(float value)
                {
                    HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = value;
                }, 60f, 50f, 0.21f).OnComplete(delegate
                {
                    DOTween.To(delegate(float value)
                    {
                        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = value;
                    }, 50f, 60f, 0.21f);
                });
            }
        }
        // Counts every key frame, so frames after the second fall through both branches.
        this.keyFrameIndex++;
    }
    private void Hurt(int _index)
    {
        if (null == this.owner || null == this.owner.HKTransform)
        {
            return;
        }
        GameObject targetPosGo = new GameObject("target = " + _index);
        float distance = 5f;
        // Index 0 gives 5, 1 gives 5.5 and 2 gives 4.5; any other index keeps the default 5.
        if (_index == 0)
        {
            distance = 5f;
        }
        else
        {
            if (_index == 1)
            {
                distance = 5.5f;
            }
            else
            {
                if (_index == 2)
                {
                    distance = 4.5f;
                }
            }
        }
        // Example: an owner at the origin facing +z with index 1 gives a marker at (0, 0, 5.5).
        Vector3 offset = this.owner.HKTransform.forward * distance;
        targetPosGo.transform.position = offset + this.owner.HKTransform.position;
        this.targetPosGos.Add(targetPosGo);
        // The search centres on the marker, not the owner, with radius 4 and a 180 arc, and only
        // one sprite is returned.
        HKSpriteL hksL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(targetPosGo.transform, 4f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != hksL)
        {
            HKAttackParams attackParams = this.PackageAttackParams(this.owner, hksL);
            attackParams.spellHitInfo = new HitForceInfo
            {
                hitBackForce = 10f,
                hitDownForce = 10f,
                hitForce = 10f
            };
            // A zero knock-back duration means the hit applies damage and forces without a timed
            // push.
            attackParams.hitBackDuration = (0f);
            this.CallInjuredFunction(attackParams);
        }
        // The shake plays on every hit step, even when no enemy was found.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.3f, 0.3f, 0.1f);
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        foreach (GameObject targetPosGo in this.targetPosGos)
        {
            if (null == targetPosGo)
            {
                continue;
            }
            UnityEngine.Object.Destroy(targetPosGo);
        }
        // Time scale and field of view are reset here in every mode, whether or not the first key
        // frame changed them.
        Time.timeScale = (1f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = (60f);
        // A count of exactly 1 means collision was turned off but the second key frame never
        // turned it back on.
        if (this.keyFrameIndex == 1)
        {
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"), false);
        }
    }
    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
}
