using System;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The 1v1 arena from its lobby: the vigor and record come with the window, its ranking lists the roles by score, a
/// match pays the vigor and finds a copy of another role, and with the vigor short the next match is not asked for; a
/// duel invited from another role's head display is matched once that role agrees; the fight against a 裂魔 role's copy,
/// which dashes past the hero and comes back to strike from up to 4 away, hits both ways to its grade, its win's honour
/// given, and its way back leads through the arena's window to the city's windows; the rune (神符) up in the fight is
/// eaten where the hero reaches it; a fight that no death ends is a draw at its time limit, its grade naming the one
/// fought.
/// </summary>
public class ArenaTests : TestGame
{
    [Fact]
    public void AMatchPaysTheVigorAndFindsAnotherRoleThenTheNextIsRefused()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole();
        me.Vigor = 5;
        HKSpriteManager.heroId = me.Id;
        HKJingJiChang1V1Manager arena = HKJingJiChang1V1Manager.GetInstance();
        arena.EnemyInfo = null;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        // The role's vigor and its limit come at login.
        HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
        Assert.Equal((5, 28), ((int)hero.currPVPVigor, (int)hero.maxPVPVigor));
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIJingJiChang1V1Window window = HKUIManager.GetInstance().OpenWindow<HKUIJingJiChang1V1Window>(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        GameObject begin = window.transform.Find("Menu/Begin").gameObject;

        // The ranking (its button): both roles by score, the role's own score and rank below; back to the menu.
        UICamera.Tap(window.transform.Find("Menu/Ranking").gameObject);
        RunUntil(() => window.RokingListRoot.GetDataLength() == 2);
        var rows = window.RokingListRoot.getItemList().Cast<HKJingJiChangRankingItem>().ToList();
        Assert.Equal(new[] { ("1", "乙", "1000"), ("2", "甲", "1000") }, rows.Select(i => (i.m_sort.text, i.m_playerName.text, i.m_scoreLabel.text)));
        Assert.Contains("我的积分 [C7E8EF]1000[-] 我的排名[C7E8EF]2[-]", window.m_myselfScoreRankLabel.text);
        UICamera.Tap(window.transform.Find("Ranking/Back").gameObject);
        Assert.Equal(HKJingJiChang1V1Define.HKSingleFightingUIState.Menu, arena.UIState);

        UICamera.Tap(begin);
        RunUntil(() => arena.UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matched);
        Assert.Equal("乙", window.RoleInfos[1].Key.text);
        Assert.Equal((2, 28), ((int)hero.currPVPVigor, (int)hero.maxPVPVigor));

        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        UICamera.Tap(begin);
        PumpUntil(() => false, 300, true);
        Assert.Equal(HKJingJiChang1V1Define.HKSingleFightingUIState.Menu, arena.UIState);
        lock (server.World)
        {
            Assert.Equal(2, me.Vigor);
        }
    }

