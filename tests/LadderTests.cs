using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The ladder from its window: the ranks show the role above, a challenge pays the vigor, a win takes its rank, and with
/// the vigor spent the next challenge is not asked for.
/// </summary>
public class LadderTests : TestGame
{
    [Fact]
    public void AChallengePaysTheVigorAWinTakesTheRankThenTheNextIsRefused()
    {
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        NewRole("b", "乙", 0);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKLadderWindow window = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
        HKLadderItem first = window.rankingList[0];
        RunUntil(() => first.data != null && first.fightBtn.gameObject.activeSelf);
        Assert.Equal("乙", first.nameLabel.text);
        Assert.Equal(2, HKLadderDataManager.GetInstance().myRank);

        UICamera.Tap(first.fightBtn.gameObject);
        RunUntil(() => (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 0);
        HKRequestManager.getInstance().SendLadderFightResult(2);
        PumpUntil(() => { lock (server.World) { return server.World.Ladder.First() == me.Id; } }, 5000, true);

        UICamera.Tap(first.fightBtn.gameObject);
        PumpUntil(() => false, 300, true);
        lock (server.World)
        {
            Assert.Equal(new[] { me.Id }, server.World.Ladder.Take(1));
            Assert.Equal(0, me.LadderVigor);
            Assert.Equal(0, me.LadderRival);
        }
    }
}
