using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The login against the server stand-in (stubs/GameServer), started here on a free port: the client's requests go out
/// through HKRequestManager and HKNetManager, and its handlers read the replies.
/// </summary>
public class ServerTests : TestGame
{
    [Fact]
    public void ARoleCreatedAfterLoginComesBackInTheRoleList()
    {
        // The role list and the created role, as the client's handlers broadcast them (in place of the login windows).
        var handlers = EventHandlers();
        HKHeroData[] list = null;
        HKHeroData created = null;
        handlers[(int)HkEvents.ReceiveRoleList] = roles => list = (HKHeroData[])roles;
        handlers[(int)HkEvents.CreatRoleSucess] = role => created = (HKHeroData)role;
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));

        HKRequestManager.getInstance().reqLoginAccount("tester", "secret");
        // On the login reply the client asks for its roles itself.
        PumpUntil(() => list != null);
        Assert.Equal("tester", HKAccountData.GetInstance().AccountName);
        Assert.Empty(list);

        HKRequestManager.getInstance().reqCreateRole("勇者", 100, 0);
        PumpUntil(() => created != null);
        list = null;
        HKRequestManager.getInstance().reqRoleList();
        PumpUntil(() => list != null);

        HKHeroData role = Assert.Single(list);
        Assert.Equal(created.id, role.id);
        Assert.Equal("勇者", role.m_name_i18n);
        Assert.Equal(100, role.occupation);
        Assert.Equal((int)created.level, (int)role.level);
        Assert.Equal((int)created.hp_max, (int)role.hp_max);
        Assert.True((int)role.hp_max > 0);

        // The role chosen in the login level as the select-role window does, with an element chosen before: the hero made
        // there has its ui when the starting state (-100604) gives it the element, and reads on past it.
        lock (server.World)
        {
            server.World.Roles.First(r => r.Id == created.id).Element = 3;
        }
        typeof(Levels).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "HKScene_Login" });
        HKSpriteManager.heroId = created.id;
        HKSpriteManager.selectedHeroOcc = (HKSpriteDefine.HKPlayerState)role.occupation;
        HKApplicationDefine.HasEnteredMainCity = false;
        HKRequestManager.getInstance().reqJoinGame(created.id);
        PumpUntil(() => HKApplicationDefine.HasEnteredMainCity);
        Assert.NotNull(HKSpriteManager.GetInstance().Hero.ui);
        Assert.Equal(3, (int)HKSpriteManager.GetInstance().Hero.Data.m_element);
    }
}
