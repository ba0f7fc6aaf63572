/*
 * Container for the messages of one contact or channel, shared by reference between the chat data
 * manager and the contacts UI. GetMailVoById and OrderList work only on MailList.
 */
using System.Collections.Generic;

/// <summary>
/// 一个联系人或频道的消息记录：频道消息(ChatList)、邮件(MailList)、组队与公会邀请；
/// 私聊频道同时记录对方玩家的信息
/// </summary>
public class HKContactsData
{
    public HKSocialDefine.ChatChannel channel;

    public int player_id;
    public string player_name;
    public HKSpriteDefine.HKPlayerState player_job;
    public int player_level;
    public int vipLevel;
    public bool onLine;

    public List<HKChatVo> ChatList = new List<HKChatVo>();
    public List<HKMailVo> MailList = new List<HKMailVo>();
    /// <summary>
    /// Mail ids the manager knows of, kept alongside MailList; an id may be registered here before
    /// its mail is added.
    /// </summary>
    public List<int> mailIdList = new List<int>();
    public List<HKTeamInviteVo> TeamIntaiveList = new List<HKTeamInviteVo>();
    public List<HKGuildInviteVo> GuildIntaiveList = new List<HKGuildInviteVo>();

    public HKContactsData(HKSocialDefine.ChatChannel _channel)
    {
        channel = _channel;
    }

    public HKMailVo GetMailVoById(int _mailId)
    {
        return MailList.Find(l => l.mail_id == _mailId);
    }

    /// <summary>
    /// 邮件排序：未领取(未读)的在前，同一状态新的在前
    /// </summary>
    public void OrderList()
    {
        MailList.Sort(delegate (HKMailVo _one, HKMailVo _other)
        {
            bool oneDone = _one.isRead && _one.isGetReward;
            bool otherDone = _other.isRead && _other.isGetReward;
            if (oneDone != otherDone)
            {
                // Example: an unread mail sorts before a read and claimed one, and two unread
                // mails sort by Date, newest first.
                return oneDone ? 1 : -1;
            }
            return _other.Date.CompareTo(_one.Date);
        });
    }
}
