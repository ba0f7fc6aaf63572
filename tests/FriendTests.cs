/*
 * Two tests seed friend state in the world under its lock before the login. Each logs a fresh role
 * in, opens the friends window on the common UI root and drives it with taps and frame runs. A
 * second TCP client, acting as role "b", sends the request whose push the client must show. The
 * checks cover the client's data manager, the window's rows and, under the same lock, the world's
 * own lists.
 */
using System.Net.Sockets;
using GameServer;
using Xunit;

/// <summary>
/// Friends against the server stand-in: the login pushes the game parameters and the lists; in the friends window,
/// a request from another player is accepted from the request tab and the player shows in the friends tab; the stamina a
/// friend on line gives is taken from the friends tab, and given in turn from the friend's row.
/// </summary>
public class FriendTests : TestGame
{
    [Fact]
    public void ARequestAcceptedInTheFriendsWindowMakesBothFriends()
    {
        Role me = NewRole(), asker = NewRole("b", "乙", 0);
        // The world is only touched under its lock here. The request is added before the login so
        // that the pushed lists already carry it.
        lock (server.World)
        {
            me.FriendRequests.Add(asker.Id);
        }
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();
        HKPeerageDataManager.GetInstance().LoadAllData();
        // JoinGame returns once its predicate holds; a filled request dictionary shows the lists
        // have arrived.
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
        // The tab style is waited on too: the request tab also held one row, so a count of 1 alone
        // could still be the old list.
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.Equal("乙", row.nameLabel.text);
        // The row's 爵位 is the role's own rank (roles start at 1, 勋士).
        Assert.Equal("勋士", row.peerageLabel.text);
        // The asker never connects, so its row shows it off line.
        Assert.False(row.voData.onLine);
        Assert.Empty(friends.makingFriendsDict);
        lock (server.World)
        {
            Assert.Contains(me.Id, asker.Friends);
        }
    }

    [Fact]
    public void StaminaAFriendGaveIsTakenAndGivenInTurn()
    {
        Role me = NewRole(), friend = NewRole("b", "乙", 0);
        lock (server.World)
        {
            me.Friends.Add(friend.Id);
            friend.Friends.Add(me.Id);
        }
        HKFriendsListDataManager friends = HKFriendsListDataManager.GetInstance();
        JoinGame(me, () => friends.Exist_Friend(friend.Id));
        // No stamina has been given yet at login, so the remaining count equals the limit.
        Assert.Equal(HKGameParam.social_give_sp_limit, friends.give_sp_count);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKFriendsListWindow window = HKUIManager.GetInstance().OpenWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow);
        UICamera.Tap(window.friendTab);
        RunUntil(() => window.scrollContent.getItemList().Count == 1 && window.tabStyle == HKFriendVo.Tab_Style.Friend);
        // Nothing has been received yet, so the take-all button starts disabled.
        Assert.False(window.getSpBtn.isEnabled);
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        float energy = hero.energy;

        // The first two messages name role "b" and its id; the third carries this role's id. The
        // client is waited on inside the using block, so the socket stays open until receive_sp
        // reaches 1.
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            ChatTests.Send(stream, new Out(100004).Int(friend.Id));
            ChatTests.Send(stream, new Out(103706).Int(me.Id));
            RunUntil(() => friends.receive_sp == 1);
        }
        Assert.True(((HKFriendItem)window.scrollContent.getItemList()[0]).returnSpBtn.gameObject.activeSelf);
        UICamera.Tap(window.getSpBtn.gameObject);
        // Taking raises energy by exactly one; for example, 95 becomes 96 and receive_sp drops
        // back to 0.
        RunUntil(() => friends.receive_sp == 0 && hero.energy == energy + 1);
        Assert.Equal(energy + 1, hero.energy);
        Assert.False(window.getSpBtn.isEnabled);

        var row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.Equal(0, row.voData.receive_sp_count);
        UICamera.Tap(row.giveSpBtn.gameObject);
        // Giving takes one off the remaining count. The row then hides both its give and return
        // buttons, and the world lists this role's id as waiting with the friend.
        RunUntil(() => friends.give_sp_count == HKGameParam.social_give_sp_limit - 1);
        row = (HKFriendItem)window.scrollContent.getItemList()[0];
        Assert.False(row.giveSpBtn.gameObject.activeSelf || row.returnSpBtn.gameObject.activeSelf);
        lock (server.World)
        {
            Assert.Equal(new[] { me.Id }, friend.SpWaiting);
        }
    }
}
