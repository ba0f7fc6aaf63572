/*
 * A warrior normal attack that keeps the base start, end and key frame handling, and adds a light
 * camera shake after each key frame.
 */
using UnityEngine;

/// <summary>
/// 战士普通攻击3
/// </summary>
public class HKSpell_3003 : HKSpellDataL
{
    /// <summary>
    /// 英雄层级
    /// </summary>
    private const string heroLayer = "HKHeroLayer";

    /// <summary>
    /// 怪物层级
    /// </summary>
    private const string spriteLayer = "HKSpriteLayer";

    public HKSpell_3003(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3003(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        // Same 0.08 shake as the first two normal attacks, applied once per key frame after the
        // base handling.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.08f, 0.08f, 0.08f, 0.08f);

    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
