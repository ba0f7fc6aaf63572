/*
 * Line-sweep spell: AttackKeyFrame opens a 0.2-second window. During it, SpellUpdate gathers each
 * frame every enemy in a 5 by 3 line area from the owner. When the window closes, each gathered
 * enemy is hurt once. SpellStart adds a radial blur and resets the window and list; SpellEnd
 * empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using Assets.HKBaseRes.HKArtScripts;
using System;

/// <summary>
/// 毕卡索 光丝缠绕
/// </summary>
public class HKSpell_1031 : HKSpellDataL
{
    public HKSpell_1031(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1031(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }
    private bool isAttack;
    private UnityEngine.Vector2 hurtRect = new UnityEngine.Vector2(5, 3);

    /// <summary>
    /// Holds each enemy once and is kept across key frames until SpellStart or SpellEnd clears it,
    /// so a second key frame in one cast hurts earlier targets again.
    /// </summary>
    private List<HKSpriteL> targets = new List<HKSpriteL>();

    public override void SpellStart()
    {
        base.SpellStart();
        this.isAttack = false;
        targets.Clear();

        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(), HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 0.5f);
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        isAttack = true;

        // 200 ms 
        vp_Timer.In(0.2f, () => 
        {
            // If SpellEnd has already cleared the list when this fires, nobody is hurt.
            isAttack = false;
            foreach (HKSpriteL spriteL in targets)
            {
                if (null == spriteL || null == spriteL.HKTransform)
                {
                    continue;
                }

                CalHurt(spriteL);
            }
        });

    }

    public override void SpellUpdate()
    {
        base.SpellUpdate();

        if (isAttack)
        {
            List<HKSpriteL> findSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(this.Owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { hurtRect.x, hurtRect.y }, this.Owner, HKSpriteDefine.HKSpritePower.Enemy);
            
            if (null == findSprite)
                return;

            foreach (var sprit in findSprite)
            {
                // The Contains check keeps an enemy seen on many frames from being hurt more than
                // once per window.
                if (!targets.Contains(sprit))
                {
                    targets.Add(sprit);
                }
            }
        }
    }

    public override void SpellEnd()
    {
        base.SpellEnd();

        targets.Clear();

    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }

    /// <summary>
    /// Adds buff 1011 with 10, then hits with a push along the owner's facing at speed 14 for 0.3
    /// seconds, without screen shake.
    /// </summary>
    public void CalHurt(HKSpriteL findSprite)
    {
        findSprite.AddBuff(1011, 10);
        HKAttackParams _attackParams = PackageAttackParams(owner, findSprite);
        _attackParams.spellHitInfo = new HitForceInfo 
        { 
            hitForce = 10f,
            hitBackForce = 10f 
        };

        _attackParams.hitBackSpeed = 14f;
        _attackParams.hitBackDuration = 0.3f;
        _attackParams.hitDirection = this.owner.HKTransform.forward;
        _attackParams.IsShakeScreen = false;


        CallInjuredFunction(_attackParams);
    }
}
