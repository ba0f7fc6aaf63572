using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Turning in instance 4001 with the fire and ice forms in the columns: the hero walks onto the level's rage jade
/// (Trap_Com_HPGPAdd), its soul fills and the control window reaches Max; its button opens the element choice, the ice
/// element turns the hero into the form, whose normal attack (the form's skill, its row of the skill table pushed with the
/// form) hurts a wolf. In the rift's scene the turn goes through the server (100906 -> -100906).
/// </summary>
public class TurnedTests : TestGame
{
    [Fact]
    public void TheRageJadeFillsTheSoulAndTheIceFormFights()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[1][0] = 1;
        me.Forms[5][0] = 2;
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().reqInstanceEnter(4001, 1001);
            PumpUntil(() => HKSpriteManager.GetInstance().monsters.Count == 2 && HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.BianShenControlWindow), 20000, true);
            // The role joined from the list, as after a relogin: its hero never went through the experience level.
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            var win = HKUIManager.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow);

            // Before the soul is full the button opens nothing; on the jade it fills, and a second later the window is at Max.
            UICamera.Tap(win.bianShengButton);
            Assert.False(win.SelectElmentWindow.activeSelf);
            hero.transform.position = GameObject.Find("怒气玉简").transform.position;
            PumpUntil(() => { UICamera.Tap(win.bianShengButton); return win.SelectElmentWindow.activeSelf; }, 3000, true);
            Assert.Equal(100f, (float)hero.Data.currentSoul);

            UICamera.Tap(win.SelectElmentWindow.transform.Find("Ice").gameObject);
            PumpUntil(() => HKSpriteManager.GetInstance().Hero is HKHeroTurnedL, 3000, true);
            var form = (HKHeroTurnedL)HKSpriteManager.GetInstance().Hero;
            Assert.Equal(HKSpriteDefine.HKPlayerState.Ice, form.playerState);
            Assert.True(win.IsTurned);
            // The choice closes and the form's time runs (the turn went through to its end).
            Assert.False(win.SelectElmentWindow.activeSelf);

            var wolves = HKSpriteManager.GetInstance().monsters.Values.ToList();
            int hp = wolves.Sum(w => (int)w.Data.hp);
            var buttons = HKUIManager.GetInstance().GetWindow<HKUISkillControlWindow>(HKUIDefine.WindowType.FightButton);
            form.HKTransform.position = wolves[0].HKTransform.position + new Vector3(0, 0, -2);
            form.HKTransform.LookAt(wolves[0].HKTransform);
            PumpUntil(() => form.IsRunOrIdle(), 3000, true);
            UICamera.Tap(buttons.skillsObject.First(b => b.getSkillGroup() == HKSpellDefine.SpellShortKey.NormalAttack).gameObject);
            PumpUntil(() => wolves.Sum(w => (int)w.Data.hp) < hp, 5000, true);
            Assert.True(wolves.Sum(w => (int)w.Data.hp) < hp);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // In the rift's scene the gauge fills 8 s after entry; the fire element sends the turn to the server, whose answer
    // turns the hero.
    [Fact]
    public void TheServersAnswerTurnsTheHeroInTheRift()
    {
        Role me = NewRole(occupation: 0);
        me.Forms[1][0] = 1;
        me.Forms[2][0] = 2;
        try
        {
            JoinCity(me);
            HKRequestManager.getInstance().RiftEnterForDefense(1);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.BianShenControlWindow), 20000, true);
            var win = HKUIManager.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow);
            PumpUntil(() => { UICamera.Tap(win.bianShengButton); return win.SelectElmentWindow.activeSelf; }, 15000, true);

            UICamera.Tap(win.SelectElmentWindow.transform.Find("Fire").gameObject);
            PumpUntil(() => HKSpriteManager.GetInstance().Hero is HKHeroTurnedL, 3000, true);
            Assert.Equal(HKSpriteDefine.HKPlayerState.Fire, HKSpriteManager.GetInstance().Hero.playerState);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            HKScene_Rift.crystalDic.Clear();
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
