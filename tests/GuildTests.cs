/*
 * Each test makes roles in the world, and most seed a guild under the world's lock. It loads the
 * guild tables the windows read, sets the hero id and logs in with JoinGame until a predicate
 * shows the pushed data arrived. It then opens windows on the common UI root and drives them with
 * taps, RunUntil and single frames, sometimes with a second TCP client acting as another role. It
 * checks both the client's managers and the world's records. The guild, chat and team singletons
 * outlive a test, so tests reset them at their end, some in finally blocks.
 */
using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild against the server stand-in: a name typed in the create window makes the guild (an empty one is refused
/// there); the manage window lists its member and, in the guild list tab, the guild; its check tab refuses every applicant
/// and sets how roles join; an invitation agreed in the chat window joins the guild; the guild shop's refresh and its
/// row locked to a guild level.
/// </summary>
public class GuildTests : TestGame
{
    [Fact]
    public void AGuildCreatedInTheWindowIsListedWithItsMember()
    {
        Role me = NewRole();
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        // The hero id is set to the role's id before the login, as every guild test here does.
        HKSpriteManager.heroId = me.Id;
        // Waiting for both the creation cost and a nonzero diamond balance ensures the create
        // window reads pushed values, not defaults.
        JoinGame(me, () => HKGameParam.guild_create_diamond > 0 && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildGetWindow get = HKUIManager.GetInstance().OpenWindow<HKGuildGetWindow>(HKUIDefine.WindowType.GuildGetWindow);
        // One frame lets the window run its first frame before any tap reaches its buttons.
        EngineLoop.RunFrame(0.033f);
        // This first tap comes with the name still empty and must make no guild; the Assert.Single
        // below checks that.
        UICamera.Tap(get.m_GuildCreatWin.btnCreate.gameObject);
        get.m_GuildCreatWin.inputName.value = "星辰";
        UICamera.Tap(get.m_GuildCreatWin.btnCreate.gameObject);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        RunUntil(() => guild.guildId > 0);
        Assert.Equal("星辰", guild.guildName);
        // Place 0 is the founder's; the member row below shows it as 会长.
        Assert.Equal(0, guild.place);
        lock (server.World)
        {
            Assert.Single(server.World.Guilds);
            // A new role has 50 diamonds, the balance the shop test waits for, so 30 left means
            // the guild cost 20.
            Assert.Equal(30, me.Diamond);
        }

        HKGuildManageWindow manage = HKUIManager.GetInstance().OpenWindow<HKGuildManageWindow>(HKUIDefine.WindowType.GuildManageWindow);
        RunUntil(() => manage.m_GuildDetailsWin.table.transform.childCount == 1);
        Assert.Equal("会长", manage.m_GuildDetailsWin.table.transform.GetChild(0).GetComponent<HKGuildDetailItem>().labelPlace.text);
        // Entry 3 of the left menu is the guild list tab, which lists every guild; here it holds
        // the one just made.
        UICamera.Tap(manage.leftMenuList[3]);
        RunUntil(() => manage.guildRankWin.m_wrap.getItemList().Count == 1);
        Assert.Equal("星辰", ((HKGuildApplicationItem)manage.guildRankWin.m_wrap.getItemList()[0]).labelName.text);
        // Clears the client's guild state so the next test logs in without a guild.
        guild.ResetGuildInfo();
    }

    [Fact]
    public void TheLeaderRaisesAMembersPlaceFromItsRow()
    {
        Role me = NewRole(), member = NewRole("b", "乙");
        // Places maps a role id to its place: 0 for the leader and 5 for an ordinary member, the
        // place an agreed invitation gives.
        var mine = new Guild { Id = 1, Name = "星辰", Places = { [me.Id] = 0, [member.Id] = 5 } };
        lock (server.World)
        {
            server.World.Guilds.Add(mine);
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        JoinGame(me, () => guild.guildId == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildManageWindow manage = HKUIManager.GetInstance().OpenWindow<HKGuildManageWindow>(HKUIDefine.WindowType.GuildManageWindow);
        HKGuildDetailsWindow details = manage.m_GuildDetailsWin;
        HKGuildDetailItem row = null;
        // The assignment inside the predicate keeps the member's row once it appears among the
        // table's children.
        RunUntil(() => (row = details.table.GetComponentsInChildren<HKGuildDetailItem>().FirstOrDefault(i => i.currModel.id == member.Id)) != null);
        UICamera.Tap(row.btnChangePlace.gameObject);
        HKGuildChangePlaceTips tips = details.guildChangeTipsObj;
        EngineLoop.RunFrame(0.033f);
        // The place is picked by its label text, so the order of the tips' rows does not matter.
        UICamera.Tap(tips.table.GetComponentsInChildren<HKGuildChangePlaceItem>().Single(i => i.label_PlaceName.text == "副会长").gameObject);
        UICamera.Tap(tips.btnConfirm.gameObject);
        RunUntil(() => row.labelPlace.text == "副会长");
        Assert.Equal("副会长", row.labelPlace.text);
        Assert.False(tips.gameObject.activeSelf);
        lock (server.World)
        {
            // 副会长 is stored in the world as place 1.
            Assert.Equal(1, mine.Places[member.Id]);
        }
        guild.ResetGuildInfo();
    }

    [Fact]
    public void AnyGuildOfTheJoinListCanBeAppliedTo()
    {
        Role me = NewRole(), first = NewRole("b", "乙"), second = NewRole("c", "丙");
        Guild other;
        lock (server.World)
        {
            server.World.Guilds.Add(new Guild { Id = 1, Name = "星辰", Places = { [first.Id] = 0 } });
            server.World.Guilds.Add(other = new Guild { Id = 2, Name = "星海", Places = { [second.Id] = 0 } });
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero != null);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildGetWindow get = HKUIManager.GetInstance().OpenWindow<HKGuildGetWindow>(HKUIDefine.WindowType.GuildGetWindow);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(get.leftToggles[1].gameObject);
        HKGuildApplicationWindow join = get.m_GuildApplicationWin;
        // Both seeded guilds are listed. Row 1, the second guild, is used to show that applying
        // works past the first row.
        RunUntil(() => join.m_wrap.getItemList().Count == 2);
        var row = (HKGuildApplicationItem)join.m_wrap.getItemList()[1];
        Assert.Equal("星海", row.labelName.text);
        UICamera.Tap(row.btnJoin.gameObject);
        // The row's model is marked as applied only after the reply; the world then holds this
        // role among that guild's applicants.
        RunUntil(() => row.currModel.isApplication);
        lock (server.World)
        {
            Assert.True(other.Applicants.ContainsKey(me.Id));
        }
    }

    [Fact]
    public void TheCheckTabRefusesEveryApplicantAndSetsHowRolesJoin()
    {
        Role me = NewRole(), applicant = NewRole("b", "乙");
        var mine = new Guild { Id = 1, Name = "星辰", Places = { [me.Id] = 0 }, Applicants = { [applicant.Id] = World.Now } };
        lock (server.World)
        {
            server.World.Guilds.Add(mine);
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        // Waiting for the limit type index as well ensures the check tab's condition label is
        // built from pushed data.
        JoinGame(me, () => guild.guildId == 1 && guild.guildLimitTypeIndex == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildManageWindow manage = HKUIManager.GetInstance().OpenWindow<HKGuildManageWindow>(HKUIDefine.WindowType.GuildManageWindow);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(manage.leftMenuList[1]);
        HKGuildCheckWindow check = manage.m_GuildCheckWin;
        RunUntil(() => check.m_wrap.GetDataLength() == 1);
        Assert.Equal("申请条件 : 无限制(申请加入)", check.label_GuildLimit.text);
        // One tap refuses every applicant. The list then shows its no-member label, the refuse
        // button is disabled and the world's applicants are empty.
        UICamera.Tap(check.btnRefuse.gameObject);
        RunUntil(() => check.Label_NoMember.gameObject.activeSelf);
        Assert.False(check.btnRefuse.isEnabled);
        lock (server.World)
        {
            Assert.Empty(mine.Applicants);
        }

        // The limits: one step up each, 拒绝任何人 at 20级.
        UICamera.Tap(check.btnLimit.gameObject);
        HKGuildCheckLimitTips tips = check.guildCheckLimitTipsObj;
        EngineLoop.RunFrame(0.033f);
        Assert.Equal("申请加入", tips.labelType.text);
        // Each add tap moves its setting one step: the type from 申请加入 to 拒绝任何人 and the grade to
        // 20级. The world stores these as JoinType 2 and JoinGrade 1.
        UICamera.Tap(tips.btnTypeAdd.gameObject);
        UICamera.Tap(tips.btnGradeAdd.gameObject);
        UICamera.Tap(tips.btnYes.gameObject);
        RunUntil(() => check.label_GuildLimit.text == "申请条件 : 20级(拒绝任何人)");
        lock (server.World)
        {
            Assert.Equal((2, 1), (mine.JoinType, mine.JoinGrade));
        }
        // Both indices go back to 0 so the next login's wait on them sees freshly pushed values.
        guild.guildLimitTypeIndex = guild.guildLimitGradeIndex = 0;
        guild.ResetGuildInfo();
    }

    [Fact]
    public void AnInvitationAgreedInTheChatWindowJoinsTheGuild()
    {
        Role me = NewRole(), leader = NewRole("b", "乙");
        var theirs = new Guild { Id = 1, Name = "星辰", Places = { [leader.Id] = 0 } };
        lock (server.World)
        {
            server.World.Guilds.Add(theirs);
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKChatDataManager chat = HKChatDataManager.GetInstance();
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero != null);
        try
        {
            // The leader (a socket here) invites the role from its menu.
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                // The first two messages name role "b" and the leader's id; 102226 then carries
                // this role's id as the one invited.
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(leader.Id));
                ChatTests.Send(stream, new Out(102226).Int(me.Id));
                // The wait sits inside the using block so the socket stays open until the
                // invitation has reached the client.
                RunUntil(() => chat.guildInviteData.GuildIntaiveList.Count == 1);
            }
            // The chat window, as the city's chat button opens it: the invitations' contact lists the invitation.
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKChatWindow window = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
            // Single requires exactly one contact on the invitation channel, and the tap opens its
            // list.
            UICamera.Tap(window.contactsUI.grid.GetComponentsInChildren<HKContactItem>().Single(c => c.data.channel == HKSocialDefine.ChatChannel.GuildInvite).gameObject);
            var invitation = (HKGuildNoticeItem)window.contactsUI.guildInviteList.getItemList().Single();
            Assert.Contains("乙", invitation.titleLabel.text);
            Assert.Contains("<星辰>", invitation.subTitleLabel.text);
            UICamera.Tap(invitation.agreeBtn.gameObject);
            RunUntil(() => guild.guildId == 1);
            lock (server.World)
            {
                // A role joining by invitation takes place 5 in the world.
                Assert.Equal(5, theirs.Places[me.Id]);
            }
        }
        finally
        {
            // Runs even if an assertion fails, so no guild or chat data leaks into later tests.
            guild.ResetGuildInfo();
            chat.ClearData();
        }
    }

    [Fact]
    public void TheGuildShopRefreshesForItsPriceWithinTheVipRowsAllowance()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        // Waits for exactly 50 diamonds; the 40 checked after the refresh depends on that start.
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() == 50);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildShopWindow shop = HKUIManager.GetInstance().OpenWindow<HKGuildShopWindow>(HKUIDefine.WindowType.GuildShopWindow);
        // The label carries color markup around the count, so the match includes it; three
        // refreshes are left at first.
        RunUntil(() => shop.labelNum.text.Contains("还剩余[c7e8ef]3[-]次"));
        UICamera.Tap(shop.btnRefresh.gameObject);
        var dialog = (HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow));
        Assert.Contains("10钻石", dialog.txt.text);
        // The tap goes to the confirm button's parent object, as the boss reset does below.
        UICamera.Tap(dialog.confirmBtn.transform.parent.gameObject);
        RunUntil(() => shop.labelNum.text.Contains("还剩余[c7e8ef]2[-]次"));
        Assert.Equal(40, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
        lock (server.World)
        {
            // 50 − 10 = 40 diamonds, and the world counts one refresh.
            Assert.Equal((40, 1), (me.Diamond, me.GuildShopRefreshes));
        }
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.GuildShopWindow);
    }

    [Fact]
    public void AGuildShopRowOfGuildLevelTwoIsLockedUntilTheGuildIsRaisedThenBought()
    {
        Role me = NewRole();
        HKGuildUpManager.GetInstance().LoadAllData();
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildShopWindow shop = HKUIManager.GetInstance().OpenWindow<HKGuildShopWindow>(HKUIDefine.WindowType.GuildShopWindow);
        HKGuildShopItem row = null;
        // The assignment keeps row 502 once the table builds it; this is the row locked to guild
        // level 2.
        RunUntil(() => (row = shop.table.GetComponentsInChildren<HKGuildShopItem>().FirstOrDefault(i => i.currModel.id == 502)) != null);
        Assert.Equal("公会2级解锁", row.m_BuyOver.text);
        Assert.False(row.m_BtnBuy.gameObject.activeSelf);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.GuildShopWindow);

        // Two donations bring the guild to 1000 experience, and the upgrade then takes it to level
        // 2; the hall test relies on the same sum.
        HKRequestManager.getInstance().GuildDonation(1);
        HKRequestManager.getInstance().GuildDonation(2);
        RunUntil(() => guild.currExp == 1000);
        HKRequestManager.getInstance().GuildUpGrade();
        RunUntil(() => guild.grade == 2);
        HKUIManager.GetInstance().OpenWindow<HKGuildShopWindow>(HKUIDefine.WindowType.GuildShopWindow);
        // The row found before closing is reused, so this wait relies on the reopened window
        // keeping the same row objects.
        RunUntil(() => row.m_BtnBuy.gameObject.activeSelf);
        UICamera.Tap(row.m_BtnBuy.gameObject);
        HKShopBuyItemTips tips = HKUIManager.GetInstance().GetWindow<HKShopBuyItemTips>(HKUIDefine.WindowType.ShopBuyItemTips);
        EngineLoop.RunFrame(0.033f);
        Assert.True(tips.m_BtnBuy.gameObject.activeSelf);
        UICamera.Tap(tips.m_BtnBuy.gameObject);
        // The purchase lands in the role's bag as one item of model 30003.
        RunUntil(() => HKRoleItemManager.GetInstance().getCountByItemModelId(30003) == 1);
        Assert.Equal(1, HKRoleItemManager.GetInstance().getCountByItemModelId(30003));
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.GuildShopWindow);
        guild.ResetGuildInfo();
    }

    [Fact]
    public void TheLeadersNoticeIsShownAndLoggedAndAnEmptyOneIsRefused()
    {
        Role me = NewRole();
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKGuildLogModelManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildManageWindow manage = HKUIManager.GetInstance().OpenWindow<HKGuildManageWindow>(HKUIDefine.WindowType.GuildManageWindow);
        EngineLoop.RunFrame(0.033f);
        HKGuildDetailsWindow details = manage.m_GuildDetailsWin;
        UICamera.Tap(details.btnChangeNotice.gameObject);
        HKGuildChangeNoticeTips tips = details.guildChangeNoticeTips;
        EngineLoop.RunFrame(0.033f);
        // A notice of only a space counts as empty: the tips stay open and nothing is sent.
        tips.inputNOtice.value = " ";
        UICamera.Tap(tips.btnChange.gameObject);
        Assert.True(tips.gameObject.activeSelf);
        tips.inputNOtice.value = "每晚八点集合";
        UICamera.Tap(tips.btnChange.gameObject);
        RunUntil(() => details.labelNotice.text == "每晚八点集合");
        Assert.Equal("每晚八点集合", details.labelNotice.text);

        manage.OpenGuildLogWin();
        // The log table holds a single entry whose text carries both the creation and the notice
        // change.
        RunUntil(() => manage.m_GuildLogWin.table.transform.childCount == 1);
        string log = manage.m_GuildLogWin.table.GetComponentInChildren<HKGuildLogItem>().label_Log.text;
        Assert.Contains("甲创建了公会【星辰】", log);
        Assert.Contains("甲修改了公会公告", log);
        guild.ResetGuildInfo();
    }

    [Fact]
    public void TheHallRaisesTheGuildThenItsWelfareWithTheDonationsExperience()
    {
        Role me = NewRole();
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildHallWindow hall = HKUIManager.GetInstance().OpenWindow<HKGuildHallWindow>(HKUIDefine.WindowType.GuildHallWindow);
        EngineLoop.RunFrame(0.033f);
        HKRequestManager.getInstance().GuildDonation(1);
        HKRequestManager.getInstance().GuildDonation(2);
        RunUntil(() => guild.currExp == 1000);
        // Hall row 0 raises the guild and row 1 the welfare. Each is waited on until its level
        // label ends in 2 before the next tap.
        UICamera.Tap(hall.guildHallItems[0].btnUpGrade.gameObject);
        RunUntil(() => hall.guildHallItems[0].labelLevel.text.EndsWith("2"));
        UICamera.Tap(hall.guildHallItems[1].btnUpGrade.gameObject);
        RunUntil(() => hall.guildHallItems[1].labelLevel.text.EndsWith("2"));
        Assert.Equal(2, guild.grade);
        Assert.Equal(2, guild.guildWelfareGrade);
        // At welfare level 2 that row shows its max-level label.
        Assert.True(hall.guildHallItems[1].labelMaxLevel.gameObject.activeSelf);
        guild.ResetGuildInfo();
    }

    [Fact]
    public void TheOfflineGoldIsTakenOnceAndTheWelfareListShowsIt()
    {
        Role me = NewRole();
        long gold;
        lock (server.World)
        {
            // The role is last seen five minutes (5 × 60000 ms) ago, which the window is expected
            // to turn into 50 gold.
            me.LastSeen = World.Now - 5 * 60000;
            gold = me.Gold;
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        // The wait includes the per-minute offline setting, so the window computes from pushed
        // data.
        JoinGame(me, () => HKGameParam.guild_offline_minute_res > 0 && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildOfflineRewardsWindow offline = HKUIManager.GetInstance().OpenWindow<HKGuildOfflineRewardsWindow>(HKUIDefine.WindowType.GuildOfflineRewardsWindow);
        RunUntil(() => offline.labelCurrNum.text == "50");
        UICamera.Tap(offline.btnReceive.gameObject);
        RunUntil(() => offline.labelCurrNum.text == "0");
        // A second tap takes nothing: the progress stays at 50 of 600.
        UICamera.Tap(offline.btnReceive.gameObject);
        Assert.Equal("50/600", offline.labelProgress.text);

        HKGuildWelfareWindow welfare = HKUIManager.GetInstance().OpenWindow<HKGuildWelfareWindow>(HKUIDefine.WindowType.GuildWelfareWindow);
        RunUntil(() => welfare.m_wrap.getItemList().Count == 1);
        Assert.Equal("50", ((HKGuildWelfareItem)welfare.m_wrap.getItemList()[0]).labelRewardAllNum.text);
        lock (server.World)
        {
            // The world's gold rose once, by the 50 taken.
            Assert.Equal(gold + 50, me.Gold);
        }
        guild.ResetGuildInfo();
    }

    [Fact]
    public void AMemberAsksForASoulFromItsSoulListAndTakesItOnceAnotherGaveIt()
    {
        // Both roles are made with occupation 101.
        Role me = NewRole(occupation: 101), other = NewRole("b", "乙", 101);
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKMercenNetData souls = HKMercenNetData.GetInstance();
        // The login must push three souls of item 9601; taking the donation later makes four.
        JoinGame(me, () => souls.GetMercenHunNumForItemId(9601) == 3 && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildMercenDonationWindow window = HKUIManager.GetInstance().OpenWindow<HKGuildMercenDonationWindow>(HKUIDefine.WindowType.GuildMercenDonationWindow);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(window.btnRequestDonation.gameObject);
        HKMercenHunListWindow list = HKUIManager.GetInstance().GetWindow<HKMercenHunListWindow>(HKUIDefine.WindowType.MercenHunListWindow);
        // The soul list offers two souls. The one named 火枪手之魂 is chosen by its label text, and the
        // tap goes to the label's parent.
        Assert.Equal(2, list.grid.transform.childCount);
        UICamera.Tap(list.grid.GetComponentsInChildren<UILabel>().First(l => l.text == "火枪手之魂").transform.parent.gameObject);
        RunUntil(() => window.m_wrap.GetDataLength() == 1);
        UICamera.Tap(window.btnRequestDonation.gameObject);
        lock (server.World)
        {
            // Assert.Single requires exactly one request. Slot 2 holds the soul's item id; writing
            // the other role's id into slot 3 marks the request as given by that role.
            int[] request = Assert.Single(server.World.Guilds.Single().MercenRequests);
            Assert.Equal(9601, request[2]);
            request[3] = other.Id;
        }

        // The list is asked for again so the client sees the changed request and shows its take
        // button.
        HKRequestManager.getInstance().RequestGuildMercenHunList();
        var item = (HKGuildMercenDonationItem)window.m_wrap.getItemList()[0];
        RunUntil(() => item.btnReceive.gameObject.activeSelf);
        UICamera.Tap(item.btnReceive.gameObject);
        // Taking raises the count from 3 to 4 and removes the request from the list.
        RunUntil(() => souls.GetMercenHunNumForItemId(9601) == 4);
        Assert.Equal(0, window.m_wrap.GetDataLength());
        // The souls data is cleared with the guild, so later logins start from pushed counts.
        souls.m_mercenHunNetData.Clear();
        guild.ResetGuildInfo();
    }

    [Fact]
    public void AnotherMembersSoulRequestReachesTheOpenDonationWindow()
    {
        Role me = NewRole(), other = NewRole("b", "乙");
        // The other role leads the guild (place 0), and this role is a member (place 5).
        var mine = new Guild { Id = 1, Name = "星辰", Places = { [other.Id] = 0, [me.Id] = 5 } };
        lock (server.World)
        {
            server.World.Guilds.Add(mine);
        }
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        JoinGame(me, () => guild.guildId == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildMercenDonationWindow window = HKUIManager.GetInstance().OpenWindow<HKGuildMercenDonationWindow>(HKUIDefine.WindowType.GuildMercenDonationWindow);
        EngineLoop.RunFrame(0.033f);
        try
        {
            // The other member (a socket here) asks for a soul while the window is open.
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(other.Id));
                // After naming role "b" and its id, 104303 asks for soul 9601 while this role's
                // donation window is open.
                ChatTests.Send(stream, new Out(104303).Int(9601));
                RunUntil(() => window.m_wrap.GetDataLength() == 1);
            }
            var item = (HKGuildMercenDonationItem)window.m_wrap.getItemList()[0];
            Assert.Equal(other.Id, item.currData.roleId);
            // The request comes from another member, so the window shows no donation cooldown
            // label.
            Assert.False(window.labelDonationCD.gameObject.activeSelf);
        }
        finally
        {
            // Closes the window and resets the guild even if an assertion fails.
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.GuildMercenDonationWindow);
            guild.ResetGuildInfo();
        }
    }

    [Fact]
    public void TheGuildBossShowsItsStagesAndMakesItsTeamAndOpensTheResetOnlyAfterTheFirstStage()
    {
        Role me = NewRole(), other = NewRole("b", "乙");
        // Monster data is loaded only while the table is still empty, so repeated runs do not load
        // it twice.
        if (HKSpriteBaseModelManager.GetInstance().monsterDatas.Count == 0)
        {
            HKSpriteBaseModelManager.GetInstance().LoadAllMonsterData(null);
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKGuildBossConfigManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        HKTeamListNetData team = HKTeamListNetData.GetInstance();
        // The wait covers the team start flag, the open-time setting and the diamonds the reset
        // check reads later.
        JoinGame(me, () => team.GuildTeamIsStart && HKGameParam.lymj_open_over_time != null && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        HKRequestManager.getInstance().GuildCreate("星辰", 0);
        RunUntil(() => guild.guildId > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildTeamWindow window = HKUIManager.GetInstance().OpenWindow<HKGuildTeamWindow>(HKUIDefine.WindowType.GuildTeamWindow);
        HKGuildTeamBossWindow boss = window.guildBossObj;
        // Waits until the third stage's label is built; the first stage is the wolf, and the
        // second opens only after killing it.
        RunUntil(() => boss.items[2].labelLevel.text == "第3关");
        Assert.Equal("野狼", boss.items[0].labelBossName.text);
        Assert.Equal("击杀野狼后开启", boss.items[1].labelKillGetMes.text);
        // The login leaves two boss fights for the day.
        Assert.Equal(2, team.GuildTeamEnterLastNum);
        // With no stage passed yet, the reset tap opens no tips.
        UICamera.Tap(boss.btnResetLevel.gameObject);
        Assert.False(boss.resetLevelTips.gameObject.activeSelf);

        UICamera.Tap(boss.btnGoTeam.gameObject);
        HKTeamListWindow list = HKUIManager.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow);
        EngineLoop.RunFrame(0.033f);
        // Another role's 泰坦远征 team (type 1), made while the list is open, is not listed: the guild's team is its one row, -1.
        using (var client = new TcpClient("127.0.0.1", server.Port))
        {
            NetworkStream stream = client.GetStream();
            ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
            ChatTests.Send(stream, new Out(100004).Int(other.Id));
            // As role "b", 102801 with type 1 makes a team of that type; the wait confirms the
            // world holds it.
            ChatTests.Send(stream, new Out(102801).Byte(1));
            RunUntil(() => { lock (server.World) { return server.World.Teams.Count == 1; } });
            UICamera.Tap(list.btnCreate.gameObject);
            RunUntil(() => list.table.GetComponentsInChildren<HKTeamItem>().Any(i => i.teamID == team.myTeamID));
            // Only the guild team's row is listed, and its object is named -1.
            Assert.Equal(new[] { "-1" }, list.table.GetComponentsInChildren<HKTeamItem>().Select(i => i.name));
            // After 102804, the wait for a single team leaves only the guild team, whose type the
            // next check requires to be 2.
            ChatTests.Send(stream, new Out(102804));
            RunUntil(() => { lock (server.World) { return server.World.Teams.Count == 1; } });
        }
        lock (server.World)
        {
            Assert.Equal(2, server.World.Teams.Single().Type);
        }

        // The first stage passed (the guild's highest stage 2), the boss tab again: the reset shows the daily reset time and
        // its two costs, the server's settings (100 guild experience; 50 diamonds, more than the role has).
        lock (server.World)
        {
            // The world's highest stage is raised directly, and the boss tab is tapped again so
            // the client asks for it anew.
            server.World.Guilds.Single().BossMax = 2;
        }
        UICamera.Tap(window.toggleList.UIToggles[0].gameObject);
        RunUntil(() => team.guildHistoryMaxLevel == 2);
        UICamera.Tap(boss.btnResetLevel.gameObject);
        Assert.True(boss.resetLevelTips.gameObject.activeSelf);
        Assert.Equal("[7eadb8]每日 [2fdcd6]05:00[-] 重置后可挑战\n历史最高进度关卡的前一关", boss.resetLevelTips.label_leftDesc.text);
        Assert.Equal("[c7e8ef]100", boss.resetLevelTips.labelGuildExp.text);
        // The diamond cost shows in a different color from the experience cost, since 50 is more
        // than the role has.
        Assert.Equal("[aa1236]50", boss.resetLevelTips.labelDaimond.text);
        // The normal reset chosen and confirmed: shown, its guild experience taken.
        EngineLoop.RunFrame(0.033f);
        // The left choice is the normal reset. A confirm dialog follows its yes button, and its
        // parent object takes the tap.
        UICamera.Tap(boss.resetLevelTips.left);
        UICamera.Tap(boss.resetLevelTips.btnYes.gameObject);
        UICamera.Tap(((HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow))).confirmBtn.transform.parent.gameObject);
        RunUntil(() => boss.resetLevelTips.label_ResetType.text == "已正常重置");
        // The guild's experience after the reset's 100 is taken must read 870 in the client and
        // the world, with one reset counted.
        Assert.Equal(870, guild.currExp);
        lock (server.World)
        {
            Assert.Equal((1, 870), (server.World.Guilds.Single().BossReset, server.World.Guilds.Single().Exp));
        }
        // The team type goes back to 0 together with the team data, so later tests see no guild
        // team.
        team.teamType = 0;
        team.ClearData();
        guild.ResetGuildInfo();
    }
    // Right after the login (the boss window never opened), a member's tap on its leader's 公会邀请 link joins the guild boss
    // team: the login's fights left let it in.
    [Fact]
    public void AGuildBossInvitesLinkJoinsRightAfterTheLogin()
    {
        Role me = NewRole(), leader = NewRole("b", "乙");
        lock (server.World)
        {
            server.World.Guilds.Add(new Guild { Id = 1, Name = "星辰", Places = { [leader.Id] = 0, [me.Id] = 5 } });
        }
        HKSpriteManager.heroId = me.Id;
        HKTeamListNetData team = HKTeamListNetData.GetInstance();
        // The login alone must start the guild team state; the boss window is never opened before
        // the link.
        JoinGame(me, () => team.GuildTeamIsStart && HKGuildNetData.GetInstance().guildId == 1);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKChatWindow window = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
        // Anchoring on guild chat makes the invitation message land in this area's cached items.
        window.contactsUI.AnchorChannel(HKSocialDefine.ChatChannel.GuildChat);
        HKChatAreaUI area = window.contactsUI.chatAreaUI;
        try
        {
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(leader.Id));
                // As the leader, 102801 with type 2 makes the guild team; 101011 then posts a team
                // invitation on guild chat.
                ChatTests.Send(stream, new Out(102801).Byte(2));
                ChatTests.Send(stream, new Out(101011).Byte((int)HKSocialDefine.ChatChannel.GuildChat).Byte((int)HKSocialDefine.ChatType.TeamInvite));
                RunUntil(() => area.cacheItemList.Count == 1);
                UICamera.Tap(area.cacheItemList[0].contentLabel.gameObject);
                // Two heroes in the team show the join went through. The team id is the leader's
                // id as text, and the world lists the leader first.
                RunUntil(() => team.guildTeamHeroList.Count == 2);
                Assert.Equal(leader.Id.ToString(), team.myTeamID);
                lock (server.World)
                {
                    Assert.Equal(new[] { leader.Id, me.Id }, server.World.Teams.Single().Members);
                }
            }
        }
        finally
        {
            // Team, guild, chat and windows are all cleared even on failure, since they outlive
            // the test.
            team.teamType = 0;
            team.ClearData();
            HKGuildNetData.GetInstance().ResetGuildInfo();
            HKChatDataManager.GetInstance().ClearData();
            HKUIManager.GetInstance().closeAllWindow();
        }
    }

    // The day's last fight of the guild boss over (none left), the way back from its scene (101105 with the guild team window ->
    // -100005) opens the guild team window on its boss tab in the city, and its Back brings the city's menu again.
    [Fact]
    public void BackFromTheDaysLastBossFightTheBossTabOpensAndClosesToTheCitysMenu()
    {
        Role me = NewRole();
        lock (server.World)
        {
            // The guild stands at its third stage, which is also its highest, with 970 experience.
            server.World.Guilds.Add(new Guild { Id = 1, Name = "星辰", Exp = 970, BossLevel = 3, BossMax = 3, Places = { [me.Id] = 0 } });
            GuildHandlers.BossFightsLeft(me);
            // After BossFightsLeft runs for the role, its fight count is set to 2, the case the
            // test treats as the day's fights used up.
            me.GuildBossFights = 2;
        }
        HKGuildBossConfigManager.GetInstance().LoadAllData();
        HKUIManager ui = HKUIManager.GetInstance();
        try
        {
            JoinCity(me);
            RunUntil(() => HKTeamListNetData.GetInstance().GuildTeamIsStart && HKGuildNetData.GetInstance().guildId == 1);
            ui.GetWindow(HKUIDefine.WindowType.BlackWindow, true);
            // Asks to go back to the city with the guild team window as the one to open there.
            HKRequestManager.getInstance().reqinstanceGoCity(Vector3.zero, HKUIDefine.WindowType.GuildTeamWindow);
            PumpUntil(() => ui.IsOpen(HKUIDefine.WindowType.GuildTeamWindow), 15000, true);
            HKGuildTeamWindow window = ui.GetWindow<HKGuildTeamWindow>(HKUIDefine.WindowType.GuildTeamWindow);
            Assert.True(window.guildBossObj.gameObject.activeSelf);
            // The menu stays closed while the boss tab is up; the back button must bring back both
            // the menu and the main city.
            Assert.False(ui.IsOpen(HKUIDefine.WindowType.MenuWindow));
            EngineLoop.RunFrame(0.033f);
            UICamera.Tap(window.m_backButton.gameObject);
            RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.MenuWindow) && ui.IsOpen(HKUIDefine.WindowType.MainCity));
            Assert.True(ui.IsOpen(HKUIDefine.WindowType.MenuWindow));
            Assert.True(ui.IsOpen(HKUIDefine.WindowType.MainCity));
        }
        finally
        {
            // Clears the level hook, unloads assets, empties the property types and resets the
            // guild, so the next scene test starts clean.
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
            HKGuildNetData.GetInstance().ResetGuildInfo();
        }
    }
}
