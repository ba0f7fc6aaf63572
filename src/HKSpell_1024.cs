/*
 * Pursuit spell: it turns off physics collisions between the HKHeroLayer and HKSpriteLayer layers
 * for its duration and turns them back on in SpellEnd. AutoFindTarget returns null instead of a
 * target.
 */
using UnityEngine;

/// <summary>
/// 毕卡索 追击
/// </summary>
public class HKSpell_1024 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";
    private const string spriteLayer = "HKSpriteLayer";
    public HKSpell_1024(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1024(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }
    public override void SpellStart()
    {
        base.SpellStart();

        // This is a global physics setting for every object on both layers, not only the owner,
        // and it stays until SpellEnd restores it.
        UnityEngine.Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer));

    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
    }
    public override void SpellUpdate()
    {
        base.SpellUpdate();
        
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        UnityEngine.Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), false);
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }

}
