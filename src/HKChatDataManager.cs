/*
 * Holds the social message store for the current character. Private chats are kept by the other
 * player's id, and each shared channel, the mail and the invites have one HKContactsData.
 * AppendChat files each incoming message by channel and reports duplicates, InsertContact merges
 * contact info with existing history, HasUnRead scans for red-dot state, and ClearData empties
 * everything. The contacts UI reads these same objects directly.
 */
using System.Collections.Generic;

/// <summary>
/// 聊天数据: 私聊联系人(按玩家ID), 世界聊天, 公会聊天, 队伍聊天, 邮件, 组队与公会邀请, 最近发言
/// </summary>
public class HKChatDataManager : HKSingletonMonoBehaviour<HKChatDataManager>
{
    public Dictionary<int, HKContactsData> privateChatData = new Dictionary<int, HKContactsData>();
    public HKContactsData worldChatData = new HKContactsData(HKSocialDefine.ChatChannel.WorldChat);
    public HKContactsData guildChatData = new HKContactsData(HKSocialDefine.ChatChannel.GuildChat);
    public HKContactsData teamChatData = new HKContactsData(HKSocialDefine.ChatChannel.TeamChat);
    public HKContactsData mailData = new HKContactsData(HKSocialDefine.ChatChannel.SysEmail);
    public HKContactsData teamInviteData = new HKContactsData(HKSocialDefine.ChatChannel.TeamInvite);
    public HKContactsData guildInviteData = new HKContactsData(HKSocialDefine.ChatChannel.GuildInvite);

    //最近发言, 新的在前
    public List<string> lastTalkList = new List<string>();

    /// <summary>
    /// 加入联系人; 已有的联系人更新资料, 保留消息记录
    /// </summary>
    public void InsertContact(HKContactsData _data)
    {
        HKContactsData old;
        // When a different object replaces a contact, the old messages are appended after any
        // already in the new object; passing the same object again is left alone so its list is
        // not doubled.
        if (privateChatData.TryGetValue(_data.player_id, out old) && old != _data)
        {
            _data.ChatList.AddRange(old.ChatList);
        }
        // The channel is forced to Private whatever the caller set, so every entry in
        // privateChatData is a private contact.
        _data.channel = HKSocialDefine.ChatChannel.Private;
        privateChatData[_data.player_id] = _data;
    }

    /// <summary>
    /// 消息放进所属频道的记录; 已记录过(重复)的返回 true
    /// </summary>
    public bool AppendChat(HKContactVo _vo)
    {
        switch (_vo.channel)
        {
            case HKSocialDefine.ChatChannel.SysEmail:
                HKMailVo mail = _vo as HKMailVo;
                //C100701 先把ID加入了 mailIdList, 重复按邮件列表判断
                if (mail == null || mailData.GetMailVoById(mail.mail_id) != null)
                {
                    return true;
                }
                // Guards against adding an id twice when it was registered before its mail
                // arrived.
                if (!mailData.mailIdList.Contains(mail.mail_id))
                {
                    mailData.mailIdList.Add(mail.mail_id);
                }
                mailData.MailList.Add(mail);
                return false;
            case HKSocialDefine.ChatChannel.TeamInvite:
                HKTeamInviteVo team = _vo as HKTeamInviteVo;
                // An invite repeats only if a still-valid, not failed invite for the same team or
                // guild exists, so after a failed one the same team or guild can invite again.
                if (team == null || teamInviteData.TeamIntaiveList.Exists(l => l.team_Id == team.team_Id && !l.isFail))
                {
                    return true;
                }
                teamInviteData.TeamIntaiveList.Add(team);
                return false;
            case HKSocialDefine.ChatChannel.GuildInvite:
                HKGuildInviteVo guild = _vo as HKGuildInviteVo;
                if (guild == null || guildInviteData.GuildIntaiveList.Exists(l => l.guildId == guild.guildId && !l.isFail))
                {
                    return true;
                }
                guildInviteData.GuildIntaiveList.Add(guild);
                return false;
        }
        // Any remaining channel must carry an HKChatVo; anything else returns true, the same as a
        // duplicate.
        HKChatVo chat = _vo as HKChatVo;
        if (chat == null)
        {
            return true;
        }
        // World, guild, team and private chats are not checked for duplicates and return false; a
        // chat on any other channel is not stored but still returns false.
        if (chat.channel == HKSocialDefine.ChatChannel.WorldChat)
        {
            worldChatData.ChatList.Add(chat);
        }
        else if (chat.channel == HKSocialDefine.ChatChannel.GuildChat)
        {
            guildChatData.ChatList.Add(chat);
        }
        else if (chat.channel == HKSocialDefine.ChatChannel.TeamChat)
        {
            teamChatData.ChatList.Add(chat);
        }
        else if (chat.channel == HKSocialDefine.ChatChannel.Private)
        {
            //自己发出的消息记在接收者名下
            bool isSelf = chat.sender_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;
            // Example: if hero id 10 sends to player 20, the message is filed under 20, and a
            // reply from 20 is also filed under 20.
            int playerId = isSelf ? chat.receive_id : chat.sender_id;
            HKContactsData data;
            if (!privateChatData.TryGetValue(playerId, out data))
            {
                // A new contact takes its name, job, level and vip level from the message's sender
                // fields and is marked online.
                data = new HKContactsData(HKSocialDefine.ChatChannel.Private);
                data.player_id = playerId;
                data.player_name = chat.sender_name;
                data.player_job = chat.sender_job;
                data.player_level = chat.sender_level;
                data.vipLevel = chat.vipLevel;
                data.onLine = true;
                privateChatData.Add(playerId, data);
            }
            // The hero's own messages count as read, so they never raise the unread flag.
            chat.isRead = isSelf;
            data.ChatList.Add(chat);
        }
        return false;
    }

    public void RemoveMailByIds(List<int> _mailIds)
    {
        // Each id is removed from both mailIdList and MailList; ids that are not present are
        // ignored.
        for (int i = 0; i < _mailIds.Count; i++)
        {
            mailData.mailIdList.Remove(_mailIds[i]);
            mailData.MailList.RemoveAll(l => l.mail_id == _mailIds[i]);
        }
    }

    /// <summary>
    /// 是否有未读: 未读或未领取的邮件, 有效的邀请, 未读的私聊
    /// </summary>
    public bool HasUnRead()
    {
        // A mail keeps the dot until it is both read and its reward has been taken.
        if (mailData.MailList.Exists(l => !l.isRead || !l.isGetReward))
        {
            return true;
        }
        // Failed invites never count, whether read or not.
        if (teamInviteData.TeamIntaiveList.Exists(l => !l.isRead && !l.isFail) || guildInviteData.GuildIntaiveList.Exists(l => !l.isRead && !l.isFail))
        {
            return true;
        }
        // Only private chats are scanned; world, guild and team messages never count as unread
        // here.
        foreach (HKContactsData data in privateChatData.Values)
        {
            if (data.ChatList.Exists(l => !l.isRead))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 切换角色时清空
    /// </summary>
    public void ClearData()
    {
        // The shared channel objects are emptied in place rather than replaced, so contact items
        // holding them keep pointing at the live objects.
        privateChatData.Clear();
        worldChatData.ChatList.Clear();
        guildChatData.ChatList.Clear();
        teamChatData.ChatList.Clear();
        mailData.MailList.Clear();
        mailData.mailIdList.Clear();
        teamInviteData.TeamIntaiveList.Clear();
        guildInviteData.GuildIntaiveList.Clear();
        lastTalkList.Clear();
    }
}
