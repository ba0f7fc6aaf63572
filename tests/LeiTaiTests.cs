using System;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// 擂台赛 from its invite: accepting pays the vigor and brings a copy of another role to fight, the hero's attacks end the
/// fight in a win that adds to the score, and with the vigor short the next invite's acceptance is refused; a fight that no
/// death ends is a draw at its time limit.
/// </summary>
public class LeiTaiTests : TestGame
{
    [Fact]
    public void AcceptingTheInviteBringsTheFightAWinScoresThenTheNextIsRefused()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole(occupation: 0);
        try
        {
            JoinCity(me);
            C_101321_LeiTaiSai_Open.callback(true, null);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.JingJiChang1V1MathWindow));
            PumpUntil(() => HKScene_LaiTaiSai.targetSprite != null, 20000, true);
            HKLeiTaiSaiFuBenWindow fight = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false).GetComponent<HKLeiTaiSaiFuBenWindow>();
            Assert.Equal("乙", fight.role2Name.text);
            Assert.Equal(8, (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor);

            PumpUntil(() => fight.isStart, 8000, true);
            // The hero's attacks and the copy's answer until the copy hits back; near its end, the attacks take the rest and
            // its death ends the fight.
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            HKSpriteL copy = HKScene_LaiTaiSai.targetSprite;
            GameObject attack = GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/FightButton(Clone)/Attack");
            var stick = (EasyJoystick)UnityEngine.Object.FindObjectOfType(typeof(EasyJoystick));
            Action<int> run = frames =>
            {
                for (int frame = 0; frame < frames; frame++)
                {
                    HKNetManager.GetInstance().Update();
                    EngineLoop.RunFrame(0.03f);
                }
            };
            Action<Func<bool>> attackUntil = done =>
            {
                for (int i = 0; i < 300 && !done(); i++)
                {
                    // The attack strikes ahead of the hero, and from beyond its distance (3) its rush follows the copy for a set
                    // time, to stop on either side of it: as a user does, a copy out of reach or behind the hero is walked to
                    // with the joystick first (to 2 away; a push of one frame turns the hero), the stick pushed its way as the
                    // camera turns it.
                    Vector3 to = copy.HKTransform.position - hero.HKTransform.position;
                    to.y = 0;
                    if (to.magnitude > hero.DefaultAttackDistance || Vector3.Angle(hero.HKTransform.forward, to) > 90f)
                    {
                        float angle = (Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - HKCameraManager.GetInstance().GetSmoothFollow().myRotation) * Mathf.Deg2Rad;
                        int frames = Math.Max(1, (int)((to.magnitude - 2f) / (hero.Data.move_speed * 0.03f)));
                        stick.Drag(new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)), frames);
                        run(frames);
                    }
                    UICamera.Tap(attack);
                    run(10);
                }
                Assert.True(done());
            };
            attackUntil(() => hero.Data.hp < hero.Data.hp_max);
            HKScene_LaiTaiSai.targetSprite.Data.hp = 30;
            attackUntil(() => !fight.isStart);
            PumpUntil(() => fight.winBackCity.gameObject.activeInHierarchy, 15000, true);
            Assert.Equal("20", fight.winIntegral.text);
            UICamera.Tap(fight.winBackCity.gameObject);
            RunUntil(() => HKLeiTaiSaiData.currPaiMing == 1);
            Assert.True(HKLeiTaiSaiData.isBaoMing);

            C_101321_LeiTaiSai_Open.callback(true, null);
            PumpUntil(() => false, 300, true);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.JingJiChang1V1MathWindow));
            lock (server.World)
            {
                Assert.Equal(8, me.Vigor);
            }
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void AFightThatNoDeathEndsIsADrawAtTheTimeLimit()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole(occupation: 0);
        server.World.FightLimit = 8000;
        try
        {
            JoinCity(me);
            C_101321_LeiTaiSai_Open.callback(true, null);
            PumpUntil(() => HKScene_LaiTaiSai.targetSprite != null, 20000, true);
            HKLeiTaiSaiFuBenWindow fight = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false).GetComponent<HKLeiTaiSaiFuBenWindow>();
            // No attack: the stand-in ends the fight at its clock's end (-101324 b 1), shown as a draw.
            PumpUntil(() => fight.pingjuImg.gameObject.activeInHierarchy, 30000, true);
            Assert.True(fight.pingjuImg.gameObject.activeInHierarchy);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
