using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The 1v1 arena from its lobby: the vigor and record come with the window, a match pays the vigor and finds a copy of
/// another role, and with the vigor spent the next match is not asked for; a fight that no death ends is a draw at its time
/// limit.
/// </summary>
public class ArenaTests : TestGame
{
    [Fact]
    public void AMatchPaysTheVigorAndFindsAnotherRoleThenTheNextIsRefused()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKJingJiChang1V1Manager arena = HKJingJiChang1V1Manager.GetInstance();
        arena.EnemyInfo = null;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIJingJiChang1V1Window window = HKUIManager.GetInstance().OpenWindow<HKUIJingJiChang1V1Window>(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        RunUntil(() => (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 3);
        GameObject begin = window.transform.Find("Menu/Begin").gameObject;

        UICamera.Tap(begin);
        RunUntil(() => arena.UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matched);
        Assert.Equal("乙", window.RoleInfos[1].Key.text);
        Assert.Equal(0, (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor);

        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        UICamera.Tap(begin);
        PumpUntil(() => false, 300, true);
        Assert.Equal(HKJingJiChang1V1Define.HKSingleFightingUIState.Menu, arena.UIState);
        lock (server.World)
        {
            Assert.Equal(0, me.PvpVigor);
        }
    }

    [Fact]
    public void AFightThatNoDeathEndsIsGradedADrawAtTheTimeLimit()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole(occupation: 0);
        server.World.FightLimit = 8000;
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKUIJingJiChang1V1Window window = HKUIManager.GetInstance().OpenWindow<HKUIJingJiChang1V1Window>(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
            RunUntil(() => (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 3);
            UICamera.Tap(window.transform.Find("Menu/Begin").gameObject);
            // No attack: the stand-in ends the fight at its clock's end (-101304 b 1), graded and counted as a draw.
            HKUIGradeWindow grade = null;
            PumpUntil(() => (grade = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow)) != null
                && grade.winLabel.text == "平局", 30000, true);
            Assert.Equal("平局", grade?.winLabel.text);
            lock (server.World)
            {
                Assert.Equal((1, 0), (me.PvpDraws, me.PvpLosses));
            }
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
