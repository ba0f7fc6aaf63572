using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Ranking, titles and the sign-in's stored days against the server stand-in: the level list holds the roles it
/// has, two titles are put on in turn (one shown, one for its stats), and a day signed before is still signed on joining.
/// </summary>
public class RankTests : TestGame
{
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
        Role other = NewRole("b", "乙");
        other.Level = 9;
        Role me = EnterGame(NewRole());
        HKRankingListWindow window = HKUIManager.GetInstance().OpenWindow<HKRankingListWindow>(HKUIDefine.WindowType.RankingListWindow);
        RunUntil(() => window.scrollContent.GetDataLength() == 2);
        Assert.Equal(new[] { "乙", "甲" }, window.scrollContent.getItemList().Select(i => ((HKRankingListItem)i).playerNameLabel.text));
        Assert.Equal("2", window.myRankLabel.text);

        UICamera.Tap(window.rankMercen);
        RunUntil(() => window.currRankType == HKRankingListDefine.Type.Mercen);
        Assert.Equal("暂未上榜", window.myRankLabel.text);
        Assert.True(window.noDataLabel.gameObject.activeSelf);
    }

    [Fact]
    public void TwoTitlesArePutOnInTurnAndOneNotHeldOffersNoButtons()
    {
        if (HKTitleDataManager.GetInstance().Datas.Count == 0)
        {
            HKTitleDataManager.GetInstance().LoadAllData();
        }
        Role me = EnterGame(NewRole());
        HKTitleManager titles = HKTitleManager.GetInstance();
        HKUITitleSettingWindow window = HKUIManager.GetInstance().OpenWindow<HKUITitleSettingWindow>(HKUIDefine.WindowType.TitleSettingWindow);
        try
        {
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

            UICamera.Tap(titles.data.getUnit(3).UiUnit.gameObject);
            Assert.False(window.SettingButton[0].gameObject.activeSelf);
            Assert.False(window.SettingButton[1].gameObject.activeSelf);
        }
        finally
        {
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
        Table_SignInModel today = HKSigninManager.GetInstance().GetSignInDataByMonthAndDay(DateTime.Now.Month, DateTime.Now.Day);
        Role me = NewRole();
        me.Signed.Add(today.id);
        EnterGame(me);
        Assert.True(HKSignInDataManager.GetInstance().GetCurrDayState());
        Assert.Equal((int)HKDataDefine.HKSignInState.HasSinIn, HKSignInDataManager.GetInstance().SignInDayDict[today.day].state);
    }
}
