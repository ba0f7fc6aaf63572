using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat and mail against the server stand-in, in the chat window: a world message goes out and comes back with another
/// client's, and below its level shows the tip; the mail channel's attachments are taken, one and then all, and the read
/// mail cleared.
/// </summary>
public class ChatTests : TestGame
{
    public ChatTests()
    {
        HKChatDataManager.GetInstance().ClearData();
    }

    public override void Dispose()
    {
        HKChatDataManager.GetInstance().ClearData();
        base.Dispose();
    }

    // Logs the role in as the login path does and opens the chat window, as the city's chat button does.
    private HKChatWindow EnterAndOpenChat(Role me)
    {
        // The wait ends once the client's mail list holds as many mails as the role has on the
        // server, so the mail channel is filled before the window opens; with no mail it holds at
        // once.
        JoinGame(me, () => HKChatDataManager.GetInstance().mailData.MailList.Count == me.Mail.Count);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        return HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
    }

    internal static void Send(NetworkStream stream, Out message)
    {
        byte[] body = message.ToArray();
        stream.Write(new byte[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length, 0 });
        stream.Write(body);
    }

    [Fact]
    public void AWorldMessageComesBackWithAnotherClientsAndAnEmptyOneIsNotSent()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        lock (server.World)
        {
            // Set to exactly the world channel's level limit, the lowest level at which a send
            // goes out; the end of the test drops one below it.
            me.Level = HKGameParam.world_chat_level_limit;
        }
        HKChatAreaUI area = EnterAndOpenChat(me).contactsUI.chatAreaUI;

