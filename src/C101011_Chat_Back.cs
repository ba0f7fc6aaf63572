/*
 * Parses a chat message, builds its display text according to the chat type, and hands it to the
 * chat data manager. When AppendChat returns false, the message is also pushed to whichever of the
 * chat window, the main city tip box and the team list tip box currently exist. Item links and
 * team invites are written into the content as url markup that carries the chat type and ids.
 */
using UnityEngine;
using HKNetCore;

public class C101011_Chat_Back
{
    public static void parseData()
    {
        HKDebug.Log("聊天消息返回101011:");
        HKChatVo chat = new HKChatVo();
        chat.channel = (HKSocialDefine.ChatChannel)HKNetWorkMessageBack.ReadByte();
        chat.sender_id = HKNetWorkMessageBack.ReadInt();
        chat.sender_name = HKNetWorkMessageBack.ReadString();
        chat.sender_level = HKNetWorkMessageBack.ReadShort();
        chat.sender_job = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        chat.vipLevel = HKNetWorkMessageBack.ReadByte();
        chat.receive_id = HKNetWorkMessageBack.ReadInt();
        chat.chatType = (HKSocialDefine.ChatType)HKNetWorkMessageBack.ReadByte();
        // The body after the type byte differs per type; any other type reads nothing more and
        // leaves content unset.
        switch (chat.chatType)
        {
            case HKSocialDefine.ChatType.NormalChat:
                chat.content = HKNetWorkMessageBack.ReadString();
                break;
            case HKSocialDefine.ChatType.ItemData:
                chat.itemData = HKItemBaseCommand.parseOneItemData();
                string suitName = string.Empty;
                if (chat.itemData.SuitModel != null)
                {
                    suitName = chat.itemData.SuitModel.suit_name_i18n;
                }
                // The name is the suit name, if any, plus the item name, plus a strengthen suffix:
                // grade 3 adds " +3" and grade 0 adds nothing; the whole is then coloured by item
                // grade.
                suitName = HKItemDefine.ColoringWidthGradeFontColor_str(suitName +chat.itemData.itemModel.name_i18n + (chat.itemData.strengthenGrade>0? (" +" + chat.itemData.strengthenGrade) : string.Empty),chat.itemData.grade);
                // The url holds the chat type, item position and item model id separated by '|',
                // with the coloured name underlined as the link text.
                chat.content = string.Format("[url={0}|{1}|{2}][u]{3}[/u][/url]", (int)chat.chatType, chat.itemData.postion, chat.itemData.itemModelId, suitName);
                break;
            case HKSocialDefine.ChatType.TeamInvite:
                chat.teamId = HKNetWorkMessageBack.ReadString();              
                chat.teamType = HKNetWorkMessageBack.ReadByte();              
                string teamName = "[2fdcd6]" + HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamTypeName(chat.teamType)+"[-]";
                // The invite url carries the chat type, team type and team id in the same '|'
                // separated form.
                chat.content = string.Format("{0}邀请各位英雄加入 {1} 活动 [url={2}|{3}|{4}][u][2fdcd6]立即加入[-][/u][/url]。", chat.sender_name, teamName, (int)chat.chatType, chat.teamType,chat.teamId);
                break;
            default:
                break;
        }
        // Time.time is seconds since the game started, not the server send time.
        chat.last_time = Time.time;
        bool isPlus = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(chat);

        if (!isPlus)
        {
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (window != null)
            {
                window.contactsUI.AppendMsg(chat);
            }

            HKCityMainWindowLayer cityMainWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (cityMainWindow != null)//主界面消息框
            {
                cityMainWindow.tipManager.AppendMsg(chat);
            }

            HKTeamListWindow teamListWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow, false);
            if (teamListWindow != null)//小队消息框
            {
                teamListWindow.chatTipManager.AppendMsg(chat);
            }
        }
    }
}
