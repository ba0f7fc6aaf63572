using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The mercenaries against the server stand-in: the recruit window (the free common recruit brings one mercenary, the
/// free holy recruit another; the next common one, no longer free, is refused for too little gold; ten holy ones at once), and
/// the mercenary window over the list pushed at login (star up, resonance, set to fight, the level up with exp stones, the
/// skill's level, a second skill learnt for a reel, the halo got and raised, the souls merged into mercenaries shown in the
/// get window), and the rift team's invite by group.
/// </summary>
public class MercenTests : TestGame
{
    // The mercenaries, their souls, their fight places and the pending materials stay with the singleton (other tests fill it too):
    // each test starts and ends empty.
    public MercenTests()
    {
        Clear();
    }

    public override void Dispose()
    {
        Clear();
        base.Dispose();
    }

    private static void Clear()
    {
        HKMercenNetData.GetInstance().m_mercenNetData.Clear();
        HKMercenNetData.GetInstance().m_mercenHunNetData.Clear();
        HKMercenNetData.GetInstance().ClearData();
    }

    // Then ten holy recruits at once for 999 diamonds: ten mercenaries shown in the ten's detail, the ninth (the tenth holy
    // recruit) of the best grade.
    [Fact]
    public void TwoFreeRecruitsBringTwoMercenariesTenHolyOnesTenAndAPaidOneWithoutTheGoldIsRefused()
    {
        Role me = NewRole();
        lock (server.World)
        {
            me.Diamond = 999;
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKRoleItemManager.GetInstance().getItems().Count > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<HKSmoothFollow>();

        HKMercenRecruitWindow window = HKUIManager.GetInstance().OpenWindow<HKMercenRecruitWindow>(HKUIDefine.WindowType.MercenRecruitWindow);
        RunUntil(() => window.recruitBtns.activeSelf);
        UICamera.Tap(window.m_BtnPuTongRecruit.gameObject);
        UILabel name = window.itemDetail.item.itemShow.nameLabel;
        RunUntil(() => name.text != "" && window.itemDetail.sprite_Close.GetComponent<BoxCollider2D>().enabled);
        Assert.Contains(HKMercenNetData.GetInstance().m_mercenNetData[0].model.m_name_i18n, name.text);
        UICamera.Tap(window.itemDetail.sprite_Close.gameObject);
        UICamera.Tap(window.m_BtnShenShengRecruit.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2);
        lock (server.World)
        {
            Assert.Equal(me.Mercens.Select(m => m[1]), HKMercenNetData.GetInstance().m_mercenNetData.Select(m => m.configId));
        }

        RunUntil(() => window.itemDetail.sprite_Close.GetComponent<BoxCollider2D>().enabled);
        Assert.Contains(HKMercenNetData.GetInstance().m_mercenNetData[1].model.m_name_i18n, name.text);
        UICamera.Tap(window.itemDetail.sprite_Close.gameObject);
        Assert.True(window.recruitBtns.activeSelf);
        UICamera.Tap(window.m_BtnPuTongRecruit.gameObject);
        PumpUntil(() => false, 500, true);
        lock (server.World)
        {
            Assert.Equal(2, me.Mercens.Count);
            Assert.Equal(1000, me.Gold);
        }
        Assert.Equal(2, HKMercenNetData.GetInstance().m_mercenNetData.Count);

        UICamera.Tap(window.m_BtnShenShengTenRecruit.gameObject);
        UICamera.Tap(((HKCommonDialogWindow)Object.FindObjectOfType(typeof(HKCommonDialogWindow))).confirmBtn.transform.parent.gameObject);
        RunUntil(() => window.tenDetail.items.All(i => i.currData != null) && window.tenDetail.sprite_Close.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(Enumerable.Range(3, 10), window.tenDetail.items.Select(i => i.currData.mercenBaseData.id).OrderBy(id => id));
        Assert.Equal(0, HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond());
        lock (server.World)
        {
            Assert.Equal(12, me.Mercens.Count);
            Assert.Equal(1002, me.Mercens[10][1]);
            Assert.Equal(0, me.Diamond);
        }
    }

    // The list pushed at login opens the mercenary window from the menu, the 冰法师 first; its star up is refused for
    // want of stones (20), the 火枪手's (10) is made, then its resonance fed; the 火枪手 is set to fight, then the 冰法师
    // takes its place.
    [Fact]
    public void TheListStarsUpFeedsAndSetsToFightTwoMercenariesAndAStarUpWithoutStonesIsRefused()
    {
        Role me = NewRole();
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            me.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
            server.World.AddToBag(me, 40001, 10);
            server.World.AddToBag(me, 9567, 1);
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        HKMercenDetailInfo detail = window.detailInfo;
        RunUntil(() => detail.currData != null);
        Assert.Contains("冰", detail.labelMercenName.text);

        UICamera.Tap(detail.jinjieBtn.gameObject);
        UICamera.Tap(window.upStarWin.startBtn.gameObject);
        HKMercenItem[] rows = HKUIManager.GetInstance().GetWindow<HKMercenListWindow>(HKUIDefine.WindowType.MercenListWindow).GetComponentsInChildren<HKMercenItem>();
        System.Func<int, GameObject> row = id => rows.First(i => i.data != null && i.data.id == id).gameObject;
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(row(1));
        UICamera.Tap(detail.jinjieBtn.gameObject);
        Assert.Contains("火", window.upStarWin.mainMercen.nameLabel.text);
        Assert.StartsWith("+ 1000\n+ 100\n+ 40\n", window.upStarWin.attrValueAdd_Label.text);
        UICamera.Tap(window.upStarWin.startBtn.gameObject);
        RunUntil(() => detail.currData.starServer == 2);
        Assert.Equal(1500, detail.currData.hp);
        Assert.Equal(1, HKMercenNetData.GetInstance().GetMercenBaseDataById(2).starServer);

        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.btnResonance.gameObject);
        UICamera.Tap(window.resonanceWin.items[1].btnCulture.gameObject);
        RunUntil(() => detail.currData.resonanceExpServer == 50);
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.fightBtn.gameObject);
        UICamera.Tap(window.fightWin.itemList[0].m_BtnAdd.gameObject);
        RunUntil(() => HKMercenNetData.GetInstance().m_indexDic.ContainsValue(1));
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(row(2));
        UICamera.Tap(detail.fightBtn.gameObject);
        UICamera.Tap(window.fightWin.itemList[0].m_ShowMercen);
        RunUntil(() => HKMercenNetData.GetInstance().m_indexDic.ContainsValue(2));
        Assert.Equal(2, HKMercenNetData.GetInstance().m_indexDic[1]);
        lock (server.World)
        {
            Assert.Equal(new[] { 0, 1 }, me.Mercens.Select(m => m[2]));
            Assert.Equal(new[] { 2, 1 }, me.Mercens.Select(m => m[3]));
        }
    }

    // The 冰法师 is fed the exp stones the auto place picks from the five a 漠巫 starts with (two of 40 exp: the hero's level 1
    // caps it below 100), then its halo is raised with its five debris; the next raise, for ten, is refused for want of them and not sent.
    // The 火枪手, without a halo, gets one for the 漠巫's halo stone.
    [Fact]
    public void TwoExpStonesLevelTheMercenaryAHaloStoneGivesAHaloAndAHaloRaiseWithoutDebrisIsRefused()
    {
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            me.Mercens.Add(new[] { 2, 1002, 0, 1, 0, 0, 1, 0, 1, 1 });
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenHaloManager.GetInstance().LoadAllMercenData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 2 && HKRoleItemManager.GetInstance().getCountByItemModelId(9451) == 5);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        HKMercenDetailInfo detail = window.detailInfo;
        RunUntil(() => detail.currData != null);
        Assert.Equal(2, detail.currData.id);

        UICamera.Tap(detail.tunshiBtn.gameObject);
        RunUntil(() => window.tunshiWin.autoInlayBtn.onClick.Count > 0);
        UICamera.Tap(window.tunshiWin.autoInlayBtn.gameObject);
        RunUntil(() => window.tunshiWin.startBtn.gameObject.activeSelf);
        UICamera.Tap(window.tunshiWin.startBtn.gameObject);
        RunUntil(() => detail.currData.exp == 80);
        Assert.Equal(3, HKRoleItemManager.GetInstance().getCountByItemModelId(9441));

        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.m_SpriteHalo.gameObject);
        UICamera.Tap(detail.m_mercenHaloDetail.m_btnUpGrade.gameObject);
        RunUntil(() => detail.currData.haloLevel == 2);
        UICamera.Tap(detail.m_mercenHaloDetail.m_btnUpGrade.gameObject);
        PumpUntil(() => false, 300, true);
        lock (server.World)
        {
            Assert.Equal(new[] { 1, 80, 1, 2 }, me.Mercens[1].Skip(6));
            Assert.Equal(0, me.Items.Count(i => i.Model == 9451));
        }

        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKMercenListWindow>(HKUIDefine.WindowType.MercenListWindow).GetComponentsInChildren<HKMercenItem>()
            .First(i => i.data != null && i.data.id == 1).gameObject);
        RunUntil(() => !detail.m_mercenHaloDetail.gameObject.activeSelf);
        UICamera.Tap(detail.noHaveHaloObj);
        UICamera.Tap(detail.m_mercenHaloDetail.m_btnGet.gameObject);
        RunUntil(() => detail.currData.haloId == 1);
        Assert.Equal("[C6E8EF]寒冰光环[-]", detail.m_mercenHaloDetail.m_LabelName.text);
        lock (server.World)
        {
            Assert.Equal(new[] { 1, 1 }, me.Mercens[0].Skip(8));
            Assert.Equal(0, me.Items.Count(i => i.Model == 9448));
        }
    }

    // A 漠巫 of level 2 feeds its 火枪手 the five exp stones: level 2 and its spell point, which takes the skill (穿甲射击)
    // to level 2, the table's last. Its second skill (冰霜新星), not learnt, is learnt for a reel.
    [Fact]
    public void ALevelGainedGivesTheSpellPointThatTakesTheSkillALevelUpAndAReelTeachesTheSecondSkill()
    {
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Level = 2;
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
            server.World.AddToBag(me, 9409, 1);
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 1 && HKRoleItemManager.GetInstance().getCountByItemModelId(9441) == 5);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        HKMercenDetailInfo detail = window.detailInfo;
        RunUntil(() => detail.currData != null);

        UICamera.Tap(detail.tunshiBtn.gameObject);
        RunUntil(() => window.tunshiWin.autoInlayBtn.onClick.Count > 0);
        UICamera.Tap(window.tunshiWin.autoInlayBtn.gameObject);
        RunUntil(() => window.tunshiWin.startBtn.gameObject.activeSelf);
        UICamera.Tap(window.tunshiWin.startBtn.gameObject);
        RunUntil(() => detail.currData.level == 2);
        Assert.Equal(1, detail.currData.spellPoint);
        UICamera.Tap(window.m_backButton.gameObject);
        UICamera.Tap(detail.m_skillList[0].gameObject);
        UICamera.Tap(detail.m_mercenSkill.m_btnUpGrade.gameObject);
        RunUntil(() => detail.m_mercenSkill.m_currentLevel.text == "[5F7477]Lv.[C6E7EC]2");
        Assert.Equal(2, detail.currData.spellData[0].Value);
        Assert.Equal(0, detail.currData.spellPoint);
        lock (server.World)
        {
            Assert.Equal(new[] { 2, 0 }, me.MercenSpells[1]);
        }

        UICamera.Tap(detail.m_mercenSkill.m_btnClose);
        RunUntil(() => detail.m_skillList[1].gameObject.activeInHierarchy);
        UICamera.Tap(detail.m_skillList[1].gameObject);
        Assert.True(detail.m_mercenSkill.m_ShowByNoSkill.activeSelf);
        UICamera.Tap(detail.m_mercenSkill.m_btnReel.gameObject);
        RunUntil(() => detail.m_mercenSkill.m_ShowByGetSkill.activeSelf);
        Assert.Equal("81002", detail.m_skillList[1].gameObject.name);
        Assert.Equal(0, HKRoleItemManager.GetInstance().getCountByItemModelId(9409));
    }

    // The soul view lists a 漠巫's souls (3 火枪手之魂, 22 冰法师之魂): merging the 火枪手's is refused for want of souls and
    // not sent; the 冰法师's is merged twice, each new 冰法师 shown in the get window.
    [Fact]
    public void TwoSoulMergesBringTwoMercenariesAndAMergeWithoutSoulsIsRefused()
    {
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenStarUpgradeManager.GetInstance().LoadAllData(null);
        HKMercenResonanceManager.GetInstance().LoadAllData(null);
        HKPowerConfigModelDataManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        HKMercenNetData souls = HKMercenNetData.GetInstance();
        JoinGame(me, () => souls.m_mercenNetData.Count == 1 && souls.GetMercenHunNumForItemId(9602) == 22);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenDetailInfo detail = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow).detailInfo;
        RunUntil(() => detail.currData != null);

        UICamera.Tap(detail.btnHun.gameObject);
        Transform list = HKUIManager.GetInstance().GetWindow<HKMercenHunListWindow>(HKUIDefine.WindowType.MercenHunListWindow).grid.transform;
        UICamera.Tap(list.Find("9601").gameObject);
        UICamera.Tap(detail.btnHeCheng.gameObject);
        UICamera.Tap(list.Find("9602").gameObject);
        for (int merged = 2; merged <= 3; merged++)
        {
            UICamera.Tap(detail.btnHeCheng.gameObject);
            RunUntil(() => souls.m_mercenNetData.Count == merged && HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MercenGetWindow));
            HKMercenRecruitItemDetail got = HKUIManager.GetInstance().GetWindow<HKMercenGetWindow>(HKUIDefine.WindowType.MercenGetWindow).itemDetail;
            RunUntil(() => got.sprite_Close.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal("[d34bff]冰法师[-]", got.item.itemShow.nameLabel.text);
            UICamera.Tap(got.sprite_Close.gameObject);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MercenGetWindow));
            // The closed window goes at the frame's end, as in the engine, before the next merge's answer can reopen it.
            RunUntil(() => HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MercenGetWindow) == null);
        }
        Assert.Equal(2, souls.GetMercenHunNumForItemId(9602));
        // Back leaves the soul view: its list closed, the detail shows the mercenary again (the 火枪手) with its functions.
        UICamera.Tap(HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow).m_backButton.gameObject);
        Assert.Contains("火", detail.labelMercenName.text);
        Assert.True(detail.mercenFunctionsObj.activeSelf && !HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MercenHunListWindow));
        lock (server.World)
        {
            Assert.Equal(new[] { 1001, 1002, 1002 }, me.Mercens.Select(m => m[1]));
            Assert.Equal(3, me.Items.Single(i => i.Model == 9601).Count);
        }
    }

    // The rift window's team tab (the team list made there for the rift): a team made, its empty place opens the invite
    // list by group; the friends group lists the two friends on line, both invited; the guild group, without a guild, is
    // refused without a request; the recent contacts group lists the one the role has written to.
    [Fact]
    public void TheRiftTeamInvitesTwoFriendsByGroupAndTheGuildGroupWithoutAGuildIsRefused()
    {
        Role me = NewRole(), b = NewRole("b", "乙", 0), c = NewRole("c", "丙", 0);
        lock (server.World)
        {
            me.Friends.AddRange(new[] { b.Id, c.Id });
        }
        HKSpriteManager.heroId = me.Id;
        using (var cb = new TcpClient("127.0.0.1", server.Port))
        using (var cc = new TcpClient("127.0.0.1", server.Port))
        {
            foreach (var (client, role, account) in new[] { (cb, b, "b"), (cc, c, "c") })
            {
                foreach (Out message in new[] { new Out(100001).Byte(0).Int(1).Str(account).Str("secret"), new Out(100004).Int(role.Id) })
                {
                    byte[] body = message.ToArray();
                    client.GetStream().Write(new byte[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length, 0 });
                    client.GetStream().Write(body);
                }
            }
            JoinGame(me, () => HKRoleItemManager.GetInstance().getItems().Count > 0);
            HKRequestManager.getInstance().SendChatMessage(HKSocialDefine.ChatChannel.Private, c.Id, HKSocialDefine.ChatType.NormalChat, "你好");
            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            HKUIRiftWindow rift = HKUIManager.GetInstance().OpenWindow<HKUIRiftWindow>(HKUIDefine.WindowType.RiftWindow);
            RunUntil(() => rift.riftlistWin.btnTeam.onClick.Count > 0);
            UICamera.Tap(rift.riftlistWin.btnTeam.gameObject);
            HKTeamListWindow teams = HKUIManager.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow);
            RunUntil(() => teams.btnCreate.onClick.Count > 0);
            UICamera.Tap(teams.btnCreate.gameObject);
            HKTeamItem team = null;
            RunUntil(() => (team = teams.GetComponentsInChildren<HKTeamItem>().FirstOrDefault(t => t.OnJiaHaoClick != null)) != null);
            team.OnJiaHaoClick();
            HKHeroListClassifyWindow groups = HKUIManager.GetInstance().GetWindow<HKHeroListClassifyWindow>(HKUIDefine.WindowType.HeroListClassifyWindow);
            RunUntil(() => groups.m_wrap.GetDataLength() == 2);
            PumpUntil(() => false, 300);
            cb.GetStream().Read(new byte[cb.Available]);
            cc.GetStream().Read(new byte[cc.Available]);
            foreach (HKHeroItem row in groups.m_wrap.getItemList().Cast<HKHeroItem>().ToList())
            {
                UICamera.Tap(row.btnSendInvite.gameObject);
            }
            RunUntil(() => cb.Available > 0 && cc.Available > 0);
            Assert.True(cb.Available > 0 && cc.Available > 0);
            UICamera.Tap(groups.callssifyTable.transform.Find("1").gameObject);
            Assert.Equal("您还没有公会", groups.labelNoHero.text);
            UICamera.Tap(groups.callssifyTable.transform.Find("2").gameObject);
            RunUntil(() => groups.m_wrap.GetDataLength() == 1);
            Assert.Equal("丙", ((HKHeroItem)groups.m_wrap.getItemList()[0]).model.heroName);
        }
    }

    // The ladder's layout (its Config button): six mercenaries listed, five placed, the sixth refused; the layout saved
    // on closing is kept by the server.
    [Fact]
    public void FiveMercenariesArePlacedInTheLadderLayoutAndASixthIsRefused()
    {
        Role me = NewRole();
        lock (server.World)
        {
            for (int id = 1; id <= 6; id++)
            {
                me.Mercens.Add(new[] { id, 1001 + id % 2, 0, 1, 0, 0, 1, 0, 0, 0 });
            }
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenSpellManager.GetInstance().LoadAllMercenSpellDatas(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 6);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKLadderWindow ladder = HKUIManager.GetInstance().OpenWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
        RunUntil(() => ladder.configBtn.onClick.Count > 0);
        UICamera.Tap(ladder.configBtn.gameObject);
        HKEmployeeLayoutWindow layout = HKUIManager.GetInstance().GetWindow<HKEmployeeLayoutWindow>(HKUIDefine.WindowType.EmployeeLayoutWindow);
        RunUntil(() => layout.advenceContent.getItemList().Count == 6);
        PumpUntil(() => false, 300, true);
        foreach (BaseListItem item in layout.advenceContent.getItemList())
        {
            UICamera.Tap(item.gameObject);
        }
        RunUntil(() => !layout.clickMask.activeSelf);
        Assert.False(((HKEmployeeItem)layout.advenceContent.getItemList()[5]).data.isSelect);
        UICamera.Tap(layout.backBtn.gameObject);
        RunUntil(() => me.Layout.Count == 5);
        lock (server.World)
        {
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, me.Layout.Select(m => m[0]));
            Assert.Equal(5, me.Layout.Select(m => m[1]).Distinct().Count());
        }
        // The config button left the ladder window's static refresh switch off; the game's start has it on.
        HKLadderWindow.IsRefresh = true;
    }

    // The exp stones the auto place picks for a 漠巫 of level 2's 火枪手 bring the preview (-101210) of level 2: the level
    // labels show the mercenary's level 1 now and the 2 it reaches.
    [Fact]
    public void TheFeedPreviewShowsTheLevelNowAndTheLevelReached()
    {
        Role me = NewRole(occupation: 101);
        lock (server.World)
        {
            me.Level = 2;
            me.Mercens.Add(new[] { 1, 1001, 0, 1, 0, 0, 1, 0, 0, 0 });
        }
        HKMercenModelManager.GetInstance().LoadAllMercenDatas(null);
        HKMercenModelUpgradeManager.GetInstance().LoadAllData(null);
        HKItemDataManager.GetInstance().LoadAllItemData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKMercenNetData.GetInstance().m_mercenNetData.Count == 1 && HKRoleItemManager.GetInstance().getCountByItemModelId(9441) == 5);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, HKModuleDefine.moduleType.Mercen);
        HKMercenWindowManager window = HKUIManager.GetInstance().GetWindow<HKMercenWindowManager>(HKUIDefine.WindowType.MercenWindow);
        RunUntil(() => window.detailInfo.currData != null);

        UICamera.Tap(window.detailInfo.tunshiBtn.gameObject);
        RunUntil(() => window.tunshiWin.autoInlayBtn.onClick.Count > 0);
        UICamera.Tap(window.tunshiWin.autoInlayBtn.gameObject);
        RunUntil(() => window.tunshiWin.lvPreview == 2);
        Assert.Equal("[5F7477]Lv.[C6E7EC]1", window.tunshiWin.lvNowLabel.text);
        Assert.Equal("[5F7477]Lv.[C6E7EC]2", window.tunshiWin.lvPreviewLabel.text);
    }
}
