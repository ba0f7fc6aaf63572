/*
 * Turns a pushed guild invitation into a chat entry. It reads the inviter and guild fields into an
 * invite vo, formats the content and subtitle, and appends the vo to the chat data. When
 * AppendChat returns false, the vo is also pushed to the chat window and the main city tip manager
 * if they exist.
 */
using UnityEngine;

public class C_102226_GuildInviteBack
{


    /** 接收13094推送的公会邀请信息 */
    public static void parseData()
    {
        // 得到发起公会邀请的玩家的ID
        HKGuildInviteVo vo = new HKGuildInviteVo();
        vo.channel = HKSocialDefine.ChatChannel.GuildInvite;
        vo.sender_id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.sendInviteHeroName = HKNetCore.HKNetWorkMessageBack.ReadString();
        vo.sendInviteHeroLv = HKNetCore.HKNetWorkMessageBack.ReadShort();
        vo.sendInviteHeroGs = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.guildId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.guildName = HKNetCore.HKNetWorkMessageBack.ReadString();

        // The name is wrapped in a bracketed hex colour tag that is closed by [-].
        vo.content = string.Format("[c7e8ef]{0}[-]向你发起了公会邀请", vo.sendInviteHeroName);
        vo.subTitle = string.Format("邀请你加入[2fdcd6]<{0}>[-]公会", vo.guildName);

        bool playerShowOnline = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(vo);
        if (!playerShowOnline)
        {
            var chatWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (null != chatWindow)
            {
                // The chat window gets the message only when its chat area exists.
                if (null != chatWindow.contactsUI.chatAreaUI)
                    chatWindow.contactsUI.AppendMsg(vo);
            }

            var city = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (null != city)
            {
                city.tipManager.AppendMsg(vo);
            }
        }
    }

}
