/// <summary>
/// Defines the chat channel and chat content kinds, and turns a channel into its Chinese display
/// label through one switch.
/// </summary>
public class HKSocialDefine
{
    public HKSocialDefine()
    {
    }

    /// <summary>
    /// None is the implicit value 0 and so the default of the enum; GetChannelName gives it no
    /// label.
    /// </summary>
    public enum ChatChannel
    {
        None,
        SysNotice,
        SysEmail,
        WorldChat,
        GuildChat,
        Private,
        TeamChat,
        TeamInvite,
        GuildInvite
    }

    /// <summary>
    /// Every named channel except None has a case; None and any unnamed integer cast to the enum
    /// fall to default and return string.Empty rather than null. For example, WorldChat yields 世界
    /// and TeamInvite yields 组队邀请.
    /// </summary>
    public static string GetChannelName(ChatChannel channel)
    {
        string chatName = string.Empty;
        switch (channel)
        {
            case ChatChannel.SysNotice:
                chatName = "系统通知";
                break;
            case ChatChannel.SysEmail:
                chatName = "邮件";
                break;
            case ChatChannel.WorldChat:
                chatName = "世界";
                break;
            case ChatChannel.GuildChat:
                chatName = "公会";
                break;
            case ChatChannel.Private:
                chatName = "私聊";
                break;
            case ChatChannel.TeamChat:
                chatName = "组队";
                break;
            case ChatChannel.TeamInvite:
                chatName = "组队邀请";
                break;
            case ChatChannel.GuildInvite:
                chatName = "公会邀请";
                break;
            default:
                break;
        }
        return chatName;
    }

    //聊天类型
    public enum ChatType
    {
        /// <summary>
        /// Members take implicit values 0, 1 and 2; this TeamInvite is a separate enum member from
        /// ChatChannel.TeamInvite and the two are not interchangeable.
        /// </summary>
        NormalChat,
        ItemData,
        TeamInvite
    }
}
