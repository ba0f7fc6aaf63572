/*
 * Runs the sweep panel for instance m_instanceId. OnEnable shows the hero portrait, energy, level,
 * experience, coupon count (item 9411) and run counts, and it hides any previous reward rows.
 * Either button calls QuiackAttack, which checks remaining daily runs, instance type and a star
 * value of 3, energy, coupons and free bag slots. It then clears
 * HKChapterDataManager.m_quickAttackRewardDic and sends reqQuickAttack. ShowRewardItems reads that
 * dictionary and reveals one reward row per timer tick; when the last row appears, it re-enables
 * sweeping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceQuickAttackLayer : MonoBehaviour {
    public UIButton m_quickAttackButton;
    public UIButton m_quickAttackButton_Num;

    public UILabel m_attackLabel;
    public UILabel m_attackNumLabel;
    public UILabel m_tiliLabel;
    public UILabel m_costTiliNum;
    public UILabel m_playerName;
    public UILabel m_playerLevel;
    public UILabel m_playerExp;
    public UILabel m_saoDanJuan;
    public UILabel m_maxTiLiValue;
    public UISprite m_playerIconSprite;
    public UISlider m_slider;
    public UIProgressBar m_progressBar;

    public GameObject m_itemObject;
    public UITable m_table;
    public UIPanel m_scrollViewPanel;
    /// <summary>
    /// Set to false when a request is sent; set back to true by OnEnable or when ShowRewardItems
    /// shows its last row.
    /// </summary>
    private bool m_canQuickAttack = true;

    public int m_instanceId;
    /// <summary>
    /// Rows shown by the current ShowRewardItems pass, in display order.
    /// </summary>
    private List<GameObject> m_rewardItemList = new List<GameObject>();
    /// <summary>
    /// Every row instantiated so far, reused by index and never destroyed here.
    /// </summary>
    private List<GameObject> m_cacheItemList = new List<GameObject>();

    void Awake() {
        // Both buttons share one handler; QuiackAttack tells them apart by GameObject name.
        UIEventListener.Get(m_quickAttackButton.gameObject).onClick += QuiackAttack;
        UIEventListener.Get(m_quickAttackButton_Num.gameObject).onClick += QuiackAttack;
    }

    void OnEnable() {
        m_canQuickAttack = true;
        InitWithLayer();
    }

    private void InitWithLayer() {
        // Zero means no instance is set, and the panel keeps whatever it showed last.
        if (m_instanceId == 0) {
            return;
        }
        HKSpriteData tempHeroData = HKSingletonMonoBehaviour<HKSpriteManager>
            .GetInstance().Hero.Data;
        String tempIconStr = HKIconDefine.getHeadIconByOcc(tempHeroData.occupation);
        HKIconManager.SetImage(m_playerIconSprite, HKAtlasDefine.COMMON_ICON, tempIconStr);
        RefreshPlayerInfo();
        ResetItemList();
    }

    private void RefreshPlayerInfo() {
        HKSpriteData tempHeroData = HKSingletonMonoBehaviour<HKSpriteManager>
            .GetInstance().Hero.Data;
        // Shown as max_energy, then "/", then current energy, in that order.
        m_maxTiLiValue.text = tempHeroData.max_energy + "/" + tempHeroData.energy;
        int tempAttackNum = GetAttackNum();
        // The NGUI colour tags wrap the fixed run count of 1 in a second colour.
        m_attackLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]", HKI18NDefine.Translate_33,
            1, HKI18NDefine.Translate_34);
        HKInstanceModel tempModel = HKSingletonMonoBehaviour<HKInstanceModelManager>
            .GetInstance().GetInstanceModelById(m_instanceId);
        m_tiliLabel.text = tempModel.cost_physical.ToString();
        m_playerName.text = "[C7E8EF]" + tempHeroData.m_name_i18n + "[-]";
        m_playerLevel.text = "[C7E8EF]" + tempHeroData.level + "[-]";
        m_playerExp.text = "[2FDCD6]" + HKI18NDefine.Translate_74 + " [-]"
            + "[C7E8EF]" + tempHeroData.curr_exp + "[2FDCD6]/[-]" + tempHeroData.next_level_exp + "[-]";
        // next_level_exp of 0 makes this float division non-finite.
        m_slider.value = tempHeroData.curr_exp * 1f / tempHeroData.next_level_exp;
        int tempSweepCouponCount = HKSingletonMonoBehaviour<HKRoleItemManager>
            .GetInstance()
            .getCountByItemModelId(9411);
        m_saoDanJuan.text = tempSweepCouponCount.ToString();
        // With no runs left, the labels still show 5 runs and their cost, and both buttons turn
        // grey.
        if (tempAttackNum == 0) {
            m_costTiliNum.text = (5 * tempModel.cost_physical).ToString();
            m_attackNumLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]", HKI18NDefine.Translate_33, 5, HKI18NDefine.Translate_34);
            m_quickAttackButton.normalSprite = "Button_Grey";
            m_quickAttackButton_Num.normalSprite = "Button_Grey";
        }
        else {
            m_costTiliNum.text = (tempAttackNum * tempModel.cost_physical).ToString();
            m_attackNumLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]", HKI18NDefine.Translate_33, tempAttackNum, HKI18NDefine.Translate_34);
            m_quickAttackButton.normalSprite = "Button_Orange_Up";
            m_quickAttackButton_Num.normalSprite = "Button_Orange_Up";
        }
    }

    /// <summary>
    /// Returns remaining daily entries, capped at 5 but not bounded below: limit 10 with 7 entered
    /// gives 3, and limit 10 with 2 entered gives 8, which is capped to 5. The record is used
    /// without a null check.
    /// </summary>
    private int GetAttackNum() {
        HKInstanceModel tempModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(m_instanceId);
        HKFuBenItemData tempFuBenData = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(m_instanceId);
        int tempEnterNum = tempModel.GetDailyLimit() - tempFuBenData.enterNum;
        tempEnterNum = tempEnterNum > 5 ? 5 : tempEnterNum;
        return tempEnterNum;
    }

    private void QuiackAttack(GameObject _buttonObject) {
        HKInstanceModel tempModel = HKSingletonMonoBehaviour<HKInstanceModelManager>
            .GetInstance().GetInstanceModelById(m_instanceId);
        HKFuBenItemData tempFuBenData = HKSingletonMonoBehaviour<HKChapterDataManager>
            .GetInstance().GetFuBenDatById(m_instanceId);
        String tempButtonName = _buttonObject.name;
        int tempAttackNum = 1;
        // Only the button with this exact name uses the daily count; any other button sweeps once.
        if (tempButtonName == "Button_QuickAttack_Num") {
            tempAttackNum = GetAttackNum();
        }
        if (tempAttackNum == 0) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此关卡今日进入次数已达上限",false);
            return;
        }

        // Only types 1 and 3 with star exactly 3 reach the checks below; anything else returns
        // without a tip.
        if (tempModel.instance_type == 1 || tempModel.instance_type == 3) {
            if (tempFuBenData.star == 3) {
                // Energy is cast to int, which drops any fraction before the comparison.
                int tempTimeInt = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy;
                int tempCost = tempModel.cost_physical * tempAttackNum;
                if (tempTimeInt >= tempCost) {
                    int tempNum = HKSingletonMonoBehaviour<HKRoleItemManager>
                        .GetInstance().getCountByItemModelId(9411);
                    if (tempNum >= tempAttackNum) {
                        int tempEmptySize = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSurplusNum();
                        // Each run needs six free bag slots, so 3 runs need 18.
                        if (tempEmptySize >= 6 * tempAttackNum) {
                            // Blocks a second request until the previous results have finished
                            // showing.
                            if (m_canQuickAttack) {
                                m_canQuickAttack = false;
                                HKSingletonMonoBehaviour<HKChapterDataManager>
                                .GetInstance().m_quickAttackRewardDic.Clear();
                                HKRequestManager.getInstance().reqQuickAttack(m_instanceId
                                , tempModel.defence_instance_config_id, tempAttackNum);
                            }
                        }
                        else {
                            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包空间不足，请先清理背包！", true);
                        }
                    }
                    else {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("扫荡卷不足", true);
                    }
                }
                else {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("体力不足", true);
                }
            }
        }
    }

    private void ResetItemList() {
        m_rewardItemList.Clear();
        // Hides each cached row and moves it out of m_table so Reposition skips it; the objects
        // stay cached.
        for (int i = 0; i < m_cacheItemList.Count; ++i) {
            GameObject tempItemObj = m_cacheItemList[i];
            tempItemObj.SetActive(false);
            tempItemObj.transform.parent = m_table.transform.parent;
        }
    }

    public void ShowRewardItems() {
        RefreshPlayerInfo();
        ResetItemList();
        m_progressBar.value = 0f;
        UICenterOnChild tempCenterOnChild = m_table.GetComponent<UICenterOnChild>();
        int tempIndedx = 0;
        Dictionary<int, HKInstanceQuickAttackReward> tempRewards = HKSingletonMonoBehaviour<HKChapterDataManager>
            .GetInstance().m_quickAttackRewardDic;
        // Keys are copied into a list so the timer callbacks can pick rewards by position.
        List<int> tempKeyList = Ixion.LinqLite.LinqLite.ToList(tempRewards.Keys);
        int tempLength = tempKeyList.Count;
        for (int i = 0; i < tempLength; ++i) {
            // Row 0 fires after 0.1 s and row i after i seconds, so three rewards appear at 0.1, 1
            // and 2 s.
            float tempTotalTime = i == 0 ? 0.1f : i * 1;
            vp_Timer.In(tempTotalTime, () => {
                GameObject tempItemObj;
                // The callbacks share tempIndedx rather than i, so rows are filled in the order
                // the timers fire.
                if (m_cacheItemList.Count > tempIndedx) {
                    tempItemObj = m_cacheItemList[tempIndedx];
                }
                else {
                    tempItemObj = Instantiate(m_itemObject);
                    m_cacheItemList.Add(tempItemObj);
                }
                // The string concatenation gives Item_1002 for index 2, not Item_102.
                tempItemObj.transform.name = "Item_" + 100 + tempIndedx;
                tempItemObj.transform.parent = m_table.transform;
                tempItemObj.transform.localPosition = Vector3.zero;
                tempItemObj.transform.localScale = Vector3.one;
                tempItemObj.SetActive(true);
                HKInstanceQuickAttackItem tempAttackItem = tempItemObj.GetComponent<HKInstanceQuickAttackItem>();
                HKInstanceQuickAttackReward tempReward = tempRewards[tempKeyList[tempIndedx]];
                tempAttackItem.ShowItem(tempReward);
                m_rewardItemList.Add(tempItemObj);
                ++tempIndedx;
                HKDebug.Log("tempindex = " + tempIndedx);
                // After the last row, sweeping, the row background colliders and the post-sweep
                // counts are all restored.
                if (tempIndedx == tempKeyList.Count) {
                    HKDebug.Log("tempindex = tempkeyList.count");
                    m_canQuickAttack = true;
                    SetBackGroundBoxCollider(true);
                    RefreshPlayerInfo();
                }
                m_table.Reposition();
                // Centres the table on the newest row, so each reveal scrolls into view.
                tempCenterOnChild.CenterOn(m_rewardItemList[m_rewardItemList.Count - 1].transform);
            });
        }
    }

    /// <summary>
    /// Sets the BoxCollider2D on each shown row's background sprite; null rows and rows without
    /// HKInstanceQuickAttackItem are skipped.
    /// </summary>
    private void SetBackGroundBoxCollider(bool _enable) {
        int tempCount = m_rewardItemList.Count;
        for (int i = 0; i < tempCount; ++i) {
            GameObject tempItemObj = m_rewardItemList[i];
            if (tempItemObj != null) {
                HKInstanceQuickAttackItem tempAttackItem = tempItemObj.GetComponent<HKInstanceQuickAttackItem>();
                if (tempAttackItem != null) {
                    tempAttackItem.m_backGroundSprite.GetComponent<BoxCollider2D>().enabled = _enable;
                }
            }
        }
    }
}
