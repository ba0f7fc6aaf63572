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
}
