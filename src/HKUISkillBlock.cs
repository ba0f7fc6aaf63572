/*
 * Button for the Roll slot. It hooks the shared press handler on Start but does not subscribe to
 * stage changes.
 */
using UnityEngine;

public class HKUISkillBlock : HKUISkillAttack {
	    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = press;
    }
	
	public override HKSpellDefine.SpellShortKey getSkillGroup()
	{
		return HKSpellDefine.SpellShortKey.Roll;
	}
}
