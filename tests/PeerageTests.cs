using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The peerage from the hero's head: the rank's gift taken once, a rise paid by the title integral, and the next rise,
/// which the integral does not reach, not sent.
/// </summary>
public class PeerageTests : TestGame
{
    // The role joined as a 勋士 with 150 integral, and the peerage window opened over the common root.
    private HKUIPeerageWindow OpenThePeerage(Role me)
    {
        if (HKPeerageDataManager.GetInstance().Datas.Count == 0)
        {
            // From a fresh copy of the table, which the last load's rows would otherwise be filled again from.
            UnityEngine.Resources.UnloadUnusedAssets();
            HKPeerageDataManager.GetInstance().LoadAllData();
        }
        HKSpriteManager.heroId = me.Id;
        HKPeerageManager peerage = HKPeerageManager.GetInstance();
        peerage.ClearData();
        JoinGame(me, () => peerage.Data.currentLevel == 1 && peerage.HeroInteral == 150);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        return HKUIManager.GetInstance().OpenWindow<HKUIPeerageWindow>(HKUIDefine.WindowType.PeerageWindow);
    }

    [Fact]
    public void TheGiftIsTakenOnceAndTheIntegralPaysOneRiseButNotTheNext()
    {
        Role me = NewRole();
        HKUIPeerageWindow window = OpenThePeerage(me);
        HKPeerageManager peerage = HKPeerageManager.GetInstance();

        UICamera.Tap(window.currentCard.button.gameObject);
        RunUntil(() => peerage.Data.hasReceive);
        Assert.Equal("已领取", window.currentCard.button.GetComponentInChildren<UILabel>().text);
        UICamera.Tap(window.nextCard.button.gameObject);
        RunUntil(() => peerage.Data.currentLevel == 2);
        Assert.Equal("男爵", window.currentCard.TitleUiLabel.text);
        Assert.False(peerage.Data.hasReceive);

        UICamera.Tap(window.nextCard.button.gameObject);
        PumpUntil(() => false, 300, true);
        lock (server.World)
        {
            Assert.Equal((2, 1100L), (me.Peerage, me.Gold));
        }
    }

    // A new login clears the window's data (HKPeerageManager.ClearData); its next opening builds the ranks' list again.
    [Fact]
    public void TheRanksListIsBuiltAgainAfterTheDataIsCleared()
    {
        HKUIPeerageWindow window = OpenThePeerage(NewRole());
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PeerageWindow);
        window.ClearData();

        window = HKUIManager.GetInstance().OpenWindow<HKUIPeerageWindow>(HKUIDefine.WindowType.PeerageWindow);
        int first = HKPeerageDataManager.GetInstance().Datas.Keys.First();
        Assert.NotNull(window.GetRightUnit(first));
    }
}
