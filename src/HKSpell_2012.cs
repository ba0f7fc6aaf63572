/*
 * Declares a spell with no overrides, so all of its behavior comes from HKSpellDataL.
 */
using UnityEngine;

/// <summary>
/// 无明 - 战士技能3
/// </summary>
public class HKSpell_2012 : HKSpellDataL
{
    public HKSpell_2012(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2012(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }
}