        // A send with the input still empty adds nothing, so the count of 1 awaited below is the
        // own 大家好 alone.
        UICamera.Tap(area.sendBtn.gameObject);
        area.msgInput.value = "大家好";
        UICamera.Tap(area.sendBtn.gameObject);
        // A second client on the server's port logs in as the other role: 100001 with its account,
        // then 100004 with its id.
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            Send(stream, new Out(100004).Int(other.Id));
            // The own line is awaited before the other client's is sent, so the other's line is
            // the second entry.
            RunUntil(() => area.cacheItemList.Count == 1);
            // A chat line is the channel as a byte, a zero byte, then the text.
            Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.WorldChat).Byte(0).Str("你好"));
            RunUntil(() => area.cacheItemList.Count == 2);
        }

        Assert.Equal(2, area.cacheItemList.Count);
        Assert.Equal(me.Id, area.cacheItemList[0].voData.sender_id);
        Assert.Contains("大家好", area.cacheItemList[0].contentLabel.text);
        Assert.Contains("乙", area.cacheItemList[1].playerNameLabel.text);
        Assert.Contains("你好", area.cacheItemList[1].contentLabel.text);

        // Below the level the world channel asks, the message isn't sent and the channel shows the system tip.
        HKSpriteManager.GetInstance().Hero.Data.level = HKGameParam.world_chat_level_limit - 1;
        area.msgInput.value = "大家好";
        // The count is checked right after the tap with no frames run, so the refusal and its tip
        // are added within the tap; with nothing sent, the third entry is the tip rather than a
        // line.
        UICamera.Tap(area.sendBtn.gameObject);
        Assert.Equal(3, area.cacheItemList.Count);
        Assert.Contains("等级不足10级", area.cacheItemList[2].msgLabel.text);
    }

    [Fact]
    public void MailAttachmentsAreTakenOneThenAllAndTheReadMailCleared()
    {
        Role me = NewRole();
        lock (server.World)
        {
            // This mail carries 500 gold beside the one the new role already has. The totals
            // below, 1500 gold and two of item 30001, leave 1000 gold and both items to that other
            // mail.
            me.Mail.Add(new Mail { Id = 99, Time = World.Now, Title = "补偿", Content = "维护补偿", Gold = 500 });
        }
        // The item table the data loading reads at the start: the taken attachments are shown as its items.
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        HKChatWindow window = EnterAndOpenChat(me);
        // Tapping the mail channel's contact item switches the contacts area to the mail list.
        HKContactItem mailChannel = window.GetComponentsInChildren<HKContactItem>().First(i => i.data.channel == HKSocialDefine.ChatChannel.SysEmail);
        UICamera.Tap(mailChannel.gameObject);
        HKMailAreaUI area = window.contactsUI.mailAreaUI;
        HKSingleEmailItem[] mails = area.GetComponentsInChildren<HKSingleEmailItem>();
        Assert.Equal(2, mails.Length);

        // The mail objects are kept here because the items reorder: after the take, mails[1] shows
        // the first mail.
        HKMailVo first = mails[0].voData, second = mails[1].voData;
        // Counted before the take, so the check at the end is a difference whatever the bag
        // already held.
        int potions = HKRoleItemManager.GetInstance().getCountByItemModelId(30001);
        UICamera.Tap(mails[0].m_getRewardCol.gameObject);
        // Taking an attachment goes through the server, so its reply is awaited by running frames.
        RunUntil(() => first.isGetReward);
        // A taken mail goes to the end of the list.
        Assert.Same(first, mails[1].voData);
        Assert.Equal("已领取", mails[1].m_rewardLabel.text);
        Assert.False(second.isGetReward);
        // Read-all takes the attachment still left, the second mail's; clear then removes the
        // taken mails and empties the client's list.
        UICamera.Tap(area.readAllBtn.gameObject);
        RunUntil(() => second.isGetReward);
        UICamera.Tap(area.clearBtn.gameObject);
        RunUntil(() => HKChatDataManager.GetInstance().mailData.MailList.Count == 0);

        Assert.Empty(area.GetComponentsInChildren<HKSingleEmailItem>());
        // The client's bag and gold hold the attachments at once, as after a purchase.
        Assert.Equal(potions + 2, HKRoleItemManager.GetInstance().getCountByItemModelId(30001));
        // Both sides show the starting gold in server.World.Data.Gold plus 500 and 1000.
        Assert.Equal(server.World.Data.Gold + 1500, (int)HKSpriteManager.GetInstance().Hero.Data.gold);
        lock (server.World)
        {
            // The server side matches the client: no mail left and the same gold.
            Assert.Empty(me.Mail);
            Assert.Equal(server.World.Data.Gold + 1500, me.Gold);
        }
    }

    [Fact]
    public void AGuildMessageReachesTheOtherMemberAndIsRefusedOutsideAGuild()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        HKChatAreaUI area = EnterAndOpenChat(me).contactsUI.chatAreaUI;
        HKChatWindow window = HKUIManager.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
        // The guild channel is chosen before any guild exists, so the 早 sent next is refused; the
        // first entry asserted at the end is 集合.
        window.contactsUI.AnchorChannel(HKSocialDefine.ChatChannel.GuildChat);
        area.msgInput.value = "早";
        UICamera.Tap(area.sendBtn.gameObject);

        var guild = new Guild { Id = 1, Name = "星辰" };
        // Both roles enter the guild's Places by id, and the guild is added under the world's lock
        // because the server reads the same list.
        guild.Places[me.Id] = 0;
        guild.Places[other.Id] = 5;
        lock (server.World)
        {
            server.World.Guilds.Add(guild);
        }
        // The client's guild id is set directly, since the guild was added on the server after the
        // login.
        HKGuildNetData.GetInstance().guildId = guild.Id;
        try
        {
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                Send(stream, new Out(100004).Int(other.Id));
                area.msgInput.value = "集合";
                UICamera.Tap(area.sendBtn.gameObject);
                RunUntil(() => area.cacheItemList.Count == 1);
                Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.GuildChat).Byte(0).Str("来了"));
                RunUntil(() => area.cacheItemList.Count == 2);
            }
        }
        finally
        {
            // Reset in finally, so the singleton's guild id does not reach later tests even when a
            // wait fails.
            HKGuildNetData.GetInstance().ResetGuildInfo();
        }
        Assert.Contains("集合", area.cacheItemList[0].contentLabel.text);
        Assert.Contains("乙", area.cacheItemList[1].playerNameLabel.text);
        Assert.Contains("来了", area.cacheItemList[1].contentLabel.text);
    }

    [Fact]
    public void AGuildLineSentWhileTheChatIsClosedShowsWhenItOpens()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        var guild = new Guild { Id = 1, Name = "星辰" };
        guild.Places[me.Id] = 0;
        guild.Places[other.Id] = 5;
        lock (server.World)
        {
            server.World.Guilds.Add(guild);
        }
        // Logged in without opening the chat window, so both lines arrive while it is closed.
        JoinGame(me, () => HKChatDataManager.GetInstance().mailData.MailList.Count == me.Mail.Count);
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            Send(stream, new Out(100004).Int(other.Id));
            Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.GuildChat).Byte(0).Str("来了"));
            // A world line after it: once it is in, the guild line came before.
            Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.WorldChat).Byte(0).Str("你好"));
            RunUntil(() => HKChatDataManager.GetInstance().worldChatData.ChatList.Count == 1);
        }

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        // Opened only now, the window builds its entries from what the data manager stored while
        // it was closed.
        HKChatWindow window = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
        window.contactsUI.AnchorChannel(HKSocialDefine.ChatChannel.GuildChat);
        HKChatAreaUI area = window.contactsUI.chatAreaUI;
        // Only active items count as shown lines, so just the guild line passes here.
        Assert.Equal(1, area.cacheItemList.Count(b => b.gameObject.activeSelf));
        Assert.Contains("来了", area.cacheItemList[0].contentLabel.text);
    }

    [Fact]
    public void APrivateLineIsReadOnceTheChatWindowShowsIt()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        lock (server.World)
        {
            // With no mail, the unread state checked below comes from the private line alone, and
            // the join's wait holds at once.
            me.Mail.Clear();
        }
        HKChatWindow window = EnterAndOpenChat(me);
        HKChatDataManager chat = HKChatDataManager.GetInstance();
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            Send(stream, new Out(100004).Int(other.Id));
            // A private line carries the addressee's id after the channel byte, before the zero
            // byte and the text.
            Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.Private).Int(me.Id).Byte(0).Str("在吗"));
            // Private lines are stored under the sender's id.
            RunUntil(() => chat.privateChatData.ContainsKey(other.Id));
        }
        // The window shows the world channel: the line is not read yet.
        Assert.True(chat.HasUnRead());

        // Tapping the other role's contact shows its private chat, which marks its line read.
        UICamera.Tap(window.GetComponentsInChildren<HKContactItem>().Single(i => i.data.player_id == other.Id).gameObject);
        Assert.False(chat.HasUnRead());
    }
}
