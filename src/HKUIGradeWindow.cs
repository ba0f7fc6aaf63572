/*
 * Runs a post-battle results panel: it works out which result sections apply, stacks them top to
 * bottom inside a frame sized to fit, and then fades them in one after another by adding to a
 * shared running delay. ShowGrade (either overload) builds or takes a GradeInfo and may first move
 * the camera through CommonOperation and SetCamera. SetShowGrade then lays out the sections and,
 * half a second later, calls ShowGuanQiaResult, whose Show* calls all read and advance totalDelay.
 * ShowTipLabel finally enables the close button and, in some scenes, auto-close timers.
 * OnMaskClick closes the panel and chooses the follow-up window, with autoCloseTime acting as a
 * token that cancels stale timers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Results window; a showing needs OnOpen, then a ShowGrade call, and it is ended by OnMaskClick.
/// </summary>
public class HKUIGradeWindow : HKUIWindowBase
{
    private const bool isDebug = true;

    public float StarSpanTime = 0.4f;
    /// <summary>
    /// Root of all result content. OnMaskClick ignores clicks while this is inactive, so the panel
    /// cannot close before SetShowGrade has finished the layout.
    /// </summary>
    public GameObject m_gradeWindowObject;
    /// <summary>
    /// Frame pieces placed by SetShowGrade. Element 0 is resized to the content height and sits at
    /// the bottom edge. Element 1 goes under the title band in max-particle mode. The other
    /// elements are snapped to the top edge (index below 2) or to the bottom edge.
    /// </summary>
    public List<UISprite> frameSprite;
    public GameObject winObj;
    public GameObject victoryParticleObj;
    public GameObject failObj;
    public UIWidget bestRecordObj;
    public UIWidget timeObj;
    public UIWidget commonObj1;
    public UIWidget commonObj2;
    public UIWidget commonObj3;
    public UIWidget shilianObj;
    public UIWidget pvpObj;
    public UIWidget attrObj;
    /// <summary>
    /// Pool of attribute icon sprites. ShowTreasure reuses the entries in order and clones element
    /// 0 when more are needed, so the pool must start with at least one entry.
    /// </summary>
    public List<UISprite> attrList = new List<UISprite>();
    public GameObject goodsObj;//物品掉落
    public UIWidget plusObj;
    public UIWidget ladderLossObj;
    public UIWidget ladderRankingChangeObj;
    public UIWidget ladderExtraObj;
    public UIWidget worldBossRanking;//世界BOSS排名
    public UIWidget worldBossKillReward;//击杀世界BOSS获得金币
    public UIWidget riftObj;//试炼之域奖励
    /// <summary>
    /// The BoxCollider2D of this button is disabled while results animate (OnOpen,
    /// HideResultWidget) and enabled again only by ShowTipLabel's delayed callback.
    /// </summary>
    public GameObject m_backMainCityButton;//返回主城按钮

    /// <summary>
    /// Length of each fade, and also the step that each reveal adds to totalDelay. For example, 10
    /// staggered items span about 1 second.
    /// </summary>
    public float alphaDuration = 0.1f;//alpha动画0.1秒
    /// <summary>
    /// Running start time for the next fade. ShowGuanQiaResult sets it to 0, and each Show* method
    /// schedules its tweens at the current value and then advances it.
    /// </summary>
    public float totalDelay = 1.0f;//延时显示各个项

    /// <summary>
    /// Optional callback stored by ShowGrade and cleared by OnOpen. When set, OnMaskClick runs it
    /// once instead of the scene-based routing.
    /// </summary>
    private System.Action closeAction;

    /// <summary>
    /// Star container widgets. ShowScore reads indices 0, 1 and 2 directly, so this list needs at
    /// least three entries.
    /// </summary>
    public List<UIWidget> starsWidgetList;
    /// <summary>
    /// Star fill sprites. ShowScore fills index 0 to grade-1 completely, so grade must not exceed
    /// the array length.
    /// </summary>
    public UISprite[] stars;
    /// <summary>
    /// Anchor that newRecordObj is moved under when the time row reports a new record.
    /// ShowShilianLaebelParticle uses shilianNewRecord for the same object.
    /// </summary>
    public GameObject pveNewRecord;

    private HKItemDataBase currentShowItemDataBase;
    public ParticleSystem ShengliParticleSystem;
    /// <summary>
    /// Hooks the back button and hides every result widget, so the first opening starts with all
    /// fades at zero.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(m_backMainCityButton).onClick += OnMaskClick;
        
        HideResultWidget();
    }

    /// <summary>
    /// Closes the results. Resetting autoCloseTime first makes any pending auto-close timer, which
    /// compares its captured timestamp, do nothing.
    /// </summary>
    public void OnMaskClick(GameObject go = null)
    {
        autoCloseTime = DateTime.Now;

        // Clicks that arrive before SetShowGrade has activated the content are ignored, with no
        // other side effects apart from the token reset.
        if (!m_gradeWindowObject.activeSelf)
            return;

        // Closes the window, then bans MenuWindow and lifts the JoyPanel ban that OnOpen added.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GradeWindow, true);
        HideResultWidget();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.MenuWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
		
        // The world boss scene raises a flag on the team data before routing continues.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss01")
        {
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().inGuildBossScene = true;
        }

        // In a scuffle scene the hero's power is set back to Friendly on close.
        if (CommonTools.IsInScuffleScene())
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.power = HKSpriteDefine.HKSpritePower.Friendly;
        }

        // A caller-supplied close callback replaces all routing below. It is nulled after running
        // so it fires only once per showing.
        if (closeAction != null)
        {
            closeAction();
            closeAction = null;
        }
        else
        {
            // The QueRomit scene returns here without clearing the stage data or broadcasting
            // AfterGradeWindowClose.
            if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_QueRomit")
                return;

            // The dungeon scene opens its message window and stops; the stage data is not cleared
            // on this path.
            if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Dungeon")
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonMessageWindow);
                return;
            }

            // A rift victory reopens the hero info and auto-fight windows and hands off to the
            // rift scene instead of broadcasting.
            if (CommonTools.IsInRift() && currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.AutoFightWindow);
                HKScene_Rift.OpenOtherWindow(0);
                return;
            }

            // Picks which window AfterGradeWindowClose listeners should receive. It stays None
            // when no scene test matches, for example a plain world-map stage.
            HKUIDefine.WindowType wType = HKUIDefine.WindowType.None;
            if (IsBranchInstance)
            {
                wType = HKUIDefine.WindowType.BranchInstanceWindow;
                // Records the branch instance map id before the stage data is cleared on the lines
                // below.
                HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().lastInstanceId = HKGuanQiaPlay.Instance.data.dituId;
            }
            else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
            {
                wType = HKUIDefine.WindowType.ShiLianZhiDiWindow;
            }
            else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_PveTianTi")
            {
                wType = HKUIDefine.WindowType.LadderWindow;
            }
            else if (HKApplicationEvent.IsInGuildBossScene())
            {
                wType = HKUIDefine.WindowType.GuildTeamWindow;
            }
            else if (CommonTools.IsInHuntKill())
            {
                wType = HKUIDefine.WindowType.HuntKillWindow;
            }
            else if (CommonTools.IsInHuntKill()) {
                wType = HKUIDefine.WindowType.HuntKillWindow;
            }

            // Clears the stage, broadcasts the chosen window type and resets the branch flag. The
            // flag must be reset because ShowGrade(WindowType) only ever sets it to true.
            HKGuanQiaPlay.Instance.ClearGuanQia();
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.AfterGradeWindowClose, wType);
            IsBranchInstance = false;

            // A further CloseWindow call for this window is queued one second after the broadcast.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, delegate
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GradeWindow, true);
            });
        }
    }

    /// <summary>
    /// Set by ShowGrade(WindowType) when the map is a branch instance; OnMaskClick reads it to
    /// route to BranchInstanceWindow and then clears it.
    /// </summary>
    private bool IsBranchInstance = false;

    /// <summary>
    /// Prepares a fresh showing: it resets the auto-close token, removes hero buffs, hides the HUD
    /// via event, disables the close button and hides the content. Because it also clears
    /// closeAction, ShowGrade must be called after the window opens, or its close callback is lost.
    /// </summary>
    public override void OnOpen()
    {
        autoCloseTime = DateTime.Now;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteBuff.RemoveAllBuff();
        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.HudeActiveSelf, null);
        BoxCollider2D trigger = m_backMainCityButton.GetComponent<BoxCollider2D>();
        if (trigger != null)
            trigger.enabled = false;
        m_gradeWindowObject.SetActive(false);
        closeAction = null;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
    }

    private void ShowMessageWindow()
    {
        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.QueDongOrMiLuoShengLi,null);
    }

    public void SetShowGrade(GradeInfo gradeInfo)
    {
        // Rewinds the particle pool cursor so ShowParticleSystem reuses pooled particles from
        // index 0 for this showing.
        currParticleCount = 0;

        if (gradeInfo == null)
        {
            HKDebug.LogOrange("没有值故无法显示结算界面", "HKDEBUG");
            return;
        }
        // GradeShowManager.ClearGradeInfo is applied to the info before it becomes the current
        // one.
        GradeShowManager.ClearGradeInfo(gradeInfo);
        currGradeInfo = gradeInfo;

        // HEIGHT adds up the total panel height, starting with the 50-unit mask strip. Later it is
        // turned into the running top y used to place sections.
        int HEIGHT = 0;
        int WIN_TITLE_HEIGHT = 0;
        int BG_MASK_HEIGHT = 50;
        HEIGHT += BG_MASK_HEIGHT;

        // Max-particle mode reserves a 350-unit title band for the victory or fail particle
        // object. The compact mode shows winObj in a 115-unit band and plays the win or lose sound
        // at once.
        if (IsShowMaxParticle())
        {
            WIN_TITLE_HEIGHT = 350;
            HEIGHT += WIN_TITLE_HEIGHT;
        }
        else
        {
            winObj.SetActive(true);

            if (gradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
                HKAudio.Play("Sound_at_win");
            else if (gradeInfo.winText == "平局")
                HKAudio.Play("Sound_at_lose");
            else
                HKAudio.Play("Sound_at_lose");

            WIN_TITLE_HEIGHT = 115;
            HEIGHT += WIN_TITLE_HEIGHT;
        }

        // Visible sections in top-to-bottom order. The placement loop below walks this list and
        // steps down by each section's height.
        List<GameObject> objList = new List<GameObject>();

        // Ladder sections are switched off first so that state from a previous showing cannot
        // remain; only the branches below turn them back on.
        ladderRankingChangeObj.gameObject.SetActive(false);
        ladderLossObj.gameObject.SetActive(false);
        ladderExtraObj.gameObject.SetActive(false);
        // LADDER_MAX_HEIGHT is both added here and later taken away when placing ladderLossObj, so
        // the two stay consistent.
        int LADDER_MAX_HEIGHT = 270; //初始位置
        // Ladder results: a victory adds a 150-unit rank-change row, any other result except a
        // draw adds the 270-unit loss panel, and a draw adds neither.
        if (currGradeInfo.showGradeType == HKUIDefine.WindowType.LadderWindow)
        {
            if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
            {
                HEIGHT += 150;
                ladderRankingChangeObj.gameObject.SetActive(true);
                objList.Add(ladderRankingChangeObj.gameObject);
            }
            else if (gradeInfo.CombatResults != HKGuanQiaPlay.GraduationResults.Draw)
            {
                HEIGHT += LADDER_MAX_HEIGHT;
                ladderLossObj.gameObject.SetActive(true);
                objList.Add(ladderLossObj.gameObject);
            }
        }

        // BEST_RECORD_HEIGHT is extra spacing that the time row takes on in max-particle mode (set
        // to 0 when a best record exists). BEST_RECORD_MAX_HEIGHT is the step the placement loop
        // moves down after the best record row.
        int BEST_RECORD_HEIGHT = 30;
        int BEST_RECORD_MAX_HEIGHT = 90;
        if (gradeInfo.isHaveBestRecord)
        {
            if (IsShowMaxParticle())
            {
                HEIGHT += 90;
                BEST_RECORD_HEIGHT = 0;
            }
            else
            {
                BEST_RECORD_MAX_HEIGHT = 90;
                HEIGHT += BEST_RECORD_MAX_HEIGHT;
            }

            bestRecordObj.gameObject.SetActive(true);
            objList.Add(bestRecordObj.gameObject);
        }
        else
        {
            bestRecordObj.gameObject.SetActive(false);
        }

        int TIME_MAX_HEIGHT = 120;
        // Same test as in ShowScore: the time row appears only when showTimeObj is set and at
        // least one of pass time, grade or the time string has a value.
        if (gradeInfo.showTimeObj &&
                (gradeInfo.passTime >= 0 || gradeInfo.grade >= 0 || gradeInfo.passTimeStr.Length > 0))
        {
            // In compact mode a Fail result still shows the row but adds no height, while the
            // placement loop still steps down TIME_MAX_HEIGHT (120) after it.
            if (IsShowMaxParticle())
            {
                TIME_MAX_HEIGHT += BEST_RECORD_HEIGHT;
                HEIGHT += TIME_MAX_HEIGHT;
            }
            else if (gradeInfo.CombatResults != HKGuanQiaPlay.GraduationResults.Fail)
            {
                TIME_MAX_HEIGHT = 120;
                HEIGHT += TIME_MAX_HEIGHT;
            }

            timeObj.gameObject.SetActive(true);
            objList.Add(timeObj.gameObject);
        }
        else
            timeObj.gameObject.SetActive(false);

        int PVP_MAX_HEIGHT = 200;
        // The PvP row needs a victory or a fail, and exactly one pvpList entry per label in
        // pvpObjs.
        bool isPvP = ((currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory || currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Fail) && currGradeInfo.pvpList.Count == pvpObjs.Length);
        pvpObj.gameObject.SetActive(isPvP);
        if (isPvP)
        {
            HEIGHT += PVP_MAX_HEIGHT;
            objList.Add(pvpObj.gameObject);
        }

        // Each of the three common rows adds 150 when its value string is non-empty. The placement
        // loop steps down by its default 150 for them.
        commonObj1.gameObject.SetActive(gradeInfo.commonValue1.Length > 0);
        if (gradeInfo.commonValue1.Length > 0)
        {
            HEIGHT += 150;
            objList.Add(commonObj1.gameObject);
        }

        commonObj2.gameObject.SetActive(gradeInfo.commonValue2.Length > 0);
        if (gradeInfo.commonValue2.Length > 0)
        {
            HEIGHT += 150;
            objList.Add(commonObj2.gameObject);
        }

        commonObj3.gameObject.SetActive(gradeInfo.commonValue3.Length > 0);
        if (gradeInfo.commonValue3.Length > 0)
        {
            HEIGHT += 150;
            objList.Add(commonObj3.gameObject);
        }


        // The trial section is 250 tall when every label has a parameter and 200 otherwise. Its
        // divider line moves to -248 or -198 to match.
        int SHILIAN_MAX_HEIGHT = 0;
        shilianObj.gameObject.SetActive(gradeInfo.shilianParam.Count > 0);
        if (gradeInfo.shilianParam.Count > 0)
        {
            bool isOK = gradeInfo.shilianParam.Count == shilianLabels.Length;
            SHILIAN_MAX_HEIGHT = isOK ? 250 : 200;
            HEIGHT += SHILIAN_MAX_HEIGHT;
            shilianSpriteLine.transform.localPosition = new Vector3(shilianSpriteLine.transform.localPosition.x, isOK ? -248 : -198);
            objList.Add(shilianObj.gameObject);
        }

        // Rankings are shown in three columns, so the height grows by 60 for each full row of
        // three plus 80. For example, 7 entries give 7/3=2, so 2*60+80=200.
        int BOSS_RANKING_HEIGHT = 0;
        worldBossRanking.gameObject.SetActive(gradeInfo.worldBossRankingCount > 0);
        if (gradeInfo.worldBossRankingCount > 0)
        {
            BOSS_RANKING_HEIGHT = (gradeInfo.worldBossRankingCount / 3) * 60 + 80;
            HEIGHT += BOSS_RANKING_HEIGHT;
            objList.Add(worldBossRanking.gameObject);
        }

        int ATTR_MAX_HEIGHT = 90;
        attrObj.gameObject.SetActive(gradeInfo.attrList.Count > 0);
        if (gradeInfo.attrList.Count > 0)
        {
            HEIGHT += ATTR_MAX_HEIGHT;
            objList.Add(attrObj.gameObject);
        }

        // When there are no goods, the 20 units are added to ATTR_MAX_HEIGHT as well as HEIGHT.
        // The placement loop then steps down past the attribute row by the same extra amount.
        int GOOD_MAX_HEIGHT = 170;
        goodsObj.gameObject.SetActive(gradeInfo.goodsList.Count > 0);
        if (gradeInfo.goodsList.Count > 0)
        {
            HEIGHT += GOOD_MAX_HEIGHT;
            objList.Add(goodsObj.gameObject);
        }
        else        // 无装备的情况，条框过窄
        {
            int N = 20;
            ATTR_MAX_HEIGHT += N;
            HEIGHT += N;
        }

        int PLUXOBJ_MAX_HEIGHT = 75;
        if (gradeInfo.isShowPlusObj)
        {
            HEIGHT += PLUXOBJ_MAX_HEIGHT;
            plusObj.gameObject.SetActive(true);
            objList.Add(plusObj.gameObject);
        }
        else
        {
            plusObj.gameObject.SetActive(false);
        }

        // Kill rewards: 150 for the first line plus 60 for each further line. For example, 3 lines
        // give 150+2*60=270.
        int WORLDBOSS_REWARD_MAX_HEIGHT = 0;
        worldBossKillReward.gameObject.SetActive(gradeInfo.worldBossKillRewardCount > 0);
        if (gradeInfo.worldBossKillRewardCount > 0)
        {
            WORLDBOSS_REWARD_MAX_HEIGHT = 150 + (gradeInfo.worldBossKillRewardCount - 1) * 60;
            HEIGHT += WORLDBOSS_REWARD_MAX_HEIGHT;
            objList.Add(worldBossKillReward.gameObject);
        }

        int RIFT_QUESTION_MAX_HEIGHT = 200;
        riftObj.gameObject.SetActive(gradeInfo.RiftDesc.Length > 0);
        if (gradeInfo.RiftDesc.Length > 0)
        {
            HEIGHT += RIFT_QUESTION_MAX_HEIGHT;
            objList.Add(riftObj.gameObject);
        }

        // The extra diamond row is enabled whenever extraDiamond is positive, whatever the result.
        // It is placed with the default 150 step.
        if (gradeInfo.extraDiamond > 0)
        {
            HEIGHT += 150;
            ladderExtraObj.gameObject.SetActive(true);
            objList.Add(ladderExtraObj.gameObject);
        }

        // Frame height leaves out the mask strip. In max-particle mode it also leaves out the
        // title band but adds 30. Worked case: 50+350 title+90 best+120 time+90 attr+170
        // goods=870, so frame height=870-350+30-50=500.
        if (IsShowMaxParticle())
            frameSprite[0].height = HEIGHT - WIN_TITLE_HEIGHT + 30 - BG_MASK_HEIGHT;
        else
            frameSprite[0].height = HEIGHT - BG_MASK_HEIGHT;

        // HEIGHT/2 is integer division, so the frame edges land at whole units around the panel
        // centre.
        for (int i = 0, imax = frameSprite.Count; i < imax; i++)
        {
            // 图片位置重置,保证只有删减情况下才能显示不满的情况
            if (i == 0)
                frameSprite[0].transform.localPosition = new Vector3(frameSprite[0].transform.localPosition.x, -(HEIGHT / 2) + BG_MASK_HEIGHT);
            else if (IsShowMaxParticle() && i == 1)
                frameSprite[i].transform.localPosition = new Vector3(frameSprite[i].transform.localPosition.x, (HEIGHT / 2) - WIN_TITLE_HEIGHT + 30);
            else
                frameSprite[i].transform.localPosition = new Vector3(frameSprite[i].transform.localPosition.x, i < 2 ? (HEIGHT / 2) : -(HEIGHT / 2) + BG_MASK_HEIGHT);
        }

        // The title object is centred in its band at HEIGHT/2 - WIN_TITLE_HEIGHT/2. Both branches
        // then turn HEIGHT into the top y of the first section. In the 870 example: 435-350=85.
        if (IsShowMaxParticle())
        {
            float yPos = HEIGHT / 2 - WIN_TITLE_HEIGHT / 2;
            if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
                victoryParticleObj.transform.localPosition = new Vector3(victoryParticleObj.transform.localPosition.x, yPos);
            else if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Fail)
                failObj.transform.localPosition = new Vector3(failObj.transform.localPosition.x, yPos);

            HEIGHT = HEIGHT / 2 - WIN_TITLE_HEIGHT;
        }
        else
        {
            winObj.transform.localPosition = new Vector3(winObj.transform.localPosition.x, HEIGHT / 2);
            HEIGHT = HEIGHT / 2 - WIN_TITLE_HEIGHT;
        }

        // The loss panel is placed first and taken out of the list so that the generic loop below
        // does not place it a second time.
        if (objList.Contains(ladderLossObj.gameObject))
        {
            ladderLossObj.transform.localPosition = new Vector3(ladderLossObj.transform.localPosition.x, HEIGHT);
            HEIGHT -= LADDER_MAX_HEIGHT;
            objList.Remove(ladderLossObj.gameObject);
        }

        // Each section's local y is set to the running HEIGHT, and then HEIGHT drops by that
        // section's height. In the 870 example: best record at 85, time at -5, attributes at -125,
        // goods at -215. Types not listed below step down 150.
        for (int i = 0, imax = objList.Count; i < imax; i++)
        {
            objList[i].transform.localPosition = new Vector3(objList[i].transform.localPosition.x, HEIGHT);
            if (objList[i] == bestRecordObj.gameObject)
            {
                HEIGHT -= BEST_RECORD_MAX_HEIGHT;
            }
            else if (objList[i] == timeObj.gameObject)
            {
                HEIGHT -= TIME_MAX_HEIGHT;
            }
            else if (objList[i] == pvpObj.gameObject)
            {
                pvpObj.transform.localPosition = new Vector3(pvpObj.transform.localPosition.x, HEIGHT);
                HEIGHT -= PVP_MAX_HEIGHT;
            }
            else if (objList[i] == shilianObj.gameObject)
            {
                // Works out to HEIGHT minus SHILIAN_MAX_HEIGHT, so 250 or 200.
                HEIGHT = HEIGHT - 150 - (SHILIAN_MAX_HEIGHT - 150);
            }
            else if (objList[i] == worldBossRanking.gameObject)
            {
                HEIGHT -= BOSS_RANKING_HEIGHT;
            }
            else if (objList[i] == worldBossKillReward.gameObject)
            {
                HEIGHT -= WORLDBOSS_REWARD_MAX_HEIGHT;
            }
            else if (objList[i] == attrObj.gameObject)
            {
                HEIGHT -= ATTR_MAX_HEIGHT;
            }
            else if (objList[i] == riftObj.gameObject)
            {
                HEIGHT -= RIFT_QUESTION_MAX_HEIGHT;
            }
            else if (objList[i] == goodsObj.gameObject)
            {
                HEIGHT -= GOOD_MAX_HEIGHT;
            }
            else if (objList[i] == plusObj.gameObject)
            {
                HEIGHT -= PLUXOBJ_MAX_HEIGHT;
            }
            else
            {
                HEIGHT -= 150;
            }
        }

        // After the layout the content becomes visible and clickable. Monster behaviours are
        // switched off, and the staged reveal starts half a second later.
        m_gradeWindowObject.SetActive(true);

        // 战斗-缴械
        Dictionary<string, HKSpriteMonsterL> monsters = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters;
        foreach (HKSpriteMonsterL monster in monsters.Values)
        {
            if (monster != null && monster.Behavior != null)
            {
                monster.Behavior.Enable = false;
            }
        }
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
        {
            ShowGuanQiaResult();
        });
    }

    /// <summary>
    /// Puts every animated widget back to its pre-reveal state: alpha 0, the star fills empty, the
    /// badges and particle objects hidden, and the close button collider off. Every fade in a new
    /// showing then starts from invisible.
    /// </summary>
    private void HideResultWidget()
    {
        BoxCollider2D trigger = m_backMainCityButton.GetComponent<BoxCollider2D>();
        if (trigger != null)
            trigger.enabled = false;

        clickTipLabel.alpha = 0;
        winLabel.alpha = 0;

        timeObj.alpha = 0;
        timeLabel.alpha = 0;
		
		victoryParticleObj.SetActive(false);
        failObj.SetActive(false);
        winObj.SetActive(false);
		
        bestRecordObj.alpha = 0;
        plusObj.alpha = 0;
        labelBestRecordName.alpha = 0;
        labelBestRecordTime.alpha = 0;
        labelSuitPlus.alpha = 0;
        labelQueRomitBuffPlus.alpha = 0;
        labelGuildPlus.alpha = 0;


        commonObj1.alpha = 0;
        commonObj2.alpha = 0;
        commonObj3.alpha = 0;

        commonTypeName1.alpha = 0;
        commonValue1.alpha = 0;
        commonTypeName2.alpha = 0;
        commonValue2.alpha = 0;
        commonTypeName3.alpha = 0;
        commonValue3.alpha = 0;

        shilianObj.alpha = 0;
        // Touches only labels 0, 1, 3, 5 and so on; even indices above 0 are skipped. This is the
        // same set that ShowShilian fades in.
        for (int i = 0; i < shilianLabels.Length; i++)
        {
            if (i != 0 && (i + 1) % 2 != 0) continue;
            shilianLabels[i].alpha = 0;
        }

        newRecordObj.gameObject.SetActive(false);

        pvpObj.alpha = 0;

        ladderExtraObj.alpha = 0;
        ladderRankingChangeObj.alpha = 0;
        ladderLossObj.alpha = 0;

        for (int i = 0, imax = pvpObjs.Length; i < imax; i++)
        {
            pvpObjs[i].alpha = 0;
        }

        for (int i = 0; i < starsWidgetList.Count; i++)
        {
            UIWidget starWidget = starsWidgetList[i];
            starWidget.alpha = 0;
        }
        for (int i = 0, imax = stars.Length; i < imax; i++)
        {
            stars[i].fillAmount = 0f;
        }

        attrObj.alpha = 0;
        for (int i = 0, imax = attrList.Count; i < imax; i++)
        {
            attrList[i].alpha = 0;
        }

        // Pooled reward items are hidden with alpha 0.01 rather than 0.
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            UIWidget rewardItemWidget = rewardItemList[i].GetComponent<UIWidget>();
            rewardItemWidget.gameObject.SetActive(false);
            rewardItemWidget.alpha = 0.01f;
        }

        // Disabling the spring panel and dropping its onFinished stops any paging chain left over
        // from a previous showing.
        springPane.enabled = false;
        springPane.onFinished = null;

        worldBossKillReward.alpha = 0f;
        worldBossRanking.alpha = 0f;
        riftObj.alpha = 0f;

        labelAutoLastTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// The call order is the reveal order. Each method schedules its tweens at the current
    /// totalDelay and then advances it, so moving a call changes when that section appears, not
    /// where it is placed.
    /// </summary>
    public void ShowGuanQiaResult()
    {
        totalDelay = 0f;
        ShowTitle();
        ShowLadder();
        ShowBestRecord();
        ShowScore();
        PVPData();
        ShowCommon1();
        ShowCommon2();
        ShowCommon3();
        ShowShilian();
        ShowWorldBossRanking();
        ShowTreasure();
        ShowLoadderExtra();
        ShowWorldBossKillReward();
        ShowRift();
        ShowRewardItems();
        ShowPlus();
    }

    /// <summary>
    /// In max-particle mode the title is the particle object plus half a second of lead time. In
    /// compact mode it optionally plays the victory effect (+0.3 s) and then fades in the result
    /// text.
    /// </summary>
    private void ShowTitle()
    {
        if (IsShowMaxParticle())
        {
            if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
            {
                victoryParticleObj.SetActive(true);
                HKAudio.Play("Sound_at_win");
            }
            else if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Fail)
            {
                failObj.SetActive(true);
            }
            totalDelay += 0.5f;
        }
        else
        {
            if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelay, delegate
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, false, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, true, false);
                });
                totalDelay += 0.3f;
            }
            // 设置文字
            if (currGradeInfo != null)
                winLabel.text = currGradeInfo.winText;
            else
                winLabel.text = new GradeInfo().winText;
            // Short result texts are spaced out: a two-character text gets spacingX 30, and longer
            // texts get 0.
            winLabel.spacingX = (winLabel.text.Length > 2) ? 0 : 30;
            TweenAlpha tWinLabel = TweenAlpha.Begin(winLabel.gameObject, alphaDuration, 1f);
            tWinLabel.delay = totalDelay;
            totalDelay += alphaDuration;
        }
    }

    /// <summary>
    /// Arena only, and only for a victory or a fail. The row is hidden if the label count does not
    /// match the data.
    /// </summary>
    private void PVPData()
    {
        if (currGradeInfo.showGradeType != HKUIDefine.WindowType.JingJiChangWindow)
            return;

        if (currGradeInfo.CombatResults != HKGuanQiaPlay.GraduationResults.Victory &&
            currGradeInfo.CombatResults != HKGuanQiaPlay.GraduationResults.Fail)
            return;

        if (currGradeInfo.pvpList.Count != pvpObjs.Length)
        {
            pvpObj.gameObject.SetActive(false);
            return;
        }

        TweenAlpha t = TweenAlpha.Begin(pvpObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        UILabel temp;
        // All labels share the current delay until every third label, which triggers a particle
        // and advances one step. With 6 labels, labels 0-2 fade at d and labels 3-5 at d+0.1.
        for (int i = 0, imax = pvpObjs.Length; i < imax; i++)
        {
            temp = pvpObjs[i].gameObject.GetComponent<UILabel>();
            temp.text = currGradeInfo.pvpList[i];
            t = TweenAlpha.Begin(temp.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;

            if ((i + 1) % 3 == 0)
            {
                ExecutePartticle(t.delay, temp.transform);
                totalDelay += alphaDuration;
            }
        }
    }

    /// <summary>
    /// Fades in the best record row, then the holder's name and then the time, each one step apart
    /// with a particle burst.
    /// </summary>
    private void ShowBestRecord()
    {
        if (!currGradeInfo.isHaveBestRecord)
            return;

        TweenAlpha t = TweenAlpha.Begin(bestRecordObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        string name = string.Format("[c7e8ef]{0}[-]", currGradeInfo.bestRecordRoleName);
        bool isGuildName = currGradeInfo.bestRecordGuildName.Length > 0;
        // Uses NGUI colour markup; the guild name is wrapped in brackets only when it is
        // non-empty.
        labelBestRecordName.text = string.Format("[c7e8ef]{0}[-] {1}{2}{3}", currGradeInfo.bestRecordRoleName,
                                   isGuildName ? "[7eadb8]【" : string.Empty,
                                   currGradeInfo.bestRecordGuildName,
                                   isGuildName ? "】[-]" : string.Empty);

        t = TweenAlpha.Begin(labelBestRecordName.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelBestRecordName.transform);
        });
        totalDelay += alphaDuration;

        // The time label is placed 50 units past the name label's x plus its width, so it follows
        // the name whatever its length.
        float xPos = labelBestRecordName.transform.localPosition.x + labelBestRecordName.width + 50;
        // bestRecordTime is in whole seconds. For example, 125 gives "02 : 05".
        int minute = currGradeInfo.bestRecordTime / 60;
        int second = currGradeInfo.bestRecordTime % 60;
        labelBestRecordTime.text = minute.ToString("D2") + " : " + second.ToString("D2");
        labelBestRecordTime.transform.localPosition = new Vector3(xPos, labelBestRecordTime.transform.localPosition.y);
        t = TweenAlpha.Begin(labelBestRecordTime.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelBestRecordTime.transform);
        });
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Reveals three bonus lines, each with a particle. When this section is shown, it is the one
    /// that calls ShowTipLabel; ShowRewardItems and RewardTween skip it in that case.
    /// </summary>
    private void ShowPlus()
    {
        if (!currGradeInfo.isShowPlusObj)
            return;

        TweenAlpha t = TweenAlpha.Begin(plusObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        labelSuitPlus.text = string.Format("[c7e8ef]套装加成金币 [2fdcd6]{0}%[-] 经验 [2fdcd6]{1}%[-]",
                                            currGradeInfo.suitAddGold, currGradeInfo.suitAddExp);
        t = TweenAlpha.Begin(labelSuitPlus.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelSuitPlus.transform);
        });
        totalDelay += alphaDuration;

        labelQueRomitBuffPlus.text = string.Format("[c7e8ef]梅洛密室BUFF加成经验 [2fdcd6]{0}%[-]", currGradeInfo.queRomitBuffAddExp);
        t = TweenAlpha.Begin(labelQueRomitBuffPlus.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelQueRomitBuffPlus.transform);
        });
        totalDelay += alphaDuration;

        labelGuildPlus.text = string.Format("[c7e8ef]公会占领关卡加成金币 [2fdcd6]{0}%[-] 经验 [2fdcd6]{1}%[-]",
                                            currGradeInfo.guildAddGold, currGradeInfo.guildAddExp);
        t = TweenAlpha.Begin(labelGuildPlus.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelGuildPlus.transform);
        });
        totalDelay += alphaDuration;
        // ShowPlus runs last, so this delay already includes the step that ShowRewardItems added
        // for each reward item.
        ShowTipLabel(totalDelay);
    }

    /// <summary>
    /// Reveals the time/score row, the stars when a grade applies, and the time value. It may also
    /// attach the new-record badge.
    /// </summary>
    private void ShowScore()
    {
        if (currGradeInfo.showTimeObj &&
            (currGradeInfo.passTime >= 0 || currGradeInfo.grade >= 0 || currGradeInfo.passTimeStr.Length > 0))
        {
            TweenAlpha t = TweenAlpha.Begin(timeObj.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
            {
                HKAudio.Play("Sound_UI_Role_PropertyUpgrade");
            });
            totalDelay += alphaDuration;

            if (currGradeInfo.isShowStarNotCare || currGradeInfo.grade > 0)
            {
                int starNum = currGradeInfo.grade;
                int starCount = 0;
                // Fills one star per grade point; grade 2 fills stars 0 and 1.
                for (int i = 0; i < starNum; i++)
                {
                    stars[i].fillAmount = 1f;
                }

                // 星级点亮
                for (int i = 0; i < starNum + starCount; i++)
                {
                    if (this.gameObject == null)
                        return;
                    int temp = i;
                    // If the array is not exactly three stars long, this return exits the whole
                    // method, so the time label and new-record steps are skipped.
                    if (stars == null || stars.Length != 3 || stars[temp].gameObject == null)
                        return;
                    stars[temp].gameObject.SetActive(true);
                }

                // The three star widgets fade one step apart. Each callback plays the star sound
                // and effect only when that star was filled, so unearned stars fade in silently.
                UIWidget starWidget = starsWidgetList[0];
                t = TweenAlpha.Begin(starWidget.gameObject, alphaDuration, 1f);
                t.delay = totalDelay;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
                {
                    if (stars[0].fillAmount > 0)
                    {
                        HKAudio.Play("Sound_UI_Fx_StarIn");
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(starIntoPar[0], true);
                    }
                });
                totalDelay += alphaDuration;

                starWidget = starsWidgetList[1];
                t = TweenAlpha.Begin(starWidget.gameObject, alphaDuration, 1f);
                t.delay = totalDelay;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
                {
                    if (stars[1].fillAmount > 0)
                    {
                        HKAudio.Play("Sound_UI_Fx_StarIn");
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(starIntoPar[1], true);
                    }
                });
                totalDelay += alphaDuration;

                starWidget = starsWidgetList[2];
                t = TweenAlpha.Begin(starWidget.gameObject, alphaDuration, 1f);
                t.delay = totalDelay;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
                {
                    if (stars[2].fillAmount > 0)
                    {
                        HKAudio.Play("Sound_UI_Fx_StarIn");
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(starIntoPar[2], true);
                    }
                });
                totalDelay += alphaDuration;
            }

            // A non-negative passTime is formatted as minutes and seconds with the fractions
            // truncated. For example, 125.7 gives "02 : 05". A negative value falls back to
            // passTimeStr.
            if (currGradeInfo.passTime >= 0f)
            {
                HKDebug.Log("通关用时：" + currGradeInfo.passTime, "g", "HKDEBUG");
                float minute = (currGradeInfo.passTime / 60);
                float second = currGradeInfo.passTime % 60;
                timeLabel.text = ((int)minute).ToString("D2") + " : " + ((int)second).ToString("D2");
            }
            else
            {
                timeLabel.text = currGradeInfo.passTimeStr;
            }

            // With stars shown, the title and value are pushed out to ±220; without stars they sit
            // close to the centre at ±20.
            if (currGradeInfo.isShowStarNotCare || currGradeInfo.grade > 0)
            {
                timeTitleLabel.transform.localPosition = new Vector3(-220, timeTitleLabel.transform.localPosition.y);
                timeLabel.transform.localPosition = new Vector3(220, timeLabel.transform.localPosition.y);
                timeSpirteLine.transform.localPosition = new Vector3(0, timeSpirteLine.transform.localPosition.y);
            }
            else
            {
                timeTitleLabel.transform.localPosition = new Vector3(-20, timeTitleLabel.transform.localPosition.y);
                timeLabel.transform.localPosition = new Vector3(20, timeLabel.transform.localPosition.y);
                timeSpirteLine.transform.localPosition = new Vector3(0, timeSpirteLine.transform.localPosition.y);
            }
            // The vertical offsets differ because the time row is placed differently in the two
            // title modes.
            if (IsShowMaxParticle())
            {
                timeTitleLabel.transform.localPosition = new Vector3(timeTitleLabel.transform.localPosition.x, -70);
                timeLabel.transform.localPosition = new Vector3(timeLabel.transform.localPosition.x, -72);
                timeSpirteLine.transform.localPosition = new Vector3(timeSpirteLine.transform.localPosition.x, -143);
            }
            else
            {
                timeTitleLabel.transform.localPosition = new Vector3(timeTitleLabel.transform.localPosition.x, -58);
                timeLabel.transform.localPosition = new Vector3(timeLabel.transform.localPosition.x, -60);
                timeSpirteLine.transform.localPosition = new Vector3(timeSpirteLine.transform.localPosition.x, -118);
            }
            t = TweenAlpha.Begin(timeLabel.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
            {
                ShowParticleSystem(timeLabel.transform);
                HKAudio.Play("Sound_UI_Role_PropertyUpgrade");
            });
            totalDelay += alphaDuration;

            // The shared newRecordObj is moved under pveNewRecord and shown after the time label's
            // step.
            if (currGradeInfo.isNewRecord)
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelay, delegate
                {
                    newRecordObj.transform.parent = pveNewRecord.transform;
                    newRecordObj.transform.localPosition = Vector3.zero;
                    newRecordObj.transform.localScale = Vector3.one;
                    newRecordObj.gameObject.SetActive(true);
                });
            }

            // One more step is reserved whether or not a new record was shown.
            totalDelay += alphaDuration;
        }
    }

    /// <summary>
    /// Common rows: the panel fades at the current delay, then the value label one step later
    /// together with a particle. An empty value string skips the row, which matches the layout in
    /// SetShowGrade.
    /// </summary>
    private void ShowCommon1()
    {
        if (currGradeInfo.commonValue1.Length == 0)
            return;

        TweenAlpha t = TweenAlpha.Begin(commonObj1.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        commonTypeName1.text = currGradeInfo.commonTypeName1;
        commonValue1.text = currGradeInfo.commonValue1;

        t = TweenAlpha.Begin(commonTypeName1.gameObject, alphaDuration, 1f);
        t = TweenAlpha.Begin(commonValue1.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(commonValue1.transform);
        });
        totalDelay += alphaDuration;
    }

    private void ShowCommon2()
    {
        if (currGradeInfo.commonValue2.Length == 0)
            return;

        TweenAlpha t = TweenAlpha.Begin(commonObj2.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        commonTypeName2.text = currGradeInfo.commonTypeName2;
        commonValue2.text = currGradeInfo.commonValue2;

        t = TweenAlpha.Begin(commonTypeName2.gameObject, alphaDuration, 1f);
        t = TweenAlpha.Begin(commonValue2.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(commonValue2.transform);
        });
        totalDelay += alphaDuration;
    }

    private void ShowCommon3()
    {
        if (currGradeInfo.commonValue3.Length == 0)
            return;

        TweenAlpha t = TweenAlpha.Begin(commonObj3.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        commonTypeName3.text = currGradeInfo.commonTypeName3;
        commonValue3.text = currGradeInfo.commonValue3;

        t = TweenAlpha.Begin(commonTypeName3.gameObject, alphaDuration, 1f);
        t = TweenAlpha.Begin(commonValue3.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(commonValue3.transform);
        });
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Trial results: labels get a prefix plus the matching parameter. Extra parameters beyond the
    /// label count are ignored.
    /// </summary>
    private void ShowShilian()
    {
        if (currGradeInfo.shilianParam.Count == 0)
            return;

        TweenAlpha t = TweenAlpha.Begin(shilianObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        // 设置label数据
        UILabel label;
        for (int i = 0, imax = currGradeInfo.shilianParam.Count; i < imax; i++)
        {
            if (i > shilianLabels.Length - 1) break;
            label = shilianLabels[i];
            label.text = GetShilianLabelText(i) + currGradeInfo.shilianParam[i];
        }

        // 执行label显示
        for (int i = 0, imax = currGradeInfo.shilianParam.Count; i < imax; i++)
        {
            if (i > shilianLabels.Length - 1) break;
            // Only labels 0, 1, 3 and 5 are faded, each one step apart. Label 5 also brings up the
            // new-record badge.
            if (i != 0 && (i + 1) % 2 != 0) continue;
            label = shilianLabels[i];
            ShowShilianLaebelParticle(label, (i == 5));
        }
    }

    /// <summary>
    /// Returns the coloured caption for each trial label position; positions beyond 6 get no
    /// caption.
    /// </summary>
    private string GetShilianLabelText(int _index)
    {
        switch (_index)
        {
            case 0:
                return "[c7e8ef]难度经验 : [2fdcd6]";
            case 1:
                return "[c7e8ef]挑战波数 : [2fdcd6]";
            case 2:
                return "[c7e8ef]经验奖励 : [2fdcd6]";
            case 3:
                return "[c7e8ef]阶段目标 : [2fdcd6]";
            case 4:
                return "[c7e8ef]经验奖励 : [2fdcd6]";
            case 5:
                return "[c7e8ef]刷新记录 : [2fdcd6]";
            case 6:
                return "[c7e8ef]经验奖励 : [2fdcd6]";
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Fades one trial label at the current delay. When the flag is set it also moves the shared
    /// newRecordObj under shilianNewRecord at that time.
    /// </summary>
    private void ShowShilianLaebelParticle(UILabel label, bool showNewMaxGroup)
    {
        TweenAlpha t = TweenAlpha.Begin(label.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        if (showNewMaxGroup) HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
         {
             newRecordObj.transform.parent = shilianNewRecord.transform;
             newRecordObj.transform.localPosition = Vector3.zero;
             newRecordObj.transform.localScale = Vector3.one;
             newRecordObj.gameObject.SetActive(true);
         });

        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Fills three column labels from the ranking list. It needs at least three labels and at least
    /// worldBossRankingCount list entries.
    /// </summary>
    private void ShowWorldBossRanking()
    {
        if (currGradeInfo.worldBossRankingCount <= 0)
            return;
        for (int i = 0, imax = worldBossRankingLabel.Length; i < imax; i++)
        {
            worldBossRankingLabel[i].text = String.Empty;
        }

        TweenAlpha t = TweenAlpha.Begin(worldBossRanking.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        StringBuilder[] sb = new StringBuilder[3];
        int itemIndex = 0;
        // Entries are dealt round-robin into columns 0, 1, 2. A newline is added only if another
        // entry will land in the same column. With 5 entries: column 0 gets 0 and 3, column 1 gets
        // 1 and 4, column 2 gets 2.
        for (int i = 0, imax = currGradeInfo.worldBossRankingCount; i < imax; i++)
        {
            if (sb[itemIndex] == null)
                sb[itemIndex] = new StringBuilder();
            sb[itemIndex].Append(currGradeInfo.worldBossRankingList[i]);
            if (i + 3 < imax)
                sb[itemIndex].Append("\n");

            if (itemIndex < 2)
                itemIndex++;
            else
                itemIndex = 0;
        }

        for (int i = 0; i < sb.Length; i++)
        {
            worldBossRankingLabel[i].text = sb[i] != null ? sb[i].ToString() : String.Empty;
        }
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Joins the kill reward lines with newlines, without a trailing one, into a single label.
    /// </summary>
    private void ShowWorldBossKillReward()
    {
        if (currGradeInfo.worldBossKillRewardCount <= 0)
            return;

        worldBossKillRewardLabel.text = String.Empty;
        TweenAlpha t = TweenAlpha.Begin(worldBossKillReward.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        StringBuilder sb = new StringBuilder();
        for (int i = 0, imax = currGradeInfo.worldBossKillRewardCount; i < imax; i++)
        {
            sb.Append(currGradeInfo.worldBossKillRewardList[i]);
            if (i + 1 < currGradeInfo.worldBossKillRewardCount)
                sb.Append("\n");
        }

        worldBossKillRewardLabel.text = sb.ToString();
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Ladder result: a victory fades the rank-change row with its message, where a change of 0
    /// gives the "rank unchanged" text. Any other result, a draw included, fades the loss panel.
    /// </summary>
    private void ShowLadder()
    {
        if (currGradeInfo.showGradeType != HKUIDefine.WindowType.LadderWindow)
            return;

        if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
        {
            TweenAlpha t = TweenAlpha.Begin(ladderRankingChangeObj.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            totalDelay += alphaDuration;

            string str = string.Empty;
            if (currGradeInfo.ladderRankChangeValue == 0)
            {
                str = "[7eadb8]恭喜你胜利了，排名不变[-]";
            }
            else
            {
                str = string.Format("[7eadb8]恭喜你胜利了，当前排名提升至 [2fdcd6]{0}[-] 名，本次挑战提升了 [2fdcd6]{1}[-] 名[-]",
                                              currGradeInfo.ladderRank,
                                              currGradeInfo.ladderRankChangeValue);
            }

            rankingChangeLabel.text = str;
        }
        else
        {
            TweenAlpha t = TweenAlpha.Begin(ladderLossObj.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            totalDelay += alphaDuration;
        }
    }

    /// <summary>
    /// Extra diamonds are revealed and filled in only for a ladder victory.
    /// </summary>
    private void ShowLoadderExtra()
    {
        if (currGradeInfo.showGradeType != HKUIDefine.WindowType.LadderWindow)
            return;
        if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory)
        {
            TweenAlpha t = TweenAlpha.Begin(ladderExtraObj.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            totalDelay += alphaDuration;
            diamond_win_extra_Label.text = currGradeInfo.extraDiamond + string.Empty;
        }
    }

    /// <summary>
    /// Rift result: shows the description panel and then the text with a particle, one step apart.
    /// </summary>
    private void ShowRift()
    {
        if (currGradeInfo.RiftDesc.Length == 0)
            return;

        TweenAlpha t = TweenAlpha.Begin(riftObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        totalDelay += alphaDuration;

        labelRiftDesc.text = currGradeInfo.RiftDesc;
        t = TweenAlpha.Begin(labelRiftDesc.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            ShowParticleSystem(labelRiftDesc.transform);
        });
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// Shows one icon and count per reward attribute, staggered by one step each. The row is
    /// shifted right by 85 only for a ladder loss.
    /// </summary>
    private void ShowTreasure()
    {
        if (currGradeInfo.attrList.Count == 0)
            return;
        
        int xPos = (currGradeInfo.showGradeType == HKUIDefine.WindowType.LadderWindow && currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Fail) ? 85 : 0;
        attrObj.transform.localPosition = new Vector3(xPos, attrObj.transform.localPosition.y);
        TweenAlpha t = TweenAlpha.Begin(attrObj.gameObject, alphaDuration, 1f);
        t.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(t.delay, delegate
        {
            HKAudio.Play("Sound_UI_Role_PropertyUpgrade");
        });
        totalDelay += alphaDuration;
        int index = 0;
        UISprite sprite;
        GameObject tempObj;

        // index counts from 1, so index > attrList.Count means the pool has run out and a new icon
        // is cloned from attrList[0] under the grid.
        foreach (KeyValuePair<HKTreaSureDefine.TreaSureType, int> item in currGradeInfo.attrList)
        {
            index++;
            if (index > attrList.Count)
            {
                tempObj = UnityEngine.Object.Instantiate(attrList[0].gameObject);
                sprite = tempObj.GetComponent<UISprite>();
                sprite.transform.parent = treasureGrid.transform;
                sprite.transform.localScale = Vector3.one;
                attrList.Add(sprite);
            }
            else
            {
                sprite = attrList[index - 1];
                sprite.gameObject.SetActive(true);
            }

            sprite.name = index.ToString();
            t = TweenAlpha.Begin(sprite.gameObject, alphaDuration, 1f);
            t.delay = totalDelay;
            sprite.spriteName = CommonTools.GetIconByType(item.Key);
            // Each icon needs a child named "Label-count" holding a UILabel; the count text goes
            // there.
            sprite.transform.FindChild("Label-count").GetComponent<UILabel>().text = item.Value.ToString();

            ExecutePartticle(t.delay, sprite.transform);
            totalDelay += alphaDuration;
        }

        // Pool entries past the current attribute count are hidden, so a shorter list than last
        // time shows no stale icons.
        for (int i = 0, imax = attrList.Count; i < imax; i++)
        {
            attrList[i].gameObject.SetActive(currGradeInfo.attrList.Count > i);
        }

        treasureGrid.columns = currGradeInfo.attrList.Count + 1;

        treasureGrid.Reposition();

        attrTitleLabel.transform.localPosition = new Vector3(attrTitleLabel.transform.localPosition.x, -7);
    }

    /// <summary>
    /// Runs ShowParticleSystem on the given transform after f seconds.
    /// </summary>
    private void ExecutePartticle(float f, Transform tr)
    {
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(f, delegate
        {
            ShowParticleSystem(tr);
        });
    }

    /// <summary>
    /// Fills the pooled reward item grid and queues every item widget for paged reveal. Items start
    /// at alpha 0.01 with colliders off until ShowTipLabel enables them.
    /// </summary>
    private void ShowRewardItems()
    {
        widgetItemList = new List<UIWidget>();
        HKRewardItem item;
        GameObject tempObj;
        UIWidget widget;
        // Snapshot taken before the per-item steps are added: the first page starts at this time.
        // The later steps only push back sections that are called after this one.
        float itemTotalTime = totalDelay;
        int index = 0;
        foreach (KeyValuePair<int, int> _item in currGradeInfo.goodsList)
        {
            index++;
            if (index > rewardItemList.Count)
            {
                tempObj = UnityEngine.Object.Instantiate(rewardItemPrefab);
                tempObj.transform.parent = this.rewardGrid.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.transform.localPosition = Vector3.zero;
                item = tempObj.GetComponent<HKRewardItem>();
                rewardItemList.Add(item);
            }
            else
            {
                item = rewardItemList[index - 1];
            }
            widget = item.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0.01f;
                if (item.collider2D != null)
                    item.collider2D.enabled = false;
                widgetItemList.Add(widget);
                totalDelay += alphaDuration;
            }
            item.gameObject.SetActive(true);
            item.name = string.Empty + index;
            item.SetShowInfo(_item.Key, _item.Value, false, true, false);
        }

        // 隐藏无关物件
        for (int i = currGradeInfo.goodsList.Count, imax = rewardItemList.Count; i < imax; i++)
        {
            rewardItemList[i].gameObject.SetActive(false);
        }

        rewardGrid.repositionNow = true;
        rewardGrid.onReposition = OnRepositionComplete;

        sliderIndex = 0;

        // With items, the first page starts through OnSpringComplete. Without items, the tip is
        // shown here unless ShowPlus will show it.
        if (widgetItemList.Count > 0)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(itemTotalTime, delegate
            {
                OnSpringComplete();
            });
        }
        else if (!currGradeInfo.isShowPlusObj)
        {
            ShowTipLabel(itemTotalTime);
        }

    }

    /// <summary>
    /// 对容器内控件重排之后
    /// </summary>
    private void OnRepositionComplete()
    {
        // 针对无物品掉落的情况下,划栏无法启动的问题
        if (currGradeInfo.goodsList.Count < 6)
        {
            springPane.target = new Vector3((6 - currGradeInfo.goodsList.Count) * rewardGrid.cellWidth / 2, springPane.target.y, springPane.target.y);
            springPane.enabled = true;
        }
        else
        {
            springPane.target = new Vector3(0, springPane.target.y, 0f);
            springPane.enabled = true;
        }
    }

    private int indexOffset = 0;

    /// <summary>
    /// Reveals the next page of up to six queued items, one step apart. While items remain, it
    /// scrolls the panel and chains back through OnSpringComplete when the spring finishes.
    /// </summary>
    private void RewardTween()
    {
        int getIndex = 0;
        if (widgetItemList.Count > 6)
        {
            getIndex = 6;
        }
        else
        {
            getIndex = widgetItemList.Count;
        }
        // Takes the page off the front of the queue, so the queue shrinks until the chain stops.
        List<UIWidget> widgetList = widgetItemList.GetRange(0, getIndex);
        widgetItemList.RemoveRange(0, getIndex);
        UIWidget widget;
        TweenAlpha t;
        float showTime = 0f;
        HKRewardItem particleItem;
        for (int i = 0; i < widgetList.Count; i++)
        {
            widget = widgetList[i];
            t = TweenAlpha.Begin(widget.gameObject, alphaDuration, 1f);t.delay = showTime;
            particleItem = widget.GetComponent<HKRewardItem>();
            if (particleItem != null)
            {
                particleItem.ShowIntoPar(showTime);
            }
            showTime += alphaDuration;
            sliderIndex++;
        }

        // The scroll target is absolute: x = -cellWidth * next page size. With 14 items and
        // cellWidth 100, the first page leads to -600, the second to -200, and the third shows the
        // last 2 items.
        if (widgetItemList.Count > 0)
        {
            int nextTemp = widgetItemList.Count;
            if (nextTemp > 6) nextTemp = 6;

            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(showTime, delegate
            {
                springPane.target = new Vector3(-1 * (rewardGrid.cellWidth * nextTemp), springPane.target.y, springPane.target.y);
                springPane.enabled = true;
                springPane.onFinished = OnSpringComplete;
            });
        }
        else if (!currGradeInfo.isShowPlusObj && currGradeInfo.goodsList.Count > 0)
        {
            ShowTipLabel(showTime);
        }
    }

    /// <summary>
    /// Spring panel callback and first-page trigger; it stops once the queue is empty.
    /// </summary>
    private void OnSpringComplete()
    {
        if (widgetItemList.Count > 0)
        {
            RewardTween();
        }
    }

    private void ShowStars()
    {
        GuanQiaPlayData gdata = HKGuanQiaPlay.Instance.data;
        byte starNum = gdata.Grade;
        int starCount = 0;
        for (int i = 0; i < starNum; i++)
        {
            stars[i].fillAmount = 1f;
        }
        if (gdata.Grade % 2 != 0)
        {
            stars[starNum].fillAmount = 0.5f;
            starCount = 1;
        }

        // 星级点亮
        for (int i = 0; i < starNum + starCount; i++)
        {
            if (this.gameObject == null)
                return;
            int temp = i;
            if (stars == null || stars.Length != 3 || stars[temp].gameObject == null)
                return;
            stars[temp].gameObject.SetActive(true);
        }

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, delegate
        {
            HKAudio.Play("Sound_UI_StarIn");
        });
    }

    /// <summary>
    /// Fades in the click hint at showTime. At the same moment it enables the close button and the
    /// reward item colliders, and starts a scene-specific auto-close.
    /// </summary>
    private void ShowTipLabel(float showTime)
    {
        clickTipLabel.alpha = 0;
        TweenAlpha t = TweenAlpha.Begin(clickTipLabel.gameObject, alphaDuration, 1f);
        t.delay = showTime;
        totalDelay += alphaDuration;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(showTime, delegate
        {
            if (m_backMainCityButton == null)
                return;
            BoxCollider2D trigger = m_backMainCityButton.GetComponent<BoxCollider2D>();
            if (trigger != null)
                trigger.enabled = true;

            for (int i = 0, imax = rewardItemList.Count; i < imax; i++)
            {
                if (rewardItemList[i].collider2D != null)
                    rewardItemList[i].collider2D.enabled = true;
            }

            // Guild boss scene: closes after HKGuildTeamManager.AutoCloseGradeWin seconds, unless
            // autoCloseTime has changed in the meantime.
            if (HKApplicationEvent.IsInGuildBossScene())
            {
                DateTime _dt = DateTime.Now;
                autoCloseTime = _dt;
                vp_Timer.In(HKGuildTeamManager.AutoCloseGradeWin, () => AutoCloseWin(_dt));
            }
            else if(CommonTools.IsInRift())
            {
                labelAutoLastTime.gameObject.SetActive(true);
                DateTime _dt = DateTime.Now;
                autoCloseTime = _dt;

                // Rift countdown: the label shows 3 now and again at 0 s, then 2 at 1 s, 1 at 2 s,
                // and 0 at 3 s, when it also closes. Each call carries the same timestamp token.
                int time = 3;
                AutoCloseRiftWin(_dt, time);
                for (int i = time; i > 0; i--)
                {
                    int _t = i;
                    vp_Timer.In(time - i, () => AutoCloseRiftWin(_dt, _t));
                }
                vp_Timer.In(time, () => AutoCloseRiftWin(_dt, 0, true));
            }
        });
    }

    /// <summary>
    /// Updates the countdown text and, on the final call, closes. Calls whose timestamp no longer
    /// matches autoCloseTime (after a click or a reopen) do nothing.
    /// </summary>
    private void AutoCloseRiftWin(DateTime _dt,int i,bool close = false)
    {
        if (_dt != autoCloseTime)
            return;
        string str = currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory ? "[2fdcd6]{0}[-] [7eadb8]秒后自动关闭界面[-]" : "[2fdcd6]{0}[-] [7eadb8]秒后自动返回主城[-]";
        labelAutoLastTime.text = string.Format(str,i);
        if (close)
            OnMaskClick();
    }

    /// <summary>
    /// Closes only if no click or reopen has replaced the timestamp captured when the timer was
    /// set.
    /// </summary>
    private void AutoCloseWin(DateTime _dt)
    {
        if (_dt != autoCloseTime)
            return;
        OnMaskClick();
    }

    /// <summary>
    /// 播放被点亮starIntoPar特效
    /// </summary>
    public void ShowParticleSystem(Transform tr)
    {
        HKAudio.Play("Sound_UI_Role_PropertyUpgrade");

        ParticleSystem particle = null;
        // Destroyed pool entries are removed first. At least one live entry must remain, because
        // cloning uses index 0.
        for (int i = particleList.Count - 1; i >= 0; i--)
        {
            if (particleList[i] == null)
            {
                particleList.RemoveAt(i);
            }
        }
        if (particleList.Count > currParticleCount)
        {
            particle = particleList[currParticleCount];
        }

        if (particle == null)
        {
            GameObject tempObj = UnityEngine.Object.Instantiate(particleList[0].gameObject);
            particle = tempObj.GetComponent<ParticleSystem>();
            particleList.Add(particle);
        }

        currParticleCount++;
        particle.transform.parent = tr;
        particle.transform.localScale = Vector3.one;
        particle.transform.localPosition = Vector3.one;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(particle, true);
    }

    /// <summary>
    /// 展示通关面板
    /// </summary>
    /// <param name="info">GradeInfo</param>
    /// <param name="_action">等结算界面显示完毕之后，需要执行的方法</param>
    /// <param name="_closeAction">结算界面关闭时，所需要执行的方法</param>
    public void ShowGrade(GradeInfo info, System.Action _action = null,System.Action _closeAction = null)
    {
        if (!GradeShowManager.VerifyGradeScene(info)) return;
        closeAction = _closeAction;
        timeTitleLabel.text = "战斗时间 ：";
        attrTitleLabel.text = "奖励";
        // The trial scene merges picked-up drops into the info, the 1v1 and ladder scenes show the
        // info as given, and the dungeon goes through the camera sequence with a different reward
        // title.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
        {
            SetShowGrade(GetGradeInfoByDraops(info));
        }
        else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_1V1Test" || HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_PveTianTi")
        {
            SetShowGrade(info);
        }
        else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Dungeon")
        {
            attrTitleLabel.text = "掠夺";
            CommonOperation(info);
        }
        else if (info != null)
            SetShowGrade(info);

        if (_action != null)
            _action();
    }

    /// <summary>
    /// Only the WorldMap type is handled. It builds the info from the current stage data in
    /// max-particle mode and runs the camera sequence.
    /// </summary>
    public void ShowGrade(HKUIDefine.WindowType _type)
    {
        if (_type == HKUIDefine.WindowType.WorldMap)
        {
            timeTitleLabel.text = "评级";
            GradeInfo info = GetGradeInfo(_type);
            info.showMaxParticle = true;
            if (!GradeShowManager.VerifyGradeScene(info)) return;
            GuanQiaPlayData gqpData = HKGuanQiaPlay.Instance.data;
            HKInstanceModel model = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(gqpData.dituId);
            // Branch instances hide the time, best record and bonus sections and set
            // IsBranchInstance for the close routing. Other maps show all three and copy the best
            // record flag.
            if (model != null && model.instance_type == (int)HKInstanceModelManager.InstanceType.BranchInstance)
            {
                info.showTimeObj = false;
                info.isHaveBestRecord = false;
                info.isShowPlusObj = false;
                IsBranchInstance = true;
            }
            else
            {
                info.showTimeObj = true;
                info.isShowStarNotCare = true;
                info.isHaveBestRecord = gqpData.isHaveBestRecord;
                info.isShowPlusObj = true;
            }
            info.isNewRecord = gqpData.newRecord;
            info.bestRecordRoleName = gqpData.bestRecordRoleName;
            info.bestRecordGuildName = gqpData.bestRecordGuildName;
            info.bestRecordTime = gqpData.bestRecordTime;
            info.suitAddGold = gqpData.suitAddGold;
            info.suitAddExp = gqpData.suitAddExp;
            info.queRomitBuffAddExp = gqpData.queRomitBuffAddExp;

            info.guildAddGold = gqpData.guildAddGold;
            info.guildAddExp = gqpData.guildAddExp;
            CommonOperation(info);
        }

    }

    /// <summary>
    /// Creates a GradeInfo for the given window type from the stage's time, grade, coins and
    /// experience, then adds picked-up drops.
    /// </summary>
    private GradeInfo GetGradeInfo(HKUIDefine.WindowType _type)
    {
        GradeInfo info = new GradeInfo();
        info.showGradeType = _type;
        GuanQiaPlayData tempG = HKGuanQiaPlay.Instance.data;
        info.passTime = tempG.PassTime;
        info.threeStarsTime = tempG.threeStarsTime;
        HKInstanceConfig config = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(tempG.guanQiaId);
        // Gold and EXP entries are added only when the stage config exists. Because Add is used,
        // attrList must not already hold those keys.
        if (config != null)
        {
            info.attrList.Add(HKTreaSureDefine.TreaSureType.Gold, tempG.Coin);
            info.attrList.Add(HKTreaSureDefine.TreaSureType.EXP, tempG.Exp);
        }
        info.grade = tempG.Grade;
        return GetGradeInfoByDraops(info);
    }

    /// <summary>
    /// Merges the stage's picked-up drops into info. Money items add to the Gold entry, except for
    /// WorldMap infos, where money drops are not counted. Items whose data cannot be found are
    /// skipped.
    /// </summary>
    private GradeInfo GetGradeInfoByDraops(GradeInfo info)
    {
        if (HKGuanQiaPlay.Instance != null && HKGuanQiaPlay.Instance.data != null)
        {
            HKItemDataBase tempItemDataBase = null;
            foreach (Item item in HKGuanQiaPlay.Instance.data.PickUpDraops)
            {
                tempItemDataBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.id);
                if (tempItemDataBase != null)
                {
                    if (tempItemDataBase.kind == HKItemDefine.ItemKind.ItemKind_moneny)
                    {
                        if (info.showGradeType != HKUIDefine.WindowType.WorldMap)
                        {
                            if (info.attrList.ContainsKey(HKTreaSureDefine.TreaSureType.Gold))
                            {
                                info.attrList[HKTreaSureDefine.TreaSureType.Gold] += item.num;
                            }
                            else
                            {
                                info.attrList.Add(HKTreaSureDefine.TreaSureType.Gold, item.num);
                            }
                        }
                    }
                    else
                    {
                        // Repeated pickups of the same item id are summed into one entry.
                        if (info.goodsList.ContainsKey(item.id))
                            info.goodsList[item.id] += item.num;
                        else
                            info.goodsList.Add(item.id, item.num);
                    }
                }
            }
        }

        return info;
    }

    /// <summary>
    /// Camera-then-results sequence: move the camera to the win pose, hide the content, wait 2 s
    /// (or 0 s when no win traps exist), disable monsters, and show the results 0.5 s later.
    /// </summary>
    private void CommonOperation(GradeInfo info)
    {
        if (HKGuanQiaPlay.Instance == null || HKGuanQiaPlay.Instance.data == null)
        {
            HKDebug.Error("没有关卡信息", "HKDEBUG");
            return;
        }

        // 摄像机移动
        bool canMove = this.SetCamera();
        m_gradeWindowObject.SetActive(false);

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(canMove ? 2 : 0, delegate
        {
            // 战斗-缴械
            Dictionary<string, HKSpriteMonsterL> monsters = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters;
            foreach (HKSpriteMonsterL monster in monsters.Values)
            {
                if (monster != null && monster.Behavior != null)
                {
                    monster.Behavior.Enable = false;
                }
            }
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
            {
                SetShowGrade(info);
            });
        });
    }

    /// <summary>
    /// Moves the hero and camera to the three "shengli" traps: index 0 is the hero's spot, 1 the
    /// look-at target, 2 the camera pose. It returns false, changing nothing else after resuming
    /// the hero, if any of them is missing.
    /// </summary>
    public bool SetCamera()
    {
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
        HKTrapItem heroTrap = HKGuanQiaPlay.Instance.GetTrap("shengli", 0);
        HKTrapItem lookAtTrap = HKGuanQiaPlay.Instance.GetTrap("shengli", 1);
        HKTrapItem cameraTrap = HKGuanQiaPlay.Instance.GetTrap("shengli", 2);
        if (heroTrap == null || lookAtTrap == null || cameraTrap == null)
        {
            HKDebug.Error("当前关卡没有设置胜利坐标.", "iphone6");
            return false;
        }
        // 设置角色的站立位置和动作
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ActionPlayAction.PlayActionByName("STATE_OTHER.Win", 0f);

        HKDebug.LogMagenta("CameraPos1 = " + cameraTrap.transform.position, "HKDEBUG");
        // 设置角色的站立位置和动作
        HKHeroL heroL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        heroL.HKTransform.position = heroTrap.transform.position;
        heroL.HKTransform.LookAt(lookAtTrap.transform);

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().enabled = false;
        Camera _camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        // The far clip distance is saved so that Back can restore it after the temporary 2000.
        oldFar = _camera.farClipPlane;

        _camera.fieldOfView = 30f;
        _camera.farClipPlane = 2000;

        _camera.transform.position = cameraTrap.transform.position;
        _camera.transform.localRotation = cameraTrap.transform.localRotation;

        tempDebug = true;
        HKDebug.LogMagenta("CameraPos2 = " + _camera.transform.position, "HKDEBUG");

        return true;
    }

    private float oldFar;
    private bool tempDebug = false;
    void Update()
    {
        if (tempDebug)
        {
            Camera _camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        }
    }
    /// <summary>
    /// Five seconds later, gives the camera back to smooth follow with FOV 60 and the far clip
    /// saved by the last successful SetCamera.
    /// </summary>
    public void Back()
    {
        vp_Timer.In(5f, () =>
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().enabled = true;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 60f;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().farClipPlane = oldFar;
        });
    }

    /// <summary>
    /// Opens the tip window that matches the item's type and passes the item to it; passing the
    /// same item as currentShowItemDataBase does nothing.
    /// </summary>
    public void ShowItem(HKItemDataBase _data)
    {
        if (_data == currentShowItemDataBase) return;
        HKUIDefine.WindowType windowtype = HKItemDefine.GetItemTipsByItemType(_data);
        GameObject tempObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(windowtype);
        if (tempObj != null)
        {
            HKItemTipWindow tipWindow = tempObj.GetComponent<HKItemTipWindow>();
            tipWindow.setItemData(_data);
        }
    }

    /// <summary>
    /// True only when a current info exists, the result is a victory or a fail, and showMaxParticle
    /// is set. Draws and missing info always use the compact title layout.
    /// </summary>
    public bool IsShowMaxParticle()
    {
        if (currGradeInfo == null) return false;
        if (currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Victory ||
            currGradeInfo.CombatResults == HKGuanQiaPlay.GraduationResults.Fail)
        {
            if (currGradeInfo.showMaxParticle)
                return true;
        }
        return false;
    }

    //PVE排行变更
    public UILabel rankingChangeLabel;

    //天梯额外奖励
    public UILabel diamond_win_extra_Label;

    /// <summary>
    /// ShowWorldBossRanking writes to indices 0 to 2, so at least three labels are needed.
    /// </summary>
    public UILabel[] worldBossRankingLabel;//世界BOSS排名
    public UILabel worldBossKillRewardLabel;//击杀世界BOSS奖励

    #region UIGrade
    public UILabel winLabel;
    public UILabel timeTitleLabel;
    public UILabel timeLabel;
    public UISprite timeSpirteLine;

    public UILabel commonTypeName1;
    public UILabel commonValue1;
    public UILabel commonTypeName2;
    public UILabel commonValue2;
    public UILabel commonTypeName3;
    public UILabel commonValue3;

    /// <summary>
    /// Its length decides the trial section height and caps how many parameters are shown.
    /// </summary>
    public UILabel[] shilianLabels;
    public UISprite shilianSpriteLine;
    public GameObject shilianNewRecord;
    /// <summary>
    /// One badge object shared by the time and trial sections, reparented to whichever one reports
    /// a new record.
    /// </summary>
    public GameObject newRecordObj;

    /// <summary>
    /// Each entry must carry a UILabel, and the count must equal the arena data count, or the PvP
    /// row is hidden.
    /// </summary>
    public UIWidget[] pvpObjs;
    public UITable treasureGrid;
    public UILabel attrTitleLabel;

    public UILabel labelRiftDesc;
    public UILabel labelAutoLastTime;
    #endregion

    #region 最佳记录
    public GameObject rewardItemPrefab;
    public UIGrid rewardGrid;
    public SpringPanel springPane;
    public UILabel labelBestRecordName;
    public UILabel labelBestRecordTime;
    public UILabel labelSuitPlus;
    public UILabel labelQueRomitBuffPlus;
    public UILabel labelGuildPlus;
    #endregion

    #region 奖励物品List控制
    public UILabel clickTipLabel;
    /// <summary>
    /// Queue of reward widgets still to reveal. ShowRewardItems rebuilds it each showing, and
    /// RewardTween takes it in pages of six.
    /// </summary>
    public List<UIWidget> widgetItemList;
    /// <summary>
    /// Reward item pool; it grows as needed and surplus entries are only hidden.
    /// </summary>
    private List<HKRewardItem> rewardItemList = new List<HKRewardItem>();
    #endregion
    #region 光点控制
    /// <summary>
    /// Particle pool; element 0 is the template that ShowParticleSystem clones when the pool runs
    /// out.
    /// </summary>
    public List<UnityEngine.ParticleSystem> particleList = new List<UnityEngine.ParticleSystem>();
    public ParticleSystem[] starIntoPar;
    /// <summary>
    /// Next pool index for ShowParticleSystem; reset to 0 by SetShowGrade.
    /// </summary>
    public int currParticleCount = 0;
    #endregion

    /// <summary>
    /// Timestamp token: pending auto-close callbacks act only if it still equals the value they
    /// captured.
    /// </summary>
    private DateTime autoCloseTime = new DateTime();
    private GradeInfo currGradeInfo = null; //当前显示的GradeInfo
    /// <summary>
    /// Counts reward items revealed by RewardTween; reset in ShowRewardItems.
    /// </summary>
    private int sliderIndex = 0;                    //当前显示的滑动数量
}
