using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu on another player (LockTargetMenuWindow), opened from a friend's row and placed by the UI camera that
/// HKCamera registers: its chat item adds the friend to the private contacts, then opens the chat on that friend, where a
/// message goes to the friend.
/// </summary>
public class LockTargetTests : TestGame
{
    [Fact]
    public void TheMenuOnAFriendOpensAPrivateChat()
    {
        Role me = NewRole(), friend = NewRole("b", "乙", 0);
        lock (server.World)
        {
            me.Friends.Add(friend.Id);
            friend.Friends.Add(me.Id);
        }
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();
        JoinGame(me, () => friends.Exist_Friend(friend.Id));
        GameObject uiCamera = new GameObject("Camera") { layer = LayerMask.NameToLayer("UI") };
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<HKCamera>();

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKFriendsListWindow window = HKUIManager.GetInstance().OpenWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow);
        UICamera.Tap(window.friendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        System.Action chat = () =>
        {
            UICamera.Tap(window.scrollContent.getItemList()[0].gameObject);
            UICamera.Tap(((HKLockTargetMenuWindow)Object.FindObjectOfType(typeof(HKLockTargetMenuWindow))).transform.Find("Offset/Grid/SendMsg").gameObject);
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
        contacts.Clear();
    }
}
