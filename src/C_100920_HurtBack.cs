/*
 * Applies a batch of server HP updates to local sprites: each entry names a sprite by local id and
 * gives its new HP, which is clamped at zero and stored. In multi-player PVP, HP for sprites other
 * than the local hero is also pushed to the team list. Sprites that reach the death threshold are
 * killed, and in the guild boss scene a dead sprite is also handed to the guild boss manager for
 * its cube trigger and revive prompt.
 */
using UnityEngine;

public class C_100920_HurtBack : MonoBehaviour
{
    public static void parseData()
    {
        HKDebug.Log("==100920 Start ========================");
        int count = HKNetCore.HKNetWorkMessageBack.ReadByte();
		HKDebug.Log("==100920 count ========================" + count);
        for (int i = 0; i < count; ++i)
        {
            // All three fields are read before the lookup, so an unknown sprite still leaves the
            // stream in step for the next entry.
            int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            byte type = HKNetCore.HKNetWorkMessageBack.ReadByte();
            int hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKSpriteL hurtSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id.ToString());
            if (null == hurtSprite)
            {
                HKDebug.Log("找不到精灵 = " + id);
                // Continues to the next entry, so entries after an unknown sprite are still
                // applied in this message.
                continue;
            }
            
            // Negative HP is stored as 0, e.g. -30 becomes 0, so the death checks below see 0.
            if (hp < 0)
                hp = 0;

			hurtSprite.Data.ModifyHP(hp);

            if (CommonTools.IsInMorePVP() && hurtSprite != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeHeroHP(hurtSprite);
            }
			if (hurtSprite.Data.hp <= 1)
			{
				// A transformed hero dies at HP 1 or less, but only in its Lv1 state; in other
				// states it stays alive here. Other sprites need HP 0 or less.
				if (hurtSprite is HKHeroTurnedL)
				{
					HKHeroTurnedL heroTurn = hurtSprite as HKHeroTurnedL;
					if (hurtSprite.Data.hp <= 1
						&& heroTurn.currentState == HKHeroTurnedL.MyState.Lv1)
					{
						heroTurn.Dead();
					}
				}
				else if (hurtSprite.Data.hp <= 0)
				{
					hurtSprite.Dead();
					if (HKApplicationEvent.IsInGuildBossScene())
					{
						if(hurtSprite is HKSpriteL)
						{
							HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().AddHeroCube_Trigger(hurtSprite);
						}
						HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().OpenReviveMyLife(hurtSprite.Data.id);
					}
				}
			}
            HKDebug.Log("==100920 sprite id  = " + id + " current hp = " + hp);
        }
		HKDebug.Log("==100920 End ========================");
    }
}
