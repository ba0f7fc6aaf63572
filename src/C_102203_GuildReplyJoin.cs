/*
 * Reads an applicant id and answer, and if the guild manage window and its check panel are both
 * showing, removes that applicant from the list.
 */
using UnityEngine;

public class C_102203_GuildReplyJoin
{
    /** 接收 回复申请: 申请者id, 1同意 0拒绝 */
    public static void parseData()
    {
        int heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int answer = HKNetCore.HKNetWorkMessageBack.ReadByte();

        // The answered applicant leaves the check panel's list either way.
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (guildManageWindow != null && guildManageWindow.activeInHierarchy)
        {
            HKGuildManageWindow guildManageUI = guildManageWindow.GetComponent<HKGuildManageWindow>();
            // The check panel can be hidden while the manage window is open, so both are tested.
            if (guildManageUI.m_GuildCheckWin.gameObject.activeInHierarchy)
            {
                guildManageUI.m_GuildCheckWin.SetListForManage(heroId);
            }
        }
    }
}
