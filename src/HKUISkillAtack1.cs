/*
 * Button for the Spell01 slot. On Start it hooks the shared press handler and subscribes to spell
 * stage changes so the icon can swap.
 */
using UnityEngine;

public class HKUISkillAtack1 : HKUISkillAttack {
    // Use this for initialization
    void Start()
    {
        HKSpellBaseDataL.StageChangeEvent += HKSpellDataL_StageChangeEvent;
        UIEventListener.Get(this.gameObject).onPress = press;
    }

	public override HKSpellDefine.SpellShortKey getSkillGroup() {
		return HKSpellDefine.SpellShortKey.Spell01;
	}
}
