using UnityEngine;

public class C_100920_HurtBack : MonoBehaviour
{
    /// <summary>
    /// Reads count entries of id, type and hp in that order; every field is consumed even when
    /// unused, so the stream stays aligned with the next entry.
    /// </summary>
    public static void parseData()
    {
        HKDebug.Log("==100920 Start ========================");
        int count = HKNetCore.HKNetWorkMessageBack.ReadByte();
		HKDebug.Log("==100920 count ========================" + count);
        for (int i = 0; i < count; ++i)
        {
            int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            byte type = HKNetCore.HKNetWorkMessageBack.ReadByte();
            int hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKSpriteL sprite_person_1 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id.ToString());
            if (null == sprite_person_1)
            {
                HKDebug.Log("找不到精灵 = " + id);
                // Continues to the next entry, so entries after an unknown sprite are still
                // applied in this message.
                continue;
            }
            
            // Negative hp is clamped to 0 before it is stored, so the death checks below see 0.
            if (hp < 0)
                hp = 0;

			sprite_person_1.Data.ModifyHP(hp);

            if (CommonTools.IsInMorePVP() && sprite_person_1 != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeHeroHP(sprite_person_1);
            }
			// A turned hero counts as dead at hp 1 as well as 0, and only when in its normal
			// state; other sprites die only at 0 or below.
			if (sprite_person_1.Data.hp <= 1)
			{
				if (sprite_person_1 is HKHeroTurnedL)
				{
					HKHeroTurnedL heroTurn = sprite_person_1 as HKHeroTurnedL;
					if (sprite_person_1.Data.hp <= 1
						&& heroTurn.currentState == HKHeroTurnedL.MyState.Lv1)
					{
						heroTurn.Dead();
					}
				}
				else if (sprite_person_1.Data.hp <= 0)
				{
					sprite_person_1.Dead();
					if (HKApplicationEvent.IsInGuildBossScene())
					{
						if(sprite_person_1 is HKSpriteL)
						{
							HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().AddHeroCube_Trigger(sprite_person_1);
						}
						// In the guild boss scene a dead sprite also gets a trigger cube and the
						// revive prompt keyed by its data id.
						HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().OpenReviveMyLife(sprite_person_1.Data.id);
					}
				}
			}
            HKDebug.Log("==100920 sprite id  = " + id + " current hp = " + hp);
        }
		HKDebug.Log("==100920 End ========================");
    }
}
