using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu on another player (LockTargetMenuWindow), opened from a friend's row and placed by the UI camera that
/// HKCamera registers: its chat item adds the friend to the private contacts, then opens the chat on that friend, where a
/// message goes to the friend, and the menu on the friend's answer deletes the contact; its block item blocks the friend,
/// whom the blocked tab's row unblocks.
/// </summary>
public class LockTargetTests : TestGame
{
    // Two friends; the first joined, with the UI camera, in the friends window's friends tab.
    private HKFriendsListWindow OpenFriends(Role me, Role friend)
    {
        lock (server.World)
        {
            me.Friends.Add(friend.Id);
            friend.Friends.Add(me.Id);
        }
        JoinGame(me, () => HKFriendsListDataManager.GetInstance().Exist_Friend(friend.Id));
        GameObject uiCamera = new GameObject("Camera") { layer = LayerMask.NameToLayer("UI") };
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<HKCamera>();

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKFriendsListWindow window = HKUIManager.GetInstance().OpenWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow);
        UICamera.Tap(window.friendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        return window;
    }

    private static void Choose(string item)
    {
        var menu = (HKLockTargetMenuWindow)Object.FindObjectOfType(typeof(HKLockTargetMenuWindow));
        UICamera.Tap(menu.transform.Find("Offset/Grid/" + item).gameObject);
    }

    [Fact]
    public void TheMenuOnAFriendOpensAPrivateChat()
    {
        Role me = NewRole(), friend = NewRole("b", "乙", 0);
        HKFriendsListWindow window = OpenFriends(me, friend);
        System.Action chat = () =>
        {
            UICamera.Tap(window.scrollContent.getItemList()[0].gameObject);
            Choose("SendMsg");
        };
        chat();
        var contacts = HKChatDataManager.GetInstance().privateChatData;
        RunUntil(() => contacts.ContainsKey(friend.Id));
        Assert.Equal("乙", contacts[friend.Id].player_name);
        chat();

        HKChatWindow chatWindow = (HKChatWindow)Object.FindObjectOfType(typeof(HKChatWindow));
        HKChatAreaUI area = chatWindow.contactsUI.chatAreaUI;
        area.msgInput.value = "你好";
        UICamera.Tap(area.sendBtn.gameObject);
        RunUntil(() => area.cacheItemList.Any(b => b.gameObject.activeSelf));
        HKChatVo sent = contacts[friend.Id].ChatList.Single();
        Assert.Equal(friend.Id, sent.receive_id);
        Assert.Equal("你好", sent.content);

        // The friend answers; the menu on the answer's head deletes the contact (101004 -> -101004).
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            ChatTests.Send(stream, new Out(100004).Int(friend.Id));
            ChatTests.Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.Private).Int(me.Id).Byte(0).Str("在"));
            RunUntil(() => area.cacheItemList.Any(b => b.gameObject.activeSelf && b.voData.sender_id == friend.Id));
        }
        UICamera.Tap(area.cacheItemList.First(b => b.gameObject.activeSelf && b.voData.sender_id == friend.Id).headIcon.gameObject);
        Choose("DeleteContact");
        RunUntil(() => !contacts.ContainsKey(friend.Id));
        Assert.DoesNotContain(chatWindow.GetComponentsInChildren<HKContactItem>(), i => i.data.player_id == friend.Id);
        contacts.Clear();
    }

    [Fact]
    public void TheMenuBlocksAFriendWhomTheBlockedTabUnblocks()
    {
        Role me = NewRole(), friend = NewRole("b", "乙", 0);
        HKFriendsListWindow window = OpenFriends(me, friend);
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();
        HKCommonDialogWindow dialog = HKDialogTools.GetInstance().dialogWindow;
        UICamera.Tap(window.scrollContent.getItemList()[0].gameObject);
        Choose("Forbidden");
        UICamera.Tap(dialog.confirmBtn.transform.parent.gameObject);
        RunUntil(() => friends.Exist_Forbidden(friend.Id) && !friends.Exist_Friend(friend.Id));
        lock (server.World)
        {
            Assert.DoesNotContain(me.Id, friend.Friends);
        }

        UICamera.Tap(window.forbiddenTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Forbidden);
        UICamera.Tap(((HKFriendItem)window.scrollContent.getItemList()[0]).unForbiddenBtn.gameObject);
        UICamera.Tap(dialog.confirmBtn.transform.parent.gameObject);
        RunUntil(() => friends.forbiddenDict.Count == 0);
        Assert.Empty(window.scrollContent.getItemList());
        lock (server.World)
        {
            Assert.Empty(me.Forbidden);
        }
    }
}
