/*
 * Throws a flame effect from in front of the owner toward the first enemy in an 8-unit, 90-degree
 * cone, or 8 units ahead when none is found. Damage ticks centred on the moving effect run from
 * 0.3 s to 2.1 s, and the effect is despawned at 2 s. The tween, the ticks and the despawn all
 * read the same weaponEffect field.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// npc魔剑 烈焰
/// </summary>
public class HKSpell_1202 : HKSpellDataL
{
    GameObject weaponEffect;
    public HKSpell_1202(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1202(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    { }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        var tmpEffectParams = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Skill_LieYan_04",
            IsRelativelyCoordinate = true,
            relativelyCoordinateOffset = new Vector3(0, 2.5f, 2.5f),
            relativelybindLocalAngle = true
        };
        weaponEffect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, owner.gameObject);
        if (null != weaponEffect)
        {
            // The landing point defaults to 8 units along the owner's forward and is replaced by
            // the target's position if a target is found.
            Vector3 forward = owner.HKTransform.forward * 8;
            Vector3 direction = forward + owner.HKTransform.position;
            HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, 8f, 90f, owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null != targetSprite)
            {
                direction = targetSprite.HKTransform.position;
            }
            // Adding 2.5 to y keeps the effect at the same height as the spawn offset's vertical
            // component rather than at the target's ground position.
            weaponEffect.transform.DOMove(new Vector3(direction.x, direction.y + 2.5f, direction.z), 0.3f).OnComplete(() =>
            {
                if (null == weaponEffect)
                {
                    return;
                }
            }).SetEase(Ease.Linear);
        }
        // Ten ticks 0.2 s apart starting at 0.3 s: the first fires as the 0.3 s tween ends and the
        // last at 2.1 s.
        vp_Timer.In(0.3f, new vp_Timer.ArgCallback((object a) =>
        {
            if (null == owner)
                return;
            
            if (null != weaponEffect && null != weaponEffect.transform)
            {
                List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(weaponEffect.transform, 0f, 8f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
                foreach (HKSpriteL curSpirte in mTargetSpriteLs)
                {
                    if (null == curSpirte)
                        continue;
                    HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                    CallInjuredFunction(tmpAttackParams);
                }
            }
        }), null, 10, 0.2f);
        vp_Timer.In(2f, () =>
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(weaponEffect);
        });
    }

}
