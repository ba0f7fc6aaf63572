/*
 * Turns off target search for this spell: its AutoFindTarget override returns null instead of
 * choosing a target.
 */
using UnityEngine;

public class HKSpell_5044 : HKSpellDataL 
{

    public HKSpell_5044(HKSpellDataBase _data, HKSpriteL _owner):base(_data,_owner)
    {

    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
}
