using GameServer;
using Xunit;

/// <summary>
/// Friends against the server stand-in: the login pushes the game parameters and the lists; in the friends window,
/// a request from another player is accepted from the request tab and the player shows in the friends tab.
/// </summary>
public class FriendTests : TestGame
{
    [Fact]
    public void ARequestAcceptedInTheFriendsWindowMakesBothFriends()
    {
        Role me = NewRole(), asker = NewRole("b", "乙", 0);
        lock (server.World)
        {
            me.FriendRequests.Add(asker.Id);
        }
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();
        JoinGame(me, () => friends.makingFriendsDict.Count > 0);
        Assert.Equal(50, HKGameParam.social_friend_limit);
        Assert.Equal("乙", friends.makingFriendsDict[asker.Id].player_name);

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKFriendsListWindow window = HKUIManager.GetInstance().OpenWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow);
        UICamera.Tap(window.makingFriendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1);
        var row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.True(row.acceptBtn.gameObject.activeSelf);
        UICamera.Tap(row.acceptBtn.gameObject);
        RunUntil(() => friends.Exist_Friend(asker.Id));

        UICamera.Tap(window.friendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.Equal("乙", row.nameLabel.text);
        Assert.False(row.voData.onLine);
        Assert.Empty(friends.makingFriendsDict);
        lock (server.World)
        {
            Assert.Contains(me.Id, asker.Friends);
        }
    }
}
