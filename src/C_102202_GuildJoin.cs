using UnityEngine;

public class C_102202_GuildJoin
{
    /** 接收 申请加入: 申请的公会id */
    public static void parseData()
    {
        int guildId = HKNetCore.HKNetWorkMessageBack.ReadInt();

        // Marks the guild's row as applied while the join list is shown.
        GameObject guildGetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildGetWindow, false);
        if (guildGetWindow != null && guildGetWindow.activeInHierarchy)
        {
            HKGuildApplicationWindow applicationUI = guildGetWindow.GetComponent<HKGuildGetWindow>().m_GuildApplicationWin;
            if (applicationUI.gameObject.activeInHierarchy)
            {
                applicationUI.ChangeListByApplication(guildId);
            }
        }
    }
}
