/*
 * Reads the id of a removed guild member: when it is this player the whole guild is dropped,
 * otherwise the open member list in the manage window is told to drop that member.
 */
using UnityEngine;

public class C_102204_GuildRemoveMember
{
    /** 接收 请离成员: 被请离的成员id */
    public static void parseData()
    {
        int heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();

        // The removed member is this player: the guild is gone as on dissolution.
        if (heroId == HKSpriteManager.heroId)
        {
            C_102208_GuildDissolution.LeaveGuild();
            return;
        }

        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        // Both the window and its details panel must be active; when either is hidden, the removal
        // is not passed to the UI.
        if (guildManageWindow != null && guildManageWindow.activeInHierarchy)
        {
            HKGuildDetailsWindow guildDetailsUI = guildManageWindow.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
            if (guildDetailsUI.gameObject.activeInHierarchy)
            {
                guildDetailsUI.OnRemoveClickBack(heroId);
            }
        }
    }
}
