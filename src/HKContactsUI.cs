/*
 * Builds and keeps the chat window's left list, with one HKContactItem per channel or private
 * contact, and switches the right side between the chat, mail and invite panels for the selected
 * item. Shared and invite channels use the HKContactsData objects owned by HKChatDataManager,
 * private contacts come from its privateChatData, and other channels get local containers in
 * channelDatas. Realign reconciles items with the manager's data, and AppendMsg reacts to each new
 * message. Select and ShowArea display a contact and, while the window is visible, mark it read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天窗口的联系人列表：每个频道或私聊玩家一项，选中项(currItem)的消息显示在聊天区，组队与公会邀请显示在邀请列表(可同意或拒绝)；
/// 窗口打开时显示的消息与邀请记为已读
/// </summary>
public class HKContactsUI : MonoBehaviour
{
    public HKChatAreaUI chatAreaUI;
    public HKMailAreaUI mailAreaUI;
    //公会邀请列表(HKGuildNoticeItem)
    public AdvenceListContent guildInviteList;
    //组队邀请列表(HKTeamNoticeItem)
    public AdvenceListContent teamInviteList;
    //固定显示的频道(世界、公会、组队、邮件...)
    public List<HKSocialDefine.ChatChannel> channels = new List<HKSocialDefine.ChatChannel>();
    public UIGrid grid;
    public GameObject contactItemPrefab;
    public HKContactItem currItem;

    /// <summary>
    /// Items are matched to contacts by reference to their HKContactsData, so each data object gets
    /// at most one item.
    /// </summary>
    private readonly List<HKContactItem> items = new List<HKContactItem>();
    private readonly Dictionary<HKSocialDefine.ChatChannel, HKContactsData> channelDatas = new Dictionary<HKSocialDefine.ChatChannel, HKContactsData>();

    /// <summary>
    /// 选中频道
    /// </summary>
    public void AnchorChannel(HKSocialDefine.ChatChannel _channel)
    {
        // The channel's item is created on demand, so anchoring a channel that is not in channels
        // still shows it.
        Select(GetOrCreateItem(GetChannelData(_channel)));
    }

    /// <summary>
    /// 选中私聊玩家(必须已在联系人中)
    /// </summary>
    public void AnchorPlayer(int _playerId)
    {
        // An unknown player id does nothing, so the contact must already be in privateChatData.
        HKContactsData data;
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(_playerId, out data))
        {
            Select(GetOrCreateItem(data));
        }
    }

    /// <summary>
    /// 收到新消息：属于当前选中项则刷新聊天区，否则该项显示红点
    /// </summary>
    public void AppendMsg(HKContactVo _vo)
    {
        HKContactsData data;
        if (_vo.channel == HKSocialDefine.ChatChannel.Private)
        {
            HKChatVo chat = _vo as HKChatVo;
            // A private message the hero sent belongs to the receiver's contact, by the same rule
            // the data manager uses; a player not yet in privateChatData is ignored, so the
            // manager has to store the message first.
            int playerId = chat != null && chat.sender_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id ? chat.receive_id : _vo.sender_id;
            if (!HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(playerId, out data))
            {
                return;
            }
        }
        else
        {
            data = GetChannelData(_vo.channel);
            HKChatVo chat = _vo as HKChatVo;
            // The manager's channels already received the message through AppendChat, so only
            // local channels add it here, and only once.
            if (chat != null && !IsManagerData(_vo.channel) && !data.ChatList.Contains(chat))
            {
                data.ChatList.Add(chat);
            }
        }
        HKContactItem item = GetOrCreateItem(data);
        // The open item redraws and marks its messages read; any other item gets a red dot until
        // it is selected.
        if (item == currItem)
        {
            ShowArea(data);
        }
        else
        {
            item.ShowTip(true);
        }
    }

    public void DeleteContact(int _playerId)
    {
        // Only private items are matched, so channel items are never deleted here.
        HKContactItem item = items.Find(l => l.data.channel == HKSocialDefine.ChatChannel.Private && l.data.player_id == _playerId);
        if (item == null)
        {
            return;
        }
        items.Remove(item);
        Destroy(item.gameObject);
        // If the shown contact was removed, the first remaining item is selected; Realign then
        // rebuilds from the manager, so a contact still in privateChatData gets a new item.
        if (currItem == item)
        {
            currItem = null;
            if (items.Count > 0)
            {
                Select(items[0]);
            }
        }
        Realign();
    }

    /// <summary>
    /// 私聊玩家的等级、在线状态变化
    /// </summary>
    public void RefreshPrivateContactData(HKContactsData _data)
    {
        HKContactItem item = items.Find(l => l.data == _data);
        if (item != null)
        {
            item.SetData(_data);
        }
    }

    /// <summary>
    /// 按私聊联系人重建列表，重新排列并刷新当前聊天
    /// </summary>
    public void Realign()
    {
        Dictionary<int, HKContactsData> privateDatas = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData;
        // Walks backwards so RemoveAt does not skip the next item; private items whose player has
        // left privateChatData are destroyed.
        for (int i = items.Count - 1; i >= 0; i--)
        {
            HKContactsData data = items[i].data;
            if (data.channel == HKSocialDefine.ChatChannel.Private && !privateDatas.ContainsKey(data.player_id))
            {
                if (currItem == items[i])
                {
                    currItem = null;
                }
                Destroy(items[i].gameObject);
                items.RemoveAt(i);
            }
        }
        // Missing items are created for fixed channels, then private contacts, then invite
        // channels that have received any invite; existing items are reused.
        foreach (HKSocialDefine.ChatChannel channel in channels)
        {
            GetOrCreateItem(GetChannelData(channel));
        }
        foreach (HKContactsData data in privateDatas.Values)
        {
            GetOrCreateItem(data);
        }
        //收到过组队或公会邀请则显示该频道
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().teamInviteData.TeamIntaiveList.Count > 0)
        {
            GetOrCreateItem(GetChannelData(HKSocialDefine.ChatChannel.TeamInvite));
        }
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().guildInviteData.GuildIntaiveList.Count > 0)
        {
            GetOrCreateItem(GetChannelData(HKSocialDefine.ChatChannel.GuildInvite));
        }
        if (grid != null)
        {
            grid.Reposition();
        }
        // With nothing selected the first item becomes current, without clearing its red dot as
        // Select would.
        if (currItem == null && items.Count > 0)
        {
            currItem = items[0];
        }
        if (currItem != null)
        {
            ShowArea(currItem.data);
        }
    }

    private void Select(HKContactItem _item)
    {
        if (_item == null)
        {
            return;
        }
        currItem = _item;
        _item.ShowTip(false);
        ShowArea(_item.data);
    }

    /// <summary>
    /// 邮件频道显示邮件列表，组队与公会邀请频道显示邀请列表，其他显示聊天区；窗口打开时显示的记为已读并刷新主城红点
    /// </summary>
    private void ShowArea(HKContactsData _data)
    {
        bool isMail = _data.channel == HKSocialDefine.ChatChannel.SysEmail;
        bool isTeamInvite = _data.channel == HKSocialDefine.ChatChannel.TeamInvite;
        bool isGuildInvite = _data.channel == HKSocialDefine.ChatChannel.GuildInvite;
        // Exactly one of the four panels is active; every channel other than mail and the two
        // invite channels uses the chat area.
        chatAreaUI.gameObject.SetActive(!isMail && !isTeamInvite && !isGuildInvite);
        mailAreaUI.gameObject.SetActive(isMail);
        teamInviteList.gameObject.SetActive(isTeamInvite);
        guildInviteList.gameObject.SetActive(isGuildInvite);
        if (isMail)
        {
            mailAreaUI.Refresh(_data);
        }
        else if (isTeamInvite)
        {
            teamInviteList.setData(_data.TeamIntaiveList.ConvertAll(l => (object)l));
        }
        else if (isGuildInvite)
        {
            guildInviteList.setData(_data.GuildIntaiveList.ConvertAll(l => (object)l));
        }
        else
        {
            chatAreaUI.Refresh(_data);
        }
        // Items count as read only while the list is visible, so data refreshed in a hidden window
        // keeps its unread state; the main city dots are then refreshed to match. Mail read flags
        // are not touched here.
        if (gameObject.activeInHierarchy)
        {
            _data.ChatList.ForEach(l => l.isRead = true);
            _data.TeamIntaiveList.ForEach(l => l.isRead = true);
            _data.GuildIntaiveList.ForEach(l => l.isRead = true);
            HKCityMainWindowLayer city = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (city != null)
            {
                city.tipManager.ShowDotTip();
            }
        }
    }

    private bool IsManagerData(HKSocialDefine.ChatChannel _channel)
    {
        // The same channel set that GetChannelData maps to manager fields.
        return _channel == HKSocialDefine.ChatChannel.WorldChat || _channel == HKSocialDefine.ChatChannel.GuildChat || _channel == HKSocialDefine.ChatChannel.TeamChat || _channel == HKSocialDefine.ChatChannel.SysEmail
            || _channel == HKSocialDefine.ChatChannel.TeamInvite || _channel == HKSocialDefine.ChatChannel.GuildInvite;
    }

    /// <summary>
    /// 频道的消息记录：世界、公会、队伍、邮件与邀请用聊天数据管理器中的，其他频道记录在列表中
    /// </summary>
    private HKContactsData GetChannelData(HKSocialDefine.ChatChannel _channel)
    {
        HKChatDataManager manager = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance();
        switch (_channel)
        {
            case HKSocialDefine.ChatChannel.WorldChat:
                return manager.worldChatData;
            case HKSocialDefine.ChatChannel.GuildChat:
                return manager.guildChatData;
            case HKSocialDefine.ChatChannel.TeamChat:
                return manager.teamChatData;
            case HKSocialDefine.ChatChannel.SysEmail:
                return manager.mailData;
            case HKSocialDefine.ChatChannel.TeamInvite:
                return manager.teamInviteData;
            case HKSocialDefine.ChatChannel.GuildInvite:
                return manager.guildInviteData;
        }
        HKContactsData data;
        // Any other channel gets one local container, kept for the life of this component.
        if (!channelDatas.TryGetValue(_channel, out data))
        {
            data = new HKContactsData(_channel);
            channelDatas.Add(_channel, data);
        }
        return data;
    }

    private HKContactItem GetOrCreateItem(HKContactsData _data)
    {
        HKContactItem item = items.Find(l => l.data == _data);
        if (item != null)
        {
            return item;
        }
        GameObject go = Instantiate(contactItemPrefab);
        go.name = _data.channel == HKSocialDefine.ChatChannel.Private ? _data.player_id.ToString() : _data.channel.ToString();
        go.transform.parent = grid != null ? grid.transform : transform;
        go.transform.localScale = Vector3.one;
        item = go.GetComponent<HKContactItem>();
        item.SetData(_data);
        // Clicking any item goes through Select, which clears its red dot and shows its area.
        item.onItemClick = Select;
        items.Add(item);
        if (grid != null)
        {
            // Each new item repositions the grid at once, and Realign repositions again after its
            // batch.
            grid.Reposition();
        }
        return item;
    }
}
