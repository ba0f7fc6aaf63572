/*
 * Declares a spell whose only override calls the base SpellStart, so its behavior comes from
 * HKSpellDataL.
 */
using UnityEngine;

/// <summary>
/// 不二法门 战士8技能1
/// </summary>
public class HKSpell_2018 : HKSpellDataL
{


    public HKSpell_2018(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2018(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

}
