using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The chapter's star boxes against the server stand-in: the three stars won in instance 4001 come at login (-101103),
/// the box they reach is taken once (101115 → -101115) with its gold, and the box needing six stays out of reach; a
/// three-star stage is swept, and the chapter's title is shown from the world map.
/// </summary>
public class StarsTests : TestGame
{
    [Fact]
    public void ThreeStarsTakeTheFirstBoxOnceAndNotTheSecond()
    {
        Role me = NewRole();
        me.Grades[4001] = 3;
        long gold = me.Gold;
        HKInstanceModelManager.GetInstance().ReLoadAllData();
        HKInstanceStarBoxDataManager.GetInstance().ReLoadAllData();
        var boxes = HKInstanceStarsBoxNetDataManager.GetInstance();
        try
        {
            JoinGame(me, () => HKChapterDataManager.GetInstance().GetStarsByChapterId(1) == 3);
            Assert.Equal(-1, boxes.WhetherGetRewardById(102));
            Assert.Equal(101, boxes.WhetherGetRewardById(101));
            HKRequestManager.getInstance().GetInstanceStarsBox(101);
            RunUntil(() => boxes.HasGetReward(101));
            Assert.Equal(0, boxes.WhetherGetRewardById(101));
            Assert.Equal(gold + 1000, me.Gold);
        }
        finally
        {
            boxes.ClearData();
            HKChapterDataManager.GetInstance().ClearData();
        }
    }

    // The chapter's title layer on the world map; a level-10 role's three-star stage swept from its description there: one
    // run (101110 → -101110) uses a 扫荡卷 and gives the win's 100 gold and 50 exp, shown as the layer's first row.
    [Fact]
    public void AThreeStarStageIsSweptForATicket()
    {
        Role me = NewRole(occupation: 0);
        me.Level = 10;
        me.Grades[4001] = 3;
        server.World.AddToBag(me, 9411, 2);
        try
        {
            JoinCity(me);
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CityUI);
            UICamera.Tap(HKUIManager.GetInstance().OpenWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity).m_worldMapButton);
            HKInstanceItem stage = null;
            RunUntil(() => (stage = Object.FindObjectsOfType<HKInstanceItem>().FirstOrDefault(i => i.m_instanceID == 4001)) != null);
            // The chapter's title button opens its title layer (1144), closed by the layer's background.
            HKChapterWindowManager chapter = HKUIManager.GetInstance().GetWindow<HKWorldWindowManager>(HKUIDefine.WindowType.WorldMap).m_chapterWindowManager;
            UICamera.Tap(chapter.m_showTitleInfoButton.gameObject);
            HKTitleItemInstance title = chapter.m_titleItemInstanceObject.GetComponent<HKTitleItemInstance>();
            Assert.Equal(("林间行者", "第1章满星", "+100"), (title.m_titleNameLabel.text, title.m_conditions.Value.text, title.m_grid.GetComponentInChildren<HKUIKeyValueUnit>().Value.text));
            EngineLoop.RunFrame(0.02f);
            UICamera.Tap(title.m_backGround.gameObject);
            Assert.False(title.gameObject.activeSelf);
            UICamera.Tap(stage.m_instanceButton.gameObject);
            var describe = HKUIManager.GetInstance().GetWindow<HKIntanceDescribe>(HKUIDefine.WindowType.Instance_DefaultDiscribe);
            UICamera.Tap(describe.m_quickAttackButton.gameObject);
            HKInstanceQuickAttackLayer layer = describe.m_quickAttackLayer;
            Assert.True(layer.gameObject.activeSelf);
            Assert.Equal("2", layer.m_saoDanJuan.text);
            HKSpriteData hero = HKSpriteManager.GetInstance().Hero.Data;
            UICamera.Tap(layer.m_quickAttackButton.gameObject);
            PumpUntil(() => layer.m_table.GetComponentsInChildren<HKInstanceQuickAttackItem>().Length == 1 && layer.m_saoDanJuan.text == "1", 10000, true);
            HKInstanceQuickAttackItem row = layer.m_table.GetComponentsInChildren<HKInstanceQuickAttackItem>().Single();
            Assert.Equal(("100", "50"), (row.m_coinCountLabel.text, row.m_expCountLabel.text));
            Assert.Equal("1", layer.m_saoDanJuan.text);
            Assert.Equal((server.World.Data.Gold + 100, 50), ((int)hero.gold, (int)hero.curr_exp));
            Assert.Equal(1, me.Bag.Single(i => i.Model == 9411).Count);
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
