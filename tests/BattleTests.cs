using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle in an instance against the server stand-in: 101101 opens instance 4001, its level loads with the example's
/// scene objects, the start trap brings two wolves, a 暗影 hero's skill cast from the fight buttons (100902 → -100902)
/// hurts them, and their death wins the level: graded on leaving (101102) with its gold sent (-100401), shown in the grade
/// window, and back to the city (101105).
/// </summary>
public class BattleTests : TestGame
{
    [Fact]
    public void TheStartTrapBringsTwoWolvesWhoseDeathGradesTheWinAndLeadsBack()
    {
        Role me = NewRole(occupation: 100);
        NewRole("b", "乙").PassTimes[4001] = 300;
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4001, 1001);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2, 20000, true);
            var wolves = HKSpriteManager.GetInstance().monsters.Values.ToList();
            Assert.Equal("HKInstance_C1S1", Application.loadedLevelName);
            Assert.Equal(new[] { 50001, 50001 }, wolves.Select(w => w.Data.id));
            int hp = wolves.Sum(w => (int)w.Data.hp);
            // The header, restyled for the stage half a second after its load, shows its stars, read from its instance_stars row.
            GameObject stars = HKUIManager.GetInstance().GetWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo).Fuben_StarGo;
            RunUntil(() => stars.activeSelf);
            Assert.True(stars.activeSelf);

            var buttons = HKUIManager.GetInstance().GetWindow<HKUISkillControlWindow>(HKUIDefine.WindowType.FightButton);
            // The normal attack's button: the hero charges at a wolf (100902, played on -100902) and strikes at its key frame.
            UICamera.Tap(buttons.skillsObject.First(b => b.getSkillGroup() == HKSpellDefine.SpellShortKey.NormalAttack).gameObject);
            PumpUntil(() => wolves.Sum(w => (int)w.Data.hp) < hp, 10000, true);
            Assert.True(wolves.Sum(w => (int)w.Data.hp) < hp);
            // Attacks on until both are down (turned to a live one, as the joystick would): the level's clear trigger leaves
            // (101102 -> -101102 with the grade), the grade window shows it, and its click goes back to the city (101105 -> -100005).
            int frame = 0;
            PumpUntil(() =>
            {
                if (frame++ % 50 == 0 && wolves.Any(w => w.Data.hp > 0))
                {
                    HKSpriteManager.GetInstance().Hero.HKTransform.LookAt(wolves.First(w => w.Data.hp > 0).HKTransform);
                    UICamera.Tap(buttons.skillsObject.First(b => b.getSkillGroup() == HKSpellDefine.SpellShortKey.NormalAttack).gameObject);
                }
                return HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow);
            }, 60000, true);
            var grade = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow);
            UILabel coin = grade.attrList[0].transform.FindChild("Label-count").GetComponent<UILabel>();
            PumpUntil(() => coin.text != "", 10000, true);
            Assert.Equal(3, me.Grades[4001]);
            // The server's time for the time star (-101102) is the row's time_3.
            Assert.Equal(HKInstanceStartDataManager.GetInstance().GetInstanceStar(4001).time_3, HKGuanQiaPlay.Instance.data.threeStarsTime);
            Assert.Equal((1, 50), (me.Level, me.Exp));
            Assert.Equal("100", coin.text);
            // The win's gold is sent when given (-100401): the hero holds it at once.
            Assert.Equal(server.World.Data.Gold + 100, (int)HKSpriteManager.GetInstance().Hero.Data.gold);
            // Faster than the other role's 5 minutes: a new record (新纪录), and the stage's fastest pass is the hero's.
            PumpUntil(() => grade.newRecordObj.activeSelf, 10000, true);
            Assert.Equal((true, "[c7e8ef]甲[-] ", $"00 : {me.PassTimes[4001]:D2}"),
                (grade.newRecordObj.activeSelf, grade.labelBestRecordName.text, grade.labelBestRecordTime.text));
            UICamera.Tap(grade.m_backMainCityButton);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), 20000, true);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity));
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
