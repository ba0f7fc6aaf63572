/*
 * Spell that, at start, adds a radial blur to the main camera, turns off collisions between the
 * hero and sprite layers, and spawns an effect bound to the owner. 0.4 s later it hits enemies
 * within 3.6 of that effect and adds buff 1012 for 25. SpellEnd turns the layer collision back on,
 * so each start must be paired with an end or the two layers stay non-colliding. AutoFindTarget
 * returns null instead of a target.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_1039 : HKSpellDataL
{
    /// <summary>
    /// These names must match the project's layer settings, since NameToLayer returns -1 for a name
    /// it does not know.
    /// </summary>
    private const string heroLayer = "HKHeroLayer";
    private const string spriteLayer = "HKSpriteLayer";

    public HKSpell_1039(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1039(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(),
            HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 0.5f);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), true);
        HKEffectDataBase factDataBase = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Skill_Mizong",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };

        GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
            .HKExecuteEffect(factDataBase, Owner.gameObject);
        // One-shot delay. The callback reads effectGo's transform when it fires, so the area is
        // wherever the effect is at 0.4 s.
        vp_Timer.In(0.4f, delegate
        {
            if (null == owner || null == owner.HKTransform || owner.IsDead())
            {
                return;
            }

            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpritesByTransform(effectGo.transform, 3.6f, 180,
                    Owner,
                    HKSpriteDefine.HKSpritePower.Enemy);
            if (null != sprites && sprites.Count > 0)
            {
                foreach (HKSpriteL sprite in sprites)
                {
                    if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                    {
                        continue;
                    }

                    HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                    CallInjuredFunction(attackParams);
                    sprite.AddBuff(1012, 25);
                }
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
}
