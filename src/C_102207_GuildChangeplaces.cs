/*
 * Reads a member id and that member's new place. If the member is this player, the stored guild
 * data takes the new place. The details panel of the open manage window then hides its change tips
 * and updates the rows.
 */
using UnityEngine;

public class C_102207_GuildChangeplaces
{
    /** 接收 职位发生变更: 成员id, 新职位 */
    public static void parseData()
    {
        int heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int place = HKNetCore.HKNetWorkMessageBack.ReadByte();

        // Guild data changes only for this player's own id, but the list below is refreshed for
        // any member.
        if (heroId == HKSpriteManager.heroId)
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().ChangePlace(place);
        }

        // Every row's buttons follow the places, so all active rows are refreshed.
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (guildManageWindow != null && guildManageWindow.activeInHierarchy)
        {
            HKGuildDetailsWindow guildDetailsUI = guildManageWindow.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
            if (guildDetailsUI.gameObject.activeInHierarchy)
            {
                // The tips object is hidden on every place change, whichever member it concerns.
                guildDetailsUI.guildChangeTipsObj.gameObject.SetActive(false);
                guildDetailsUI.OnChangeListPlaceBack(heroId, place);
            }
        }
    }
}
