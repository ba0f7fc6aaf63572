/*
 * Fills the fixed itemList slots in order from the HKTeamListNetData team list, skipping the local
 * hero, and hides unused slots. HP and buff updates are routed to slots by matching heroId.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKTeamHeroInfoWindow : HKUIWindowBase
{

    public HKTeamHeroInfoItem[] itemList;

    public void SetData()
    {
        List<TeamHeroItem> list = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList;

        int showItemNum = 0;

        // showItemNum counts filled slots separately from i, so itemList needs a slot for every
        // member except the local hero. E.g. members A, self, B fill slots 0 and 1 and hide the
        // rest.
        for (int i = 0; i < list.Count; i++ )
        {
            TeamHeroItem item = list[i];
            if (HKSpriteManager.heroId == item.heroId)
            {
                continue;
            }
            itemList[showItemNum].SetData(item);

            itemList[showItemNum].gameObject.SetActive(true);
            showItemNum++;
        }

        if (showItemNum < itemList.Length)
        {
            for (int i = showItemNum; i < itemList.Length;i++ )
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    public void ChangeHeroHP(HKSpriteL spritel)
    {
        foreach (var item in itemList)
        {
            if (!item.gameObject.activeInHierarchy)
            {
                continue;
            }    
            if (item.currTeamHeroItem == null)
            {
                continue;
            }

            if (item.currTeamHeroItem.heroId == spritel.Data.id)
            {
                item.ChangeHP((int)spritel.Data.hp, (int)spritel.Data.hp_max);
            }
        }
    }

    public void HeroBuffUpDate(int spriteId, List<ServerBackBaseBuff> _buffls)
    {
        // Unlike ChangeHeroHP, hidden slots that still hold a member also receive buffs.
        foreach (var item in itemList)
        {
            if (item.currTeamHeroItem == null)
            {
                continue;
            }
            if (item.currTeamHeroItem.heroId == spriteId)
            {
                item.HeroBuffUpDate(_buffls);
            }
        }
    }

}
