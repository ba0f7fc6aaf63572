using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Ranking, titles and the sign-in's stored days against the server stand-in: the level list holds the roles it
/// has, another role's details show its own, two titles are put on in turn (one shown, one for its stats), and a day signed
/// before is still signed on joining.
/// </summary>
public class RankTests : TestGame
{
    /// <summary>
    /// Sets the hero id before joining so the client takes this role as its own hero. The join
    /// waits until the sign-in day dictionary has arrived, so later sign-in checks can read it. The
    /// CommonUI root is opened before any test opens a window.
    /// </summary>
    private Role EnterGame(Role me)
    {
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSignInDataManager.GetInstance().SignInDayDict != null);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        return me;
    }

    [Fact]
    public void TheLevelListHoldsTheRolesByLevelAndAnEmptyListShowsNoRank()
    {
        // Level 9 is set before the joining role exists, so the level list ranks 乙 above the new
        // role 甲 and the role's own rank reads "2".
        Role other = NewRole("b", "乙");
        other.Level = 9;
        Role me = EnterGame(NewRole());
        HKRankingListWindow window = HKUIManager.GetInstance().OpenWindow<HKRankingListWindow>(HKUIDefine.WindowType.RankingListWindow);
        // The list fills from a server reply, so the test waits for both rows before reading them.
        RunUntil(() => window.scrollContent.GetDataLength() == 2);
        Assert.Equal(new[] { "乙", "甲" }, window.scrollContent.getItemList().Select(i => ((HKRankingListItem)i).playerNameLabel.text));
        Assert.Equal("2", window.myRankLabel.text);

        // Neither role has mercenaries here, so the mercenary list is empty: no own rank and the
        // no-data label shown.
        UICamera.Tap(window.rankMercen);
        RunUntil(() => window.currRankType == HKRankingListDefine.Type.Mercen);
        Assert.Equal("暂未上榜", window.myRankLabel.text);
        Assert.True(window.noDataLabel.gameObject.activeSelf);
    }

    /// <summary>The mercenary list holds the roles' mercenaries, each under its owner, by their stats' power (a level counts, not
    /// the star alone); the guild list the guilds, each under its leader, with the role's place by its guild.</summary>
    [Fact]
    public void TheMercenaryAndGuildListsHoldTheRolesMercenariesAndTheirGuilds()
    {
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        Role other = NewRole("b", "乙");
        Role me = NewRole();
        // The server runs alongside the client, so its world is changed and read only under this
        // lock, as throughout these tests.
        lock (server.World)
        {
            other.Mercens.Add(new[] { 1, 1001, 0, 2, 0, 0, 1, 0, 0, 0 });
            other.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 4, 0, 0, 0 });
            // Both roles hold places in the one guild, and its leader shows as 乙. The joining
            // role's place by guild is therefore rank 1.
            server.World.Guilds.Add(new Guild { Id = 1, Name = "星辰", Grade = 2, Places = { [other.Id] = 0, [me.Id] = 5 } });
        }
        EnterGame(me);
        HKRankingListWindow window = HKUIManager.GetInstance().OpenWindow<HKRankingListWindow>(HKUIDefine.WindowType.RankingListWindow);
        UICamera.Tap(window.rankMercen);
        RunUntil(() => window.currRankType == HKRankingListDefine.Type.Mercen);
        // Rows come in descending power, 720 before 540, each under its owner's name.
        Assert.Equal(new[] { ("[5e7479]冰法师[-]", "乙", "720"), ("[5e7479]火枪手[-]", "乙", "540") }, window.scrollContent.getItemList()
            .Cast<HKRankingListItem>().Select(i => (i.mercenNameLabel.text, i.mercenOwnerNameLabel.text, i.mercenGsLabel.text)));
        Assert.Equal("暂未上榜", window.myRankLabel.text);

        UICamera.Tap(window.rankGroup);
        RunUntil(() => window.currRankType == HKRankingListDefine.Type.Group);
        HKRankingListItem row = window.scrollContent.getItemList().Cast<HKRankingListItem>().Single();
        Assert.Equal(("星辰", "2", "乙"), (row.guildNameLabel.text, row.guildLevelLabel.text, row.guildLeaderNameLabel.text));
        Assert.Equal("1", window.myRankLabel.text);
    }

    /// <summary>Another role's details (101900): its soul time, its chest in the chest slot, its weapon's tip with the base and
    /// magic properties, its chest's tip with no magic rows.</summary>
    [Fact]
    public void AnotherRolesDetailsShowItsSoulTimeItsChestAndItsWeaponsProperties()
    {
        Role other = NewRole("b", "乙", 0);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        EnterGame(NewRole());
        // The details are requested directly rather than through a tap, and the test waits for the
        // reply to open the window.
        HKRequestManager.getInstance().reqOtherHeroInfoData(other.Id);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.OtherHeroDetailInfo));
        var details = HKUIManager.GetInstance().GetWindow<HKOtherHeroDetailInfoWindow>(HKUIDefine.WindowType.OtherHeroDetailInfo);
        Assert.Equal("10", details.heroProperty.max_soul.text);
        Assert.Equal(10201, details.heroEquip.xiongjia.GetComponent<HKEquipViewL>().data.itemModelId);
        UICamera.Tap(details.heroEquip.wuqi);
        // The same tip window is reused by the chest tap below, so its rows are re-read after that
        // tap.
        var tip = HKUIManager.GetInstance().GetWindow<HKOtherHeroItemTip>(HKUIDefine.WindowType.OtheroHeroEquipItemTipWindow);
        Assert.Equal(("攻击", "20"), (tip.Property_title[0].text, tip.Property_value[0].text));
        Assert.Equal(new[] { "攻击 12", "防御 5" }, tip.Magic_title.Take(2).Select((t, i) => t.text + " " + tip.Magic_value[i].text));

        // The chest has no magic properties: its tip shows no magic rows.
        UICamera.Tap(details.heroEquip.xiongjia);
        Assert.Equal(("防御", "10"), (tip.Property_title[0].text, tip.Property_value[0].text));
        Assert.DoesNotContain(tip.Magic_title, t => t.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TwoTitlesArePutOnInTurnAndOneNotHeldOffersNoButtons()
    {
        // The title data lives in a shared singleton, so it is loaded only when an earlier test
        // has not already done so.
        if (HKTitleDataManager.GetInstance().Datas.Count == 0)
        {
            HKTitleDataManager.GetInstance().LoadAllData();
        }
        Role me = EnterGame(NewRole());
        HKTitleManager titles = HKTitleManager.GetInstance();
        HKUITitleSettingWindow window = HKUIManager.GetInstance().OpenWindow<HKUITitleSettingWindow>(HKUIDefine.WindowType.TitleSettingWindow);
        try
        {
            // The window opens on title 2. Setting it shown and then choosing title 1 for stats
            // leaves the server with Title 1 and ShownTitle 2.
            Assert.Equal(2, window.viewUnit.id);
            window.OnSettingShow();
            RunUntil(() => titles.data.CurrentShowTitleID == 2);
            UICamera.Tap(titles.data.getUnit(1).UiUnit.gameObject);
            window.OnSettingProperty();
            RunUntil(() => titles.data.CurrentPropertyID == 1);
            Assert.Equal("属性", titles.data.getUnit(1).UiUnit.HasSetting.text);
            Assert.Equal("显示", titles.data.getUnit(2).UiUnit.HasSetting.text);
            lock (server.World)
            {
                Assert.Equal((1, 2), (me.Title, me.ShownTitle));
            }

            // Title 3 is not held, so selecting it hides both setting buttons.
            UICamera.Tap(titles.data.getUnit(3).UiUnit.gameObject);
            Assert.False(window.SettingButton[0].gameObject.activeSelf);
            Assert.False(window.SettingButton[1].gameObject.activeSelf);
        }
        finally
        {
            // The static current unit is cleared even on failure, so a later test does not start
            // with this test's selection.
            HKUITitleUnit.current = null;
        }
    }

    [Fact]
    public void ADaySignedBeforeIsStillSignedOnJoining()
    {
        if (HKSigninManager.GetInstance().IdData.Count == 0)
        {
            HKSigninManager.GetInstance().LoadAllData(null);
        }
        // Today's row is looked up by the current month and day. Its id is stored in the role
        // before joining, so the join reply reports that day as signed.
        Table_SignInModel today = HKSigninManager.GetInstance().GetSignInDataByMonthAndDay(DateTime.Now.Month, DateTime.Now.Day);
        Role me = NewRole();
        me.Signed.Add(today.id);
        EnterGame(me);
        Assert.True(HKSignInDataManager.GetInstance().GetCurrDayState());
        Assert.Equal((int)HKDataDefine.HKSignInState.HasSinIn, HKSignInDataManager.GetInstance().SignInDayDict[today.day].state);
    }

    // Today's sign-in gives its sign.json row's gold.
    [Fact]
    public void TodaysSignInGivesItsRowsGold()
    {
        if (HKSigninManager.GetInstance().IdData.Count == 0)
        {
            HKSigninManager.GetInstance().LoadAllData(null);
        }
        Table_SignInModel today = HKSigninManager.GetInstance().GetSignInDataByMonthAndDay(DateTime.Now.Month, DateTime.Now.Day);
        Role me = NewRole();
        EnterGame(me);
        var hero = HKSpriteManager.GetInstance().Hero.Data;
        // The test waits for the client's gold to match the server's before taking the baseline,
        // so a late sync is not mistaken for the reward.
        RunUntil(() => hero.gold == me.Gold);
        int gold = hero.gold;
        HKRequestManager.getInstance().reqDoSign((short)today.id);
        // It waits for any change and then checks the exact amount. For example, a baseline of
        // 1000 with a reward_gold of 50 must become 1050.
        RunUntil(() => hero.gold != gold);
        Assert.Equal(gold + today.reward_gold, (int)hero.gold);
    }
}
