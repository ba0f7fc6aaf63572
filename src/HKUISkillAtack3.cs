/*
 * Button for the Spell03 slot. On Start it hooks the shared press handler and subscribes to spell
 * stage changes.
 */
using UnityEngine;

public class HKUISkillAtack3 : HKUISkillAttack {

    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = press;
        HKSpellBaseDataL.StageChangeEvent += HKSpellDataL_StageChangeEvent;
    }


	
	public override HKSpellDefine.SpellShortKey getSkillGroup()
	{
		return HKSpellDefine.SpellShortKey.Spell03;
	}
}
