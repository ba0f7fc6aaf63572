/*
 * Handles this boss's damage without calling the base: it ignores hits while blood cutting is
 * disabled. Otherwise it broadcasts a blood-change event, lowers hp, shows the damage, and dies
 * once hp reaches zero.
 */
using UnityEngine;

public class HKMonster_ShilianBoss : HKSpriteMonsterL
{
    public HKMonster_ShilianBoss()
	{

    }

    public override bool InjuredDam(HKDamage.DamHandle _dam)
    {
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD))
            return true;
        // Damage is only applied while hp, truncated to int, is positive.
        if (data != null && (int)data.hp > 0)
        {
            HKEventSystem.getInstance().broadcastEvent(HKGlobleEventDefine.sprite_bloodchange, new object[] { data, _dam.damNum });
            data.HarmHP(_dam.damNum);
            ShowDamInfo(_dam);
            if ((int)data.hp <= 0)
            {
                Dead();
                // Returns false only on the hit that kills.
                return false;
            }
        }
        return true;
    }
}
