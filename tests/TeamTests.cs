using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The team against the server stand-in: another role's team of the world boss type is joined from the list and left,
/// or by accepting its leader's invite, or by the 立即加入 link of its leader's world invite; another guild's boss team is
/// refused to the quick join and to the invite's answer.
/// </summary>
public class TeamTests : TestGame
{
    [Fact]
    public void ATeamJoinedFromTheListHoldsBothMembersUntilLeftAndAnotherGuildsBossTeamIsRefused()
    {
        Role me = NewRole();
        Role leader = NewRole("b", "乙");
        lock (server.World)
        {
            server.World.Teams.Add(new Team { Id = leader.Id.ToString(), Type = 1, Members = { leader.Id } });
        }
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.id == me.Id);
        HKTeamListNetData team = HKTeamListNetData.GetInstance();

        // The world boss's team list tells the reward for each team size, the server's world_boss_add_radion_*.
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.WorldBossWindow);
        UICamera.Tap(GameObject.Find("HKUI Root(2D)/CommonUI(Clone)/WorldBossWindow(Clone)/Info/TeamBtn"));
        HKTeamListWindow list = HKUIManager.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow);
        RunUntil(() => list.label_TeamAddBuff.text.Length > 0);
        Assert.Equal("[7eadb8]2人组队 [2fdcd6]1.2[-] 倍奖励，3人组队 [2fdcd6]1.5[-] 倍奖励", list.label_TeamAddBuff.text);

        HKRequestManager.getInstance().TeamJoin(1, leader.Id.ToString(), 1);
        RunUntil(() => team.guildTeamHeroList.Count == 2);
        Assert.Equal("[7eadb8]当前奖励倍数： [2fdcd6]1.2[-] 倍，2人组队 [2fdcd6]1.2[-] 倍奖励，3人组队 [2fdcd6]1.5[-] 倍奖励", list.label_TeamAddBuff.text);
        Assert.Equal(leader.Id.ToString(), team.myTeamID);
        Assert.True(team.IsTeamManager(leader.Id));
        Assert.Equal(me.Id, team.guildTeamHeroList[1].heroId);

        HKRequestManager.getInstance().TeamExit();
        RunUntil(() => !team.IsHaveTeam());
        lock (server.World)
        {
            Assert.Equal(new[] { leader.Id }, server.World.Teams[0].Members);
        }

        // The role's guild has no boss team, another guild has one: the quick join finds none to join (the refusal's tip is
        // read against the tips table).
        Role other = NewRole("c", "丙");
        lock (server.World)
        {
            server.World.Guilds.Add(new Guild { Id = 1, Name = "星辰", Places = { [me.Id] = 0 } });
            server.World.Guilds.Add(new Guild { Id = 2, Name = "星海", Places = { [other.Id] = 0 } });
            server.World.Teams.Add(new Team { Id = other.Id.ToString(), Type = 2, Members = { other.Id } });
        }
        HKTipMsgDataManager.GetInstance().LoadAllData(null);
        // The tips' tools up and a tip's spacing (0.6 s) past, as in a city the user has stood in: a tip sooner waits, and
        // the tools' first frame drops what waits.
        HKMsgTipsTools.GetInstance();
        RunUntil(() => Time.time > 0.6f);
        HKRequestManager.getInstance().TeamQuickJoin(2);
        System.Func<bool> refused = () => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("没有可加入的队伍"));
        RunUntil(refused);
        Assert.True(refused());
        Assert.False(team.IsHaveTeam());

        // Nor does an accepted invite of that team put the role in it.
        HKRequestManager.getInstance().TeamSendInvite(1, other.Id.ToString(), 2, other.Id);
        System.Func<bool> missing = () => Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("队伍不存在"));
        RunUntil(missing);
        Assert.True(missing());
        Assert.False(team.IsHaveTeam());
    }

    [Fact]
    public void AnAcceptedInvitePutsTheRoleInTheLeadersTeam()
    {
        Role me = NewRole();
        Role leader = NewRole("b", "乙");
        lock (server.World)
        {
            server.World.Teams.Add(new Team { Id = leader.Id.ToString(), Type = 1, Members = { leader.Id } });
        }
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.id == me.Id);
        HKTeamListNetData team = HKTeamListNetData.GetInstance();
        team.teamType = 0;

        HKRequestManager.getInstance().TeamSendInvite(1, leader.Id.ToString(), 1, leader.Id);
        RunUntil(() => team.teamType == 1 && team.guildTeamHeroList.Count == 2);
        Assert.Equal(leader.Id.ToString(), team.myTeamID);
        lock (server.World)
        {
            Assert.Equal(new[] { leader.Id, me.Id }, server.World.Teams[0].Members);
        }
        // Where an earlier test left the city loaded, the join opened the world boss team window.
        HKUIManager.GetInstance().closeAllWindow();
    }

    [Fact]
    public void AWorldInvitesLinkPutsTheRoleInTheSendersTeam()
    {
        Role me = NewRole();
        Role leader = NewRole("b", "乙");
        HKSpriteManager.heroId = me.Id;
        HKChatDataManager.GetInstance().ClearData();
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.id == me.Id);
        HKTeamListNetData team = HKTeamListNetData.GetInstance();
        // The world boss's data, which the city asks for and the link reads (the day's entries).
        HKWorldBossManager.GetInstance().ReqNewInfo();
        RunUntil(() => HKWorldBossManager.GetInstance().IsInit && HKWorldBossManager.GetInstance().Data.EnterTimes > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKChatAreaUI area = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow).contactsUI.chatAreaUI;

        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            ChatTests.Send(stream, new Out(100004).Int(leader.Id));
            ChatTests.Send(stream, new Out(102801).Byte(1));
            ChatTests.Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.WorldChat).Byte((int)HKSocialDefine.ChatType.TeamInvite));
            RunUntil(() => area.cacheItemList.Count == 1);
            Assert.Contains("泰坦远征[-] 活动 [url=2|1|" + leader.Id + "]", area.cacheItemList[0].contentLabel.text);

            UICamera.Tap(area.cacheItemList[0].contentLabel.gameObject);
            RunUntil(() => team.guildTeamHeroList.Count == 2);
            Assert.Equal(leader.Id.ToString(), team.myTeamID);
            lock (server.World)
            {
                Assert.Equal(new[] { leader.Id, me.Id }, server.World.Teams[0].Members);
            }
        }
        HKChatDataManager.GetInstance().ClearData();
        HKUIManager.GetInstance().closeAllWindow();
    }
}
