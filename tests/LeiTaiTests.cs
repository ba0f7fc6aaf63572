using System;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// 擂台赛 from its invite: accepting pays the vigor and brings a copy of another role to fight, the hero's attacks end the
/// fight in a win that adds to the score, and with the vigor spent the next invite's acceptance is refused; a fight that no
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

            PumpUntil(() => fight.isStart, 8000, true);
            // The hero's attacks and the copy's answer until the copy hits back; near its end, the attacks take the rest and
            // its death ends the fight.
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            GameObject attack = GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/FightButton(Clone)/Attack");
            Action<Func<bool>> attackUntil = done =>
            {
                for (int i = 0; i < 300 && !done(); i++)
                {
                    UICamera.Tap(attack);
                    for (int frame = 0; frame < 10; frame++)
                    {
                        HKNetManager.GetInstance().Update();
                        EngineLoop.RunFrame(0.03f);
                    }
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
                Assert.Equal(0, me.LeiTaiVigor);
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
