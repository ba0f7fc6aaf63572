using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The ladder from its window: the ranks show the role above, a challenge pays the vigor, the hero's copy sent into the
/// ladder scene beats the rival's and breaks its core, the win takes its rank and leads back to the city, and with the
/// vigor short the next challenge is not asked for.
/// </summary>
public class LadderTests : TestGame
{
    [Fact]
    public void AChallengePaysTheVigorTheRivalCoreFallsTheWinTakesTheRankThenTheNextIsRefused()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole();
        me.Vigor = 10;
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKLadderWindow window = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
            HKLadderItem first = window.rankingList[0];
            RunUntil(() => first.data != null && first.fightBtn.gameObject.activeSelf && first.nameLabel.text != "");
            Assert.Equal("乙", first.nameLabel.text);
            Assert.Equal(2, HKLadderDataManager.GetInstance().myRank);

            UICamera.Tap(first.fightBtn.gameObject);
            PumpUntil(() => HKLadderManager.isStart, 20000, true);
            Assert.Equal(0, (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor);
            UICamera.Tap(GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/LadderSceneUIWindow(Clone)/Bottom/Layout/EmployeeItem(Clone)"));
            // The game's frames without waiting for the clock until a core falls (about a minute of game), then the grade.
            for (int frame = 0; frame < 30 * 300 && HKLadderManager.isStart; frame++)
            {
                HKNetManager.GetInstance().Update();
                EngineLoop.RunFrame(1f / 30);
            }
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 20000, true);
            var grade = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow);
            Assert.Equal(1, HKLadderDataManager.GetInstance().myRank);
            // The win's diamonds, honour and integral, as its grade reports them, are the role's.
            HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
            RunUntil(() => hero.GetAllDiamond() == 70);
            Assert.Equal((70, 30, 160), (hero.GetAllDiamond(), (int)hero.currHonor, (int)hero.currTitleIntegral));
            UICamera.Tap(grade.m_backMainCityButton);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            // The way back opens the ladder's window alone, the city's windows closed; its Back opens the arena's
            // window over it, which closes it, and that one's Return brings the city's windows back.
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.LadderWindow), 5000, true);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow).backBtn.gameObject);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.LadderWindow));
            UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChangWindow).transform.Find("Return").gameObject);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MenuWindow));
            Assert.True(new[] { HKUIDefine.WindowType.MainCity, HKUIDefine.WindowType.MenuWindow, HKUIDefine.WindowType.MainHeroInfo }
                .All(HKUIManager.GetInstance().IsOpen));

            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            window = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
            RunUntil(() => window.rankingList[0].data != null);
            // The log (its button) tells the win that took rank 1 and the role's own challenge.
            UICamera.Tap(window.logBtn.gameObject);
            RunUntil(() => window.battleLog.myLogItemList[0].logLabel.text != "");
            Assert.Equal("[7eadb8][c7e8ef]甲[-]战胜了[c7e8ef]乙[-]，夺得了第[2fdcd6]1[-]名。[-]", window.battleLog.top3LogItemList[0].logLabel.text);
            Assert.Equal("[7eadb8]你挑战[c7e8ef]乙[-],你[2fdcd6]胜利[-]了，排名提升至[2fdcd6]1[-]名[-]", window.battleLog.myLogItemList[0].logLabel.text);
            Assert.Equal("", window.battleLog.myLogItemList[1].logLabel.text);
            UICamera.Tap(window.rankingList.First(o => o.fightBtn.gameObject.activeSelf).fightBtn.gameObject);
            PumpUntil(() => false, 300, true);
            lock (server.World)
            {
                Assert.Equal(new[] { me.Id }, server.World.Ladder.Take(1));
                Assert.Equal(0, me.Vigor);
                Assert.Equal(0, me.LadderRival);
            }
        }
        finally
        {
            // The core's fall turns the monsters' AI off for the game.
            HKAi_Behavior.MonsterAi = true;
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void TheRivalsLayoutMercenariesShowInTheFightInfoAndJoinItsGroup()
    {
        Role other = NewRole("b", "乙", 0);
        other.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 2, 0, 0, 0 });
        other.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
        // Its layout: {place, mercenary id}.
        other.Layout = new List<int[]> { new[] { 1, 2 }, new[] { 2, 1 } };
        Role me = NewRole();
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKLadderWindow window = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
            HKLadderItem first = window.rankingList[0];
            RunUntil(() => first.data != null && first.nameLabel.text == "乙");
            UICamera.Tap(first.lookBtn.gameObject);
            RunUntil(() => window.fightInfo.employeeCountLabel2.text != "");
            Assert.Equal("[c7e8ef]对手阵容   2  [2fdcd6]/[-]  5[-]", window.fightInfo.employeeCountLabel2.text);
            Assert.Equal(new[] { ("冰法师", "[c7e8ef]1[-]"), ("火枪手", "[c7e8ef]2[-]") },
                window.fightInfo.employeeItemList2.Take(2).Select(i => (i.nameLabel.text, i.levelLabel.text)));
            // Their stats (the table's, grown once by the halo or the level) in the rival's group.
            var mercens = HKLadderDataManager.GetInstance().rivalEmployeeLayoutList.Where(v => v.type == EmployeeType.Mercen).ToList();
            Assert.Equal(new[] { (1002, 1000, 100, 40), (1001, 1000, 100, 40) },
                mercens.Select(v => (v.mercenData.configId, v.mercenData.hp, v.mercenData.attack, v.mercenData.defense)).OrderByDescending(v => v.Item1));
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
