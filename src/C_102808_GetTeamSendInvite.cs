/*
 * Handles an incoming team invitation. It stores and shows the invite through HKHeroListManager,
 * then builds a chat entry for the TeamInvite channel from the same data plus the sender's level
 * and power. The entry is offered to HKChatDataManager first. Only when AppendChat returns false
 * is it pushed directly into the chat window's contacts view and the main city tip area.
 */
using UnityEngine;

/// <summary>
/// 在线通知组队邀请
/// </summary>
public class C_102808_GetTeamSendInvite
{
	public C_102808_GetTeamSendInvite()
    {
    }

    public static void parseData()
    {
        HKTeamInviteModel teamInviteModel = new HKTeamInviteModel();
        teamInviteModel.sendInviteHeroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        teamInviteModel.sendInviteHeroName = HKNetCore.HKNetWorkMessageBack.ReadString();
        teamInviteModel.teamId = HKNetCore.HKNetWorkMessageBack.ReadString();
        teamInviteModel.teamType = HKNetCore.HKNetWorkMessageBack.ReadByte();

        // Level and power are read after the invite fields but are used only in the chat entry,
        // not in the invite model.
        int heroLv = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int heroFightingCapacity = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().AddTeamInviteModelMsg(teamInviteModel);
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().ShowTeamInviteModelMsg();

        string teamType = "[2fdcd6]" + HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamTypeName(teamInviteModel.teamType) + "[-]";

        HKTeamInviteVo vo = new HKTeamInviteVo();
        vo.channel = HKSocialDefine.ChatChannel.TeamInvite;
        vo.team_Id = teamInviteModel.teamId;
        vo.sender_id = teamInviteModel.sendInviteHeroId;
        vo.team_Type = teamInviteModel.teamType;
        vo.leader_name = teamInviteModel.sendInviteHeroName;
        vo.content = string.Format("[c7e8ef]{0}[-]向你发起了组队邀请", vo.leader_name);
        vo.leader_lv = heroLv;
        vo.subTitle = string.Format("{0},邀请你加入队伍", teamType);
        vo.leader_gs = heroFightingCapacity;
        // validity is the current Unity game time plus 15 seconds.
        vo.validity = (Time.time + 15);

        //消息添加进聊天数据
        bool isSave = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(vo);
        if (!isSave)
        {
            //把队伍邀请添加进聊天窗口
            HKChatWindow chatWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            // The chat area check uses Unity's object-to-bool conversion, so a missing or
            // destroyed chat area skips the append.
            if (chatWin != null && chatWin.contactsUI.chatAreaUI)
            {
                chatWin.contactsUI.AppendMsg(vo);
            }

            //把队伍邀请添加进主窗口的提示区
            HKCityMainWindowLayer cityWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (cityWin != null)
            {
                cityWin.tipManager.AppendMsg(vo);
            }
        }
    }
}
