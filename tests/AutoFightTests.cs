using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Auto fight in instance 4001 (module 4, open at level 5): the auto-fight window's switch installs the 漠巫 hero's auto
/// AI, which runs to the start trap's two wolves and kills both with no button pressed; the win is graded as by hand.
/// </summary>
public class AutoFightTests : TestGame
{
    [Fact]
    public void TheSwitchedOnHeroKillsBothWolvesOnItsOwn()
    {
        Role me = NewRole(occupation: 101);
        me.Level = 5;
        // The switch starts off, as the game's start stores it.
        PlayerPrefs.SetString("IsHeroAutoInstance", false.ToString());
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4001, 1001);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2, 20000, true);
            var wolves = HKSpriteManager.GetInstance().monsters.Values.ToList();
            var auto = HKUIManager.GetInstance().GetWindow<HKUIAutoFightWindow>(HKUIDefine.WindowType.AutoFightWindow);
            PumpUntil(() => auto.window.activeInHierarchy, 10000, true);
            UICamera.Tap(auto.autoToggle.gameObject);
            Assert.True(HKCommondSetting.IsHeroAutoInstance);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 60000, true);
            Assert.True(wolves.All(w => w.Data.hp <= 0));
            Assert.Equal(3, me.Grades[4001]);
        }
        finally
        {
            PlayerPrefs.DeleteKey("IsHeroAutoInstance");
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
