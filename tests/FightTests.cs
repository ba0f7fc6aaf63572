using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero's death in the hard branch instance 4102, at the teeth of its wolves (their table skill, cast by their AI),
/// tells the server (101113) and opens the revive window, whose revive (101109 → its 10 diamonds paid, -101109) brings it
/// back at full health; the second death offers no revive, and its back button returns to the city (101105). Its wolves
/// grow with the hero's level by their row of the trial's growth table.
/// </summary>
public class FightTests : TestGame
{
    [Fact]
    public void TheHeroRevivesOnceThenItsSecondDeathLeadsBackToTheCity()
    {
        Role me = NewRole(occupation: 0);
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4102, 1102);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.FightButton), 20000, true);

            // The idle hero killed by the wolves: 101113 to the server, the revive window with its cost (the server's
            // instance_reborm_diamond); its revive takes those diamonds and brings the hero back at full health.
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            Func<HKUIRebornWindow> reborn = () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.RebornWindow)
                ? HKUIManager.GetInstance().GetWindow<HKUIRebornWindow>(HKUIDefine.WindowType.RebornWindow) : null;
            PumpUntil(() => reborn() != null && me.Deaths == 1, 90000, true);
            Assert.Equal(1, me.Deaths);
            Assert.True(reborn().rebornBtn.activeSelf);
            Assert.Equal("10", reborn().expenDiamondLabel.text);
            int diamonds = hero.Data.GetAllDiamond();
            UICamera.Tap(reborn().rebornBtn);
            PumpUntil(() => reborn() == null, 10000, true);
            Assert.Equal(diamonds - 10, hero.Data.GetAllDiamond());
            Assert.False(hero.IsDead());
            Assert.Equal((int)hero.Data.hp_max, (int)hero.Data.hp);

            // The second death offers no revive; back leaves the instance for the city.
            hero.Data.hp = 0;
            hero.Dead();
            PumpUntil(() => reborn() != null, 10000, true);
            Assert.False(reborn().rebornBtn.activeSelf);
            Assert.Equal("复活次数用尽,战利品被怪物夺回了,请提高实力后再挑战。", reborn().tipTitleLabel.text);
            UICamera.Tap(reborn().btnBack.gameObject);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity));
            Assert.Equal(0, me.Instance);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The easy card 4101 entered for its 5 energy (cost_physical, -100401) and timed out (its level's 300 s, maintain_minute)
    // opens the time-out window with the 5; Again leaves the level (101102) and asks for it again (101108 → the energy taken,
    // -101108), which loads it afresh.
    [Fact]
    public void ATimedOutInstanceIsTriedAgainForItsEnergy()
    {
        Role me = NewRole(occupation: 0);
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4101, 1101);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2, 20000, true);
            Assert.Equal(95, (int)HKSpriteManager.GetInstance().Hero.Data.energy);
            // Its own stage 1101, whose name the header shows.
            UILabel sceneName = HKUIManager.GetInstance().GetWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo).sceneNameLabel;
            RunUntil(() => sceneName.text != "");
            Assert.Equal("荒野狼穴", sceneName.text);
            HKGuanQiaPlay.Instance.data.PassTime = 299;
            Func<HKTimeOutWindow> timeOut = () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.TimeOutWindow)
                ? HKUIManager.GetInstance().GetWindow<HKTimeOutWindow>(HKUIDefine.WindowType.TimeOutWindow) : null;
            PumpUntil(() => timeOut() != null, 10000, true);
            Assert.Equal("5", timeOut().expendLabel.text);
            var wolves = HKSpriteManager.GetInstance().monsters.Values.ToList();
            // Its buttons are wired at its first frame.
            int frame = Time.frameCount;
            RunUntil(() => Time.frameCount > frame + 1);
            UICamera.Tap(timeOut().againBtn.gameObject);
            PumpUntil(() => me.Energy == 90 && HKSpriteManager.GetInstance().monsters.Count == 2
                && !HKSpriteManager.GetInstance().monsters.Values.Intersect(wolves).Any(), 20000, true);
            Assert.Equal(90, (int)HKSpriteManager.GetInstance().Hero.Data.energy);
            Assert.Equal(2, HKSpriteManager.GetInstance().monsters.Count);
            Assert.True(HKGuanQiaPlay.Instance.data.PassTime < 299);
            Assert.Equal(4101, me.Instance);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void TheHardCardsWolvesGrowWithTheHerosLevel()
    {
        Role me = NewRole(occupation: 0);
        me.Level = 10;
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4102, 1102);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2, 20000, true);
            // 野狼's 80 health and 20 attack at level 10: 9 x (10 / 5) x its row's 8 and 1 more.
            Assert.All(HKSpriteManager.GetInstance().monsters.Values, wolf => Assert.Equal((10, 224, 38), ((int)wolf.Data.level, (int)wolf.Data.hp_max, (int)wolf.Data.attack)));
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
