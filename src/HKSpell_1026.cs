/*
 * Whirlwind spell: SpellStart spawns a whirlwind effect on the owner and shakes the screen 0.4
 * seconds later. The key frame hits enemies around the owner once, then starts repeating damage
 * around every animated child of that effect. The effect object is the state the two calls share,
 * so SpellStart must run before AttackKeyFrame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using Assets.HKBaseRes.HKArtScripts;
using System;

/// <summary>
/// 毕卡索 星罗旖旎
/// </summary>
public class HKSpell_1026 : HKSpellDataL
{
    /// <summary>
    /// Animated children of whirlGameObject; cleared at each SpellStart and filled in
    /// AttackSprites.
    /// </summary>
    private readonly List<GameObject> whirlWinds = new List<GameObject>();
    private GameObject whirlGameObject;
    /// <summary>
    /// The starting value is overwritten in AttackSprites with the effect's destroy time minus
    /// delayHurtTime.
    /// </summary>
    private float whirlDuration = 5f;
    private float intervalTime = 0.3f;
    private float delayHurtTime = 0.5f;
    private float hurtRadius = 2.5f;
    public HKSpell_1026(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1026(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // Enemies within radius 4 of the owner are pushed outward along the line from the owner to
        // each of them, at speed 8 for 0.3 seconds.
        List<HKSpriteL> findSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(this.owner.HKTransform, HKSpellDefine.AttackRangeType.Round, new float[] { 4 }, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
        foreach (HKSpriteL spriteL in findSpriteLs)
        {
            if (null == spriteL)
            {
                continue;
            }
            HKAttackParams _attackParams = PackageAttackParams(owner, spriteL);
            _attackParams.spellHitInfo = new HitForceInfo 
            { 
                hitBackForce = 10f, 
                hitDownForce = 10f,
                hitForce = 10f,
            };
            _attackParams.hitBackSpeed = 8f;
            _attackParams.hitBackDuration = 0.3f;
            _attackParams.hitDirection = (spriteL.HKTransform.position - owner.HKTransform.position).normalized;

            CallInjuredFunction(_attackParams);
        }

        AttackSprites();

    }
    public override void SpellStart()
    {
        base.SpellStart();

        whirlGameObject = null;
        whirlWinds.Clear();

        HKEffectDataBase _oHKEffectDataBase = new HKEffectDataBase { path = "FX/CH/CH_Holy_Wind/FX_CH_Holy_Wind_Skill_Jufeng", IsRelativelyCoordinate = true };

        whirlGameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_oHKEffectDataBase, owner.gameObject); 
        vp_Timer.In(0.4f, () =>
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.3f, 0.3f, 0.2f);
        });
      
    }

    public void AttackSprites()
    {
        // Each Animator under the effect marks one whirlwind whose position becomes a damage
        // centre.
        Animator []animatorGos = whirlGameObject.GetComponentsInChildren<Animator>();
        foreach(Animator animator in animatorGos)
        {
            if (null == animator || null == animator.gameObject)
                continue;

            whirlWinds.Add(animator.gameObject);
        }

        // Relies on the effect carrying HKSelfDestroy; damage stops delayHurtTime before the
        // effect's lifetime runs out.
        HKSelfDestroy destroy = whirlGameObject.GetComponent<HKSelfDestroy>();
         whirlDuration = destroy.destroyTime;
        whirlDuration -= delayHurtTime;


        // 每一段时间进行伤害攻击
        vp_Timer.In(0, (ojb) => 
        {
            // The timer starts without delay and repeats every intervalTime, (int)(whirlDuration /
            // intervalTime) times; e.g. a destroy time of 3 gives 2.5 / 0.3 = 8.33, so 8 ticks.
            for (int i = 0; i < whirlWinds.Count; i++)
            {
                GameObject whirlWind = whirlWinds[i];
                if (null == whirlWind || null == whirlWind.transform)
                    continue;

                // Each whirlwind searches around its current position on every tick, so an enemy
                // inside two whirlwinds is hit by each.
                List<HKSpriteL> findSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(whirlWind.transform, HKSpellDefine.AttackRangeType.Round, new float[] { hurtRadius }, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (null == findSpriteLs || findSpriteLs.Count <= 0)
                {
                    continue;
                }

                for (int fsllIndex = 0; fsllIndex < findSpriteLs.Count; fsllIndex++)
                {
                    var spriteL = findSpriteLs[fsllIndex];

                    if (null == spriteL)
                    {
                        continue;
                    }

                    // Buff 1012 with 30 is added before each of these hits.
                    spriteL.AddBuff(1012, 30);
                    HKAttackParams _attackParams = PackageAttackParams(owner, spriteL);

                    CallInjuredFunction(_attackParams);
                }
            }

        }, null, (int)(whirlDuration / intervalTime), intervalTime);
    }
}
