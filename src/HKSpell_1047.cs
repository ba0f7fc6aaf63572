/*
 * Spell that, at start, adds a radial blur to the main camera and turns off collisions between the
 * hero and sprite layers. It then picks enemies in a Line area in front of the owner, sized by
 * hurtRect, and 0.1 s later hits the ones still alive, pushing them along the owner's forward.
 * SpellEnd turns the collisions back on. AutoFindTarget returns null instead of a target.
 */
using System.Collections.Generic;
using UnityEngine;

// 冒险者S被动技能  CH_No_1
public class HKSpell_1047 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";
    private const string spriteLayer = "HKSpriteLayer";
    /// <summary>
    /// x and y are passed as the two range values of the Line query.
    /// </summary>
    private Vector2 hurtRect = new Vector2(5f, 12f);

    public HKSpell_1047(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(),
            HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 0.5f);
        //施加效果，主角免疫碰撞
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer));


        // Targets are chosen now, at cast time, and hit 0.1 s later. Sprites that are gone or died
        // in between are skipped.
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
            .GetSpriteByParams(Owner.HKTransform, HKSpellDefine.AttackRangeType.Line,
                new float[] {hurtRect.x, hurtRect.y}, Owner,
                HKSpriteDefine.HKSpritePower.Enemy);

        vp_Timer.In(0.1f, delegate()
        {
            foreach (HKSpriteL findSprite in sprites)
            {
                if (null == findSprite || null == findSprite.HKTransform || findSprite.IsDead())
                {
                    continue;
                }

                CalHurt(findSprite);
            }
        });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        // Restores the collision between the two layers that SpellStart turned off.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), false);
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }

    public void CalHurt(HKSpriteL findSprite)
    {
        HKAttackParams attackParams = PackageAttackParams(owner, findSprite);
        attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10, hitBackForce = 10, hitDownForce = 10};
        // A stronger push than 1032's CalHurt: speed 20 for 0.3 s, along the owner's forward at
        // hit time.
        attackParams.hitBackSpeed = 20f;
        attackParams.hitBackDuration = 0.3f;
        attackParams.hitDirection = owner.HKTransform.forward;
        attackParams.IsShakeScreen = false;
        CallInjuredFunction(attackParams);
    }
}
