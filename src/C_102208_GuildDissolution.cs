public class C_102208_GuildDissolution
{
    /** 接收 公会解散 */
    public static void parseData()
    {
        LeaveGuild();
    }

    /// <summary>
    /// The player has no guild any more: the guild data is reset and the open guild windows are
    /// closed, unless the altar window is open (HKGuildManage.IsGuildAltarWindow).
    /// </summary>
    public static void LeaveGuild()
    {
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().ResetGuildInfo();
        if (HKGuildManage.IsGuildWindow() && !HKGuildManage.IsGuildAltarWindow())
        {
            HKGuildManage.CloseGuildAllWinForRemove();
        }
    }
}
