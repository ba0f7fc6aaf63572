using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The activity window against the server stand-in: the tabs pushed on joining, a tab's rows asked for on opening,
/// two reached rows claimed by their buttons (the money credited, the rows shown done) and one not reached offering none.
/// </summary>
public class ActivityTests : TestGame
{
    [Fact]
    public void TwoReachedRowsAreClaimedAndOneNotReachedOffersNoButton()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKActivityDataManager data = HKActivityDataManager.GetInstance();
        JoinGame(me, () => data.fanliDict.Count > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKActivityWindow.winStyle = 2;
        try
        {
            HKActivityWindow window = HKUIManager.GetInstance().OpenWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow);
            RunUntil(() => window.cacheItemList.Count == 3);
            long gold = me.Gold;
            for (int i = 0; i < 2; i++)
            {
                HKActivityItem item = window.cacheItemList.First(c => c.getBtn.gameObject.activeSelf);
                UICamera.Tap(item.getBtn.gameObject);
                RunUntil(() => item.vo.isComplete);
            }
            Assert.Equal(new[] { "未完成", "已完成", "已完成" }, window.cacheItemList.Select(c => c.stateLabel.text));
            Assert.DoesNotContain(window.cacheItemList, c => c.getBtn.gameObject.activeSelf);
            lock (server.World)
            {
                Assert.Equal(gold + 1000, me.Gold);
                Assert.Equal(new[] { 501, 502 }, me.ActivityClaimed.OrderBy(id => id));
            }
        }
        finally
        {
            HKActivityWindow.winStyle = 1;
        }
    }

    // The promotion the server pushes on joining is the window that open_recommend_win lists: closing the activity
    // window brings it up with its monster, and closing it empties the list.
    [Fact]
    public void ThePushedPromotionShowsItsModelWhenTheActivityWindowClosesAndCloses()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKActivityDataManager data = HKActivityDataManager.GetInstance();
        data.ClearData();
        server.World.Promotion = true;
        if (HKSpriteBaseModelManager.GetInstance().monsterDatas.Count == 0)
        {
            HKSpriteBaseModelManager.GetInstance().LoadAllMonsterData(null);
        }
        JoinGame(me, () => data.innerAD_isOpen && HKGameParam.open_recommend_win != null);
        HKUIManager ui = HKUIManager.GetInstance();
        ui.OpenRoot(HKUIDefine.RootType.CommonUI);
        new GameObject("SpriteUIList");
        // Closed once its rows came: their answer stops the manager's coroutines, a pending recommendation's too.
        HKActivityWindow window = ui.OpenWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow);
        RunUntil(() => window.cacheItemList.Count == 2);
        ui.CloseWindow(HKUIDefine.WindowType.ActivityWindow);
        HKUIInnerAdWndow ad = null;
        RunUntil(() => (ad = ui.GetWindow<HKUIInnerAdWndow>(HKUIDefine.WindowType.InnerAdWindow, false)) != null && ad.showObj != null);
        Assert.Equal("新的对手已出现", ad.TitleUilabel.text);
        Assert.Same(ad.ModelRoot[0].transform, ad.showObj.transform.parent);

        UICamera.Tap(ad.transform.Find("Close").gameObject);
        RunUntil(() => data.recommendWinList.Count == 0);
        Assert.False(ad.gameObject.activeInHierarchy);
        HKGameParam.open_recommend_win = null;
    }

    // The download window shows its tab's reward; once the scenes were downloaded (the flag the city's download leaves),
    // its OK claims the reward, and a second OK is not paid again.
    [Fact]
    public void TheDownloadRewardIsShownAndPaidOnceAfterTheDownload()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKActivityDataManager.GetInstance().IsOpen_DownloadResource());
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        string flag = HKFileHelper.GetLocalPath() + "/IsOpenDownloadScene.szw";
        File.WriteAllText(flag, "opendownloadscene");
        try
        {
            for (int i = 0; i < 2; i++)
            {
                HKDownloadResourceWindow window = HKUIManager.GetInstance().OpenWindow<HKDownloadResourceWindow>(HKUIDefine.WindowType.DownloadResourceWindow);
                RunUntil(() => window.grid.transform.childCount == 2);
                Assert.Equal("[c7e8ef]500", window.grid.transform.GetChild(0).GetComponent<HKRewardItem>().numLabel.text);
                UICamera.Tap(window.OkBtn.gameObject);
                PumpUntil(() => false, 300, true);
            }
            lock (server.World)
            {
                Assert.Equal((1500L, 70), (me.Gold, me.Diamond));
            }
        }
        finally
        {
            File.Delete(flag);
        }
    }

    // The rebate pack pushed on joining, paid (only a test sets that): its window shows the three items and 领取, whose
    // tap puts them into the bag and leaves the pack taken (state 2).
    [Fact]
    public void APaidRebatePackIsTakenIntoTheBag()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKRechargeDefine.YhlbData data = HKRechargeManager.GetInstance().mYhlbData;
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        int[] Counts() => new[] { 30001, 30002, 30003 }.Select(m => me.Bag.Where(i => i.Model == m).Sum(i => i.Count)).ToArray();
        int[] before = Counts();
        ShopHandlers.Paid = true;
        try
        {
            JoinGame(me, () => data.YhlbState == 1);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKUIYhlbWindow window = HKUIManager.GetInstance().OpenWindow<HKUIYhlbWindow>(HKUIDefine.WindowType.YhlbWindow);
            RunUntil(() => window.ButtonTitle.text != "");
            Assert.Equal(("领取", "5"), (window.ButtonTitle.text, window.HKMaterialItems[1].NumUiLabel.text));
            UICamera.Tap(window.transform.Find("Buy").gameObject);
            RunUntil(() => data.YhlbState == 2);
            lock (server.World)
            {
                Assert.True(me.YhlbTaken);
                Assert.Equal(new[] { before[0] + 10, before[1] + 5, before[2] + 2 }, Counts());
            }
        }
        finally
        {
            ShopHandlers.Paid = false;
        }
    }

    // 活动中心 in 我要变强: the activity entries, one above the hero's level without a way in; an entry's button opens its
    // window in its place, and closing that brings 变强 back (the join source window, JoinActiveCenter).
    [Fact]
    public void AnActivityCenterEntryOpensItsWindowAndClosingItReopensTheCenter()
    {
        HKUIManager ui = HKUIManager.GetInstance();
        HKMoreStrongWindow window = OpenMoreStrong();
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(window.m_leftLayer.transform.Find("Table/HuoDong").gameObject);
        HKMoreStrongMenuDetailsItem[] entries = window.m_rightLayer.GetComponentsInChildren<HKMoreStrongMenuDetailsItem>();
        Assert.Equal(new[] { "沐浴圣光", "世界Boss", "天梯" }, entries.Select(e => e.m_nameLabel.text));
        Assert.False(entries[2].m_gotoButton.gameObject.activeSelf);
        EngineLoop.RunFrame(0.02f);
        UICamera.Tap(entries[1].m_gotoButton.gameObject);
        RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.WorldBossWindow));
        Assert.False(window.gameObject.activeSelf);
        ui.CloseWindow(HKUIDefine.WindowType.WorldBossWindow);
        Assert.True(window.gameObject.activeSelf);
    }

    // A liveness row's join button opens its activity's window in its place, and closing that brings the liveness window
    // back (the join source window, JoinActiveRecommend); the guild altar's row opens nothing for a role without a guild.
    [Fact]
    public void ALivenessRowsJoinOpensItsWindowAndClosingItReopensTheRecommendation()
    {
        HKLiveNessDataManager.GetInstance().LoadAllData(null);
        HKLiveNessBoxDataManager.GetInstance().LoadAllData(null);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKSpriteManager.GetInstance().Hero != null && HKSpriteManager.GetInstance().Hero.Data.level == 1);
        HKUIManager ui = HKUIManager.GetInstance();
        ui.OpenRoot(HKUIDefine.RootType.CommonUI);
        HKLiveNessWindow window = ui.OpenWindow<HKLiveNessWindow>(HKUIDefine.WindowType.LiveNessWindow);
        EngineLoop.RunFrame(0.02f);
        HKLiveNessScrollItem Row(string name) => window.m_advenceListContent.getItemList().Cast<HKLiveNessScrollItem>().First(r => r.m_livenNessModel.name_i18n == name);
        UICamera.Tap(Row("公会祭坛").m_joinLiveNessButton.gameObject);
        Assert.False(ui.IsOpen(HKUIDefine.WindowType.GuildAltarWindow));
        UICamera.Tap(Row("世界Boss").m_joinLiveNessButton.gameObject);
        RunUntil(() => ui.IsOpen(HKUIDefine.WindowType.WorldBossWindow));
        Assert.False(window.gameObject.activeSelf);
        ui.CloseWindow(HKUIDefine.WindowType.WorldBossWindow);
        Assert.True(window.gameObject.activeSelf);
    }

    // The welfare window's growth fund shows the fund's description on its first refresh.
    [Fact]
    public void TheGrowthFundShowsItsDescription()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKActivityDataManager.GetInstance().welfareDict.Count > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKActivityWindow window = HKUIManager.GetInstance().OpenWindow<HKActivityWindow>(HKUIDefine.WindowType.ActivityWindow);
        RunUntil(() => window.cacheItemList.Count == 2);
        Assert.True(window.descLabel.gameObject.activeSelf);
        Assert.Equal("购买成长基金, 等级达到即可领取钻石", window.descLabel.text);
    }
}
