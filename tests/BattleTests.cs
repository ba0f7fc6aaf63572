using System;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle in an instance against the server stand-in: 101101 opens instance 4001, its level loads with the example's
/// scene objects, the start trap brings two wolves, and a skill cast from the fight buttons (100902 → -100902) hurts one.
/// </summary>
public class BattleTests : TestGame
{
    [Fact]
    public void TheStartTrapBringsTwoWolvesAndASkillHurtsOne()
    {
        Role me = NewRole(occupation: 0);
        // The game's tables, all loaded at once as its battle scene does, from fresh copies (its property names afresh).
        Resources.UnloadUnusedAssets();
        HKSpritePropertyDefine.PropertyType.Clear();
        typeof(HKGameDataInit).GetMethod("LoadGameConfigs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(HKGameDataInit.GetInstance(), null);
        HKSpriteManager.heroId = me.Id;
        // A level load that an earlier test began and never finished would turn this one's away.
        typeof(HKLoadSceneManager).GetField("IsLoadSceneProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        var fill = typeof(Levels).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static);
        EngineLoop.levelLoaded = level => fill.Invoke(null, new object[] { level });
        try
        {
            JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
            HKRequestManager.getInstance().reqInstanceEnter(4001, 1001);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2, 20000, true);
            var wolves = HKSpriteManager.GetInstance().monsters.Values.ToList();
            Assert.Equal("HKInstance_C1S1", Application.loadedLevelName);
            Assert.Equal(new[] { 50001, 50001 }, wolves.Select(w => w.Data.id));
            int hp = wolves.Sum(w => (int)w.Data.hp);

            var buttons = HKUIManager.GetInstance().GetWindow<HKUISkillControlWindow>(HKUIDefine.WindowType.FightButton);
            // The normal attack's button: the hero charges at a wolf (100902, played on -100902) and strikes at its key frame.
            UICamera.Tap(buttons.skillsObject.First(b => b.getSkillGroup() == HKSpellDefine.SpellShortKey.NormalAttack).gameObject);
            PumpUntil(() => wolves.Sum(w => (int)w.Data.hp) < hp, 10000, true);
            Assert.True(wolves.Sum(w => (int)w.Data.hp) < hp);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
