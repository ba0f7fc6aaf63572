/*
 * Stores the guild join limit type and grade indexes. It then calls SetGuildLimit(false) on the
 * check sub-window whenever the guild manage window is active, without checking whether that
 * sub-window is active as well.
 */
using UnityEngine;

public class C_102220_GuildSetLimit
{

    /** 接收13088公会设置 */
    public static void parseData()
    {
        int guildLimitTypeIndex = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int guildLimitGradeIndex = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitTypeIndex = guildLimitTypeIndex;
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitGradeIndex = guildLimitGradeIndex;  

        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if(guildManageWindow != null && guildManageWindow.activeInHierarchy){
            HKGuildManageWindow guildFlyHorseWindowUI = guildManageWindow.GetComponent<HKGuildManageWindow>();
            HKGuildCheckWindow guildCheckUI = guildFlyHorseWindowUI.m_GuildCheckWin;
            guildCheckUI.SetGuildLimit (false);

        }

    }
}
