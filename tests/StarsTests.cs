using GameServer;
using Xunit;

/// <summary>
/// The chapter's star boxes against the server stand-in: the three stars won in instance 4001 come at login (-101103),
/// the box they reach is taken once (101115 → -101115) with its gold, and the box needing six stays out of reach.
/// </summary>
public class StarsTests : TestGame
{
    [Fact]
    public void ThreeStarsTakeTheFirstBoxOnceAndNotTheSecond()
    {
        Role me = NewRole();
        me.Grades[4001] = 3;
        long gold = me.Gold;
        HKInstanceModelManager.GetInstance().ReLoadAllData();
        HKInstanceStarBoxDataManager.GetInstance().ReLoadAllData();
        var boxes = HKInstanceStarsBoxNetDataManager.GetInstance();
        try
        {
            JoinGame(me, () => HKChapterDataManager.GetInstance().GetStarsByChapterId(1) == 3);
            Assert.Equal(-1, boxes.WhetherGetRewardById(102));
            Assert.Equal(101, boxes.WhetherGetRewardById(101));
            HKRequestManager.getInstance().GetInstanceStarsBox(101);
            RunUntil(() => boxes.HasGetReward(101));
            Assert.Equal(0, boxes.WhetherGetRewardById(101));
            Assert.Equal(gold + 1000, me.Gold);
        }
        finally
        {
            boxes.ClearData();
            HKChapterDataManager.GetInstance().ClearData();
        }
    }
}
