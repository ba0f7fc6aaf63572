using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// 擂台赛 from its invite: accepting pays the vigor and brings a copy of another role to fight, a win adds to the score,
/// and with the vigor spent the next invite's acceptance is refused.
/// </summary>
public class LeiTaiTests : TestGame
{
    [Fact]
    public void AcceptingTheInviteBringsTheFightAWinScoresThenTheNextIsRefused()
    {
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        NewRole("b", "乙", 0);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        // The hero stands in the arena already (from the city the arena's scene is loaded first).
        Application.LoadLevel("HKScene_LeiTaiSai");
        EngineLoop.RunFrame(0.05f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);

        C_101321_LeiTaiSai_Open.callback(true, null);
        RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.JingJiChang1V1MathWindow));
        PumpUntil(() => HKScene_LaiTaiSai.targetSprite != null, 8000, true);
        HKLeiTaiSaiFuBenWindow fight = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false).GetComponent<HKLeiTaiSaiFuBenWindow>();
        Assert.Equal("乙", fight.role2Name.text);

        PumpUntil(() => fight.isStart, 8000, true);
        HKRequestManager.getInstance().tellFightResultLeiTaiSai(2);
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
}
