/*
 * Shows the newest social messages, one per label in msgLabelList, plus a dot sprite for unread
 * chat. AppendMsg adds a message and keeps only as many as there are labels. CheckMsgTipData drops
 * mail and invite entries whose data is gone. Both end by calling ShowTipMsg to rebuild the label
 * texts and the dot. Clicking the background opens the chat window and hands it to
 * openChatWinCallBacll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSocialTipManager :MonoBehaviour
{
    public UIButton mainBtn;
    public List<UILabel> msgLabelList;
    public UISprite tipSp;
    public UISprite backgroundSp;


    public delegate void OpenChatWinCallBackDelegate(HKChatWindow _chatWin);
    public OpenChatWinCallBackDelegate openChatWinCallBacll;

    private HKContactVo dataVo;
    /// <summary>
    /// Messages shown in the labels, oldest first. Its length never exceeds the label count after
    /// AppendMsg.
    /// </summary>
    private List<HKContactVo> tipDataList = new List<HKContactVo>();

    void Awake()
    {
        UIEventListener.Get(backgroundSp.gameObject).onClick += OnBgClick;
        // Sets the dot state once at creation, before any message arrives.
        ShowDotTip();
    }
    private void OnBgClick(GameObject go)
    {
        HKChatWindow _chatWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);

        // The callback runs only when the chat window was actually returned and a callback is set.
        if (_chatWin != null && openChatWinCallBacll != null)
            openChatWinCallBacll(_chatWin);
    }

    public void AppendMsg(HKContactVo _data)
    {
        this.dataVo = _data;
        tipDataList.Add(dataVo);
        // Drops the oldest entries until one remains per label. With 3 labels holding 3 messages,
        // a fourth removes index 0 and the newest 3 stay.
        while (tipDataList.Count > msgLabelList.Count)
        {
            tipDataList.RemoveAt(0);
        }
        ShowTipMsg();
    }
    //检测消息提示队列
    public void CheckMsgTipData()
    {
        for (int i = 0; i < tipDataList.Count; i++)
        {
            HKContactVo vo = tipDataList[i];
            // Chat channels are kept as they are. Only mail and invite entries are checked against
            // the current data.
            switch (vo.channel)
            {
                case HKSocialDefine.ChatChannel.None:
                    break;
                case HKSocialDefine.ChatChannel.SysNotice:
                    break;
                case HKSocialDefine.ChatChannel.SysEmail:
                    List<HKMailVo> tempMailList = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData.MailList;
                    bool _isHasMail = false;
                    for (int j = 0; j < tempMailList.Count; j++)
                    {
                        // A mail entry stays only while a mail with the same mail_id is still in
                        // the mail list.
                        if (tempMailList[j].mail_id == vo.mail_id)
                        {
                            _isHasMail = true;
                            break;
                        }
                    }
                    if (!_isHasMail)
                    {
                        tipDataList.RemoveAt(i);
                        // Stepping i back after RemoveAt makes the next entry, which has shifted
                        // into index i, be checked too.
                        i--;
                    }
                    break;
                case HKSocialDefine.ChatChannel.TeamInvite:
                    List<HKTeamInviteVo> tempTeamList = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().teamInviteData.TeamIntaiveList;
                    // Invite entries are removed only when the whole invite list is empty, not per
                    // invite.
                    if (tempTeamList.Count <= 0)
                    {
                        tipDataList.RemoveAt(i);
                        i--;
                    }
                    break;
                case HKSocialDefine.ChatChannel.GuildInvite:
                    List<HKGuildInviteVo> tempGuildList = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().guildInviteData.GuildIntaiveList;
                    if (tempGuildList.Count <= 0)
                    {
                        tipDataList.RemoveAt(i);
                        i--;
                    }
                    break;
            }
        }
        ShowTipMsg();
    }
    public void ShowTipMsg()
    {
        // These strings are declared outside the loop and overwritten per label.
        string colorStr = string.Empty;
        string vipStr = string.Empty;
        for (int i = 0; i < msgLabelList.Count; i++)
        {
            if (i < tipDataList.Count)
            {
                dataVo = tipDataList[i];
                if (dataVo != null)
                {
                    switch (dataVo.channel)
                    {
                        case HKSocialDefine.ChatChannel.WorldChat:
                            HKChatVo worldChatVo = dataVo as HKChatVo;
                            // The VIP tag is added only when vipLevel is above zero, colored by
                            // HKUIFontColor.GetVipColor.
                            vipStr = (worldChatVo.vipLevel > 0 ? HKUIFontColor.GetVipColor(worldChatVo.vipLevel)+"[VIP"+worldChatVo.vipLevel+"][-]" : string.Empty);
                            colorStr = "[2fdcd6]【世界】[-]" + vipStr+ "[c7e8ef]" + worldChatVo.sender_name + ":[-]" + "[7eadb8]" + worldChatVo.content + "[-]";
                            break;
                        case HKSocialDefine.ChatChannel.GuildChat:
                            HKChatVo guildChatVo = dataVo as HKChatVo;
                            vipStr = (guildChatVo.vipLevel > 0 ? HKUIFontColor.GetVipColor(guildChatVo.vipLevel) + "[VIP" + guildChatVo.vipLevel + "][-]" : string.Empty);
                            colorStr = "[2fdcd6]【公会】[-]" + vipStr+ "[c7e8ef]" + guildChatVo.sender_name + ":[-]" + "[7eadb8]" + guildChatVo.content + "[-]";
                            break;
                        case HKSocialDefine.ChatChannel.TeamChat:
                            HKChatVo teamChatVo = dataVo as HKChatVo;
                            vipStr = (teamChatVo.vipLevel > 0 ? HKUIFontColor.GetVipColor(teamChatVo.vipLevel) + "[VIP" + teamChatVo.vipLevel + "][-]" : string.Empty);
                            colorStr = "[2fdcd6]【组队】[-]" + vipStr + "[c7e8ef]" + teamChatVo.sender_name + ":[-]" + "[7eadb8]" + teamChatVo.content + "[-]";
                            break;
                        case HKSocialDefine.ChatChannel.SysEmail:
                            HKMailVo mailVo = dataVo as HKMailVo;
                            colorStr = "[2fdcd6]【邮件】[-]" + mailVo.title + ":[-]";
                            break;
                        case HKSocialDefine.ChatChannel.Private:
                            HKChatVo privateChat = dataVo as HKChatVo;
                            vipStr = (privateChat.vipLevel > 0 ? HKUIFontColor.GetVipColor(privateChat.vipLevel) + "[VIP" + privateChat.vipLevel + "][-]" : string.Empty);
                            colorStr = "[2fdcd6]【私聊】[-]" + vipStr + "[c7e8ef]" + privateChat.sender_name + ":[-]" + "[7eadb8]" + privateChat.content + "[-]";
                            break;
                        case HKSocialDefine.ChatChannel.TeamInvite:
                            // Invite lines show the current count from HKChatDataManager, not data
                            // taken from the entry.
                            string teamInviteMsg = string.Format("你收到了{0}条组队消息", HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().teamInviteData.TeamIntaiveList.Count);
                            colorStr = "[2fdcd6]【组队】[-]" + "[7eadb8]" + teamInviteMsg + "[-]";
                            break;
                        case HKSocialDefine.ChatChannel.GuildInvite:
                            string guildInviteMsg = string.Format("你收到了{0}条公会邀请", HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().guildInviteData.GuildIntaiveList.Count);
                            colorStr = "[2fdcd6]【公会】[-]" + "[7eadb8]" + guildInviteMsg + "[-]";
                            break;
                    }
                }
                msgLabelList[i].text = colorStr;
            }
            else
            {
                // Labels beyond the stored messages are cleared.
                msgLabelList[i].text = string.Empty;
            }
        }
        ShowDotTip();
    }


    public void ShowDotTip()
    {
        // The dot stays hidden while the Chat module is not open, whatever the unread state.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Chat))
        {
            tipSp.enabled = false;
        }
        else
        {
            tipSp.enabled = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().HasUnRead();
        }
    }
}
