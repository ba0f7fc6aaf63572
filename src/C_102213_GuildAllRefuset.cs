/*
 * Handles the reject-all reply by calling ShowState(false) on the check sub-window. This happens
 * only when the guild manage window and that sub-window are both active; otherwise nothing
 * happens.
 */
using UnityEngine;

public class C_102213_GuildAllRefuset
{
    /** 接收13075 拒绝一键处理() */
    public static void parseData()
    {
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if(guildManageWindow != null && guildManageWindow.activeInHierarchy){
            HKGuildManageWindow guildFlyHorseWindowUI = guildManageWindow.GetComponent<HKGuildManageWindow>();
            if (guildFlyHorseWindowUI.m_GuildCheckWin.gameObject.activeInHierarchy){
                guildFlyHorseWindowUI.m_GuildCheckWin.ShowState(false);
            }
        }

    }
}
