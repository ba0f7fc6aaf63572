/*
 * The fourth warrior normal attack keeps the base start, end and key frame handling, but shakes
 * the camera harder after each key frame.
 */
using UnityEngine;

/// <summary>
/// 战士普通攻击4
/// </summary>
public class HKSpell_3004 : HKSpellDataL
{
    /// <summary>
    /// 英雄层级
    /// </summary>
    private const string heroLayer = "HKHeroLayer";

    /// <summary>
    /// 怪物层级
    /// </summary>
    private const string spriteLayer = "HKSpriteLayer";

    public HKSpell_3004(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3004(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        // Values of 0.12 make this shake stronger than the 0.08 used by the first three normal
        // attacks; the last value is 0.1.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.12f, 0.12f, 0.12f, 0.1f);

    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