    // A duel (切磋) from another role's head display in the city: the menu's Duel invites it (-101311 to its client), and
    // its yes matches each with the other's copy, as no match: without vigor, the hero's client off to the fight.
    [Fact]
    public void ADuelInvitedFromAnotherRolesHeadIsFoughtOnceItAgrees()
    {
        Role me = NewRole(), other = NewRole("b", "乙", 0);
        try
        {
            JoinCity(me);
            HKJingJiChang1V1Manager arena = HKJingJiChang1V1Manager.GetInstance();
            arena.EnemyInfo = null;
            var players = HKSpriteManager.GetInstance().otherPlayers;
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;
                ChatTests.Send(stream, new Out(100001).Byte(0).Int(1).Str("b").Str("secret"));
                ChatTests.Send(stream, new Out(100004).Int(other.Id));
                ChatTests.Send(stream, new Out(100010).Byte(2));
                RunUntil(() => players.ContainsKey(other.Id + ""));
                // The day's sign-in that the city opens first, closed as a user does.
                UICamera.Tap(GameObject.Find("HKUI Root(2D)/CommonUI(Clone)/SignInWindow(Clone)/Close"));
                RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity));
                UICamera.Tap(players[other.Id + ""].ui.PlayerButtn);
                UICamera.Tap(((HKLockTargetMenuWindow)UnityEngine.Object.FindObjectOfType(typeof(HKLockTargetMenuWindow))).transform.Find("Offset/Grid/Duel").gameObject);
                In invite = Next(stream, -101311);
                Assert.Equal((me.Id, "甲"), (invite.Int(), invite.Str()));
                ChatTests.Send(stream, new Out(101312).Int(me.Id).Byte(0));
                In matched = Next(stream, -101302);
                matched.Int(); matched.Int(); matched.Int(); matched.Int();
                Assert.Equal("甲", matched.Str());
                RunUntil(() => arena.EnemyInfo != null);
            }
            Assert.Equal(("乙", false), (arena.EnemyInfo.Name, arena.isMacth));
            lock (server.World)
            {
                Assert.Equal((28, true), (me.Vigor, me.PvpSpar));
            }
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    // The next message of the id that another client's connection gets (those before it skipped).
    private static In Next(NetworkStream stream, int id)
    {
        while (true)
        {
            byte[] header = new byte[5];
            stream.ReadExactly(header);
            byte[] body = new byte[(header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3]];
            stream.ReadExactly(body);
            In message = new In(body);
            if (message.Cmd == id)
            {
                return message;
            }
        }
    }

    [Fact]
    public void TheFightAgainstALieMoCopyHitsBothWaysAndEndsInAGrade()
    {
        NewRole("b", "乙", 0);
        Role me = NewRole();
        try
        {
            JoinCity(me);
            HKJingJiChang1V1Manager.GetInstance().EnemyInfo = null;
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKUIJingJiChang1V1Window window = HKUIManager.GetInstance().OpenWindow<HKUIJingJiChang1V1Window>(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
            RunUntil(() => (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 28);
            UICamera.Tap(window.transform.Find("Menu/Begin").gameObject);
            PumpUntil(() => HKScene_1V1Test.targetSprite != null, 20000, true);
            JingJiChang1V1FuBenWindow fight = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false).GetComponent<JingJiChang1V1FuBenWindow>();
            PumpUntil(() => fight.isStart, 8000, true);

            // The hero's attacks and the copy's until each has hurt the other; then its last hit points go and its death
            // ends the fight in a win.
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            HKSpriteL copy = HKScene_1V1Test.targetSprite;
            GameObject attack = GameObject.Find("HKUI Root(2D)/GuanQiaUI(Clone)/FightButton(Clone)/Attack");
            Action<Func<bool>> attackUntil = done =>
            {
                for (int i = 0; i < 100 && !done(); i++)
                {
                    UICamera.Tap(attack);
                    for (int frame = 0; frame < 20; frame++)
                    {
                        HKNetManager.GetInstance().Update();
                        EngineLoop.RunFrame(0.03f);
                    }
                }
                Assert.True(done());
            };
            attackUntil(() => hero.Data.hp < hero.Data.hp_max && copy.Data.hp < copy.Data.hp_max);
            copy.Data.hp = 30;
            attackUntil(() => !fight.isStart);
            PumpUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow), 15000, true);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GradeWindow));
            Assert.Equal(50, (int)HKSpriteManager.GetInstance().Hero.Data.currHonor);
            lock (server.World)
            {
                Assert.Equal((1, 50), (me.PvpWins, me.Honor));
            }

            // The grade's Back: the way back opens the match's window alone, the city's windows closed; its Back opens
            // the arena's window, whose Return brings the city's windows back.
            UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow).m_backMainCityButton);
            PumpUntil(() => HKApplicationEvent.InCity() && HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.JingJiChang1V1MathWindow), 20000, true);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MenuWindow));
            UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow).transform.Find("Menu/Back").gameObject);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChangWindow).transform.Find("Return").gameObject);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MenuWindow));
            Assert.True(new[] { HKUIDefine.WindowType.MainCity, HKUIDefine.WindowType.MenuWindow, HKUIDefine.WindowType.MainHeroInfo }
                .All(HKUIManager.GetInstance().IsOpen));
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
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
            RunUntil(() => (int)HKSpriteManager.GetInstance().Hero.Data.currPVPVigor == 28);
            UICamera.Tap(window.transform.Find("Menu/Begin").gameObject);
            // A role made during the fight is not the one fought, whom the grade names.
            PumpUntil(() => HKScene_1V1Test.targetSprite != null, 20000, true);
            NewRole("c", "丙", 0);
            // The rune (神符) is up at the fight's start; the hero reaching it eats it: its soul is full, the rune gone.
            JingJiChang1V1FuBenWindow fight = HKUIManager.GetInstance().GetWindow<JingJiChang1V1FuBenWindow>(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow);
            PumpUntil(() => fight.isStart && fight.shenfu.activeSelf, 8000, true);
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            hero.transform.position = fight.shenfu.transform.position;
            RunUntil(() => !fight.shenfu.activeSelf);
            Assert.Equal(100, (int)hero.Data.currentSoul);
            // No attack: the stand-in ends the fight at its clock's end (-101304 b 1), graded and counted as a draw.
            HKUIGradeWindow grade = null;
            PumpUntil(() => (grade = HKUIManager.GetInstance().GetWindow<HKUIGradeWindow>(HKUIDefine.WindowType.GradeWindow)) != null
                && grade.winLabel.text == "平局", 30000, true);
            Assert.Equal("平局", grade?.winLabel.text);
            Assert.Equal("乙", grade.timeLabel.text);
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
