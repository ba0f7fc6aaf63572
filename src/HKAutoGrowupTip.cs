/*
 * Shows a confirmation tip before automatic strengthening and builds a level-by-level preview of
 * the progress that strengthening would produce. Show reads the material pool and the gold cost
 * from the HKForgeDataManager singleton, activates the tip and calls InstallEffectData.
 * InstallEffectData rebuilds autoGrowupEffectList from the item's current level and experience up
 * to the target level that the data manager has already computed. Either button reports the
 * player's choice through onConfirm and then deactivates the tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动强化提示组件
/// </summary>
public class HKAutoGrowupTip : MonoBehaviour
{
    /// <summary>
    /// 确认按钮
    /// </summary>
    public UIButton okBtn;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public UIButton cancelBtn;
    /// <summary>
    /// 属性标题
    /// </summary>
    public UILabel attrTitleLabel;
    /// <summary>
    /// 属性数值
    /// </summary>
    public UILabel attrValueLabel;
    /// <summary>
    /// 属性添加
    /// </summary>
    public UILabel attrAddLabel;
    /// <summary>
    /// 提示
    /// </summary>
    public UILabel tipLabel;
    /// <summary>
    /// 当前等级
    /// </summary>
    public UILabel lvNowLabel;
    /// <summary>
    /// 预览等级
    /// </summary>
    public UILabel lvPreviewLabel;
    /// <summary>
    /// 强化预览效果列表
    /// </summary>
    public List<AutoGrowupVo> autoGrowupEffectList = new List<AutoGrowupVo>();
    /// <summary>
    /// 确认后回调
    /// </summary>
    public delegate void OnConfirmDelegate(bool isOk);
    /// <summary>
    /// 点击确认后的回调
    /// </summary>
    public OnConfirmDelegate onConfirm;
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Both buttons share one handler, and OnBtnClick tells them apart afterwards through
        // UIButton.current.
        EventDelegate.Add(okBtn.onClick, OnBtnClick);
        EventDelegate.Add(cancelBtn.onClick, OnBtnClick);
    }

    /// <summary>
    /// 关闭提示界面
    /// </summary>
    void OnTipClose()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击button的回调
    /// </summary>
    void OnBtnClick()
    {
        // UIButton.current is the button whose onClick list is running, so comparing it with okBtn
        // yields true for confirm and false for cancel.
        UIButton btn = UIButton.current;
        if (onConfirm != null)
            onConfirm(btn == okBtn);
        // The tip is hidden after the callback has run, and also when no callback is set.
        OnTipClose();
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    public void Show()
    {

        //材料池不为0
        if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count == 0)
        {
            // With an empty material pool the tip is hidden instead of shown, and no preview is
            // built.
            OnTipClose();
            return;
        }
        //刷新提示料和金币数值
        tipLabel.text = string.Format("[7eadb8]是否消耗 [c7e8ef]{0}[-]金币和大量紫色以下品质装备一键强化?[-]", HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_gold);
        //刷新属性框的自动增加等级预览
        this.gameObject.SetActive(true);
        // The preview list is rebuilt after activation on every call to Show.
        InstallEffectData();
    }
    /// <summary>
    /// 预览所有强化效果数据
    /// </summary>
    public void InstallEffectData()
    {
        //要强化的装备
        HKItemDataL mMainItem = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip;
        //装备当前的强化等级
        int curLv = mMainItem.strengthenGrade;
        //自动强化计算后的等级
        int maxLv = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade;
        //自动强化计算后剩下的经验
        int leftExp = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_exp;
        //当前要升级的强化等级
        int upLv = curLv;

        //清理预览数据
        autoGrowupEffectList.Clear();
        autoGrowupEffectList = new List<AutoGrowupVo>();
        //刷新强化预览效果数据
        AutoGrowupVo effectItem = new AutoGrowupVo();
        // Each loop pass looks up the table value for level upLv and for upLv - 1, and the
        // difference becomes numE, the experience span of that level; for example, values 300 and
        // 100 give numE = 200 and numS = 100.
        int numE = 0;
        int numS = 0;
        for (; upLv <= maxLv; upLv++)
        {
            effectItem = new AutoGrowupVo();
       
            numE = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().GetGradeExpByLevelAndStrengthLevel(mMainItem.itemModel.grade_limit, upLv, mMainItem.grade);
            numS = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().GetGradeExpByLevelAndStrengthLevel(mMainItem.itemModel.grade_limit, upLv - 1, mMainItem.grade);
            numE = numE - numS;

            // The entry for the current level starts at the item's stored experience as a fraction
            // of the span. It fills to the end unless this level is also the target; for example,
            // leftExp 150, numS 100 and numE 200 make it end at 0.25.
            if (upLv == curLv)
            {
                effectItem.lv_Now = upLv;
                effectItem.progress_Begin = (float)mMainItem.strengthenExp / (float)numE;
                effectItem.lv_Preview = upLv + 1;
                if (upLv == maxLv)
                {
                    effectItem.progress_End = (float)(leftExp-numS) / (float)numE;
                }
                else
                    effectItem.progress_End = 1;
                autoGrowupEffectList.Add(effectItem);
            }
            else if (upLv == maxLv)
            {
                // The target-level entry starts empty and fills to the leftover experience, and a
                // negative fraction is shown as a full bar.
                effectItem.lv_Now = maxLv;
                effectItem.progress_Begin = 0;
                effectItem.progress_End = (float)(leftExp-numS) / (float)numE;
                if (effectItem.progress_End < 0)
                {
                    effectItem.progress_End = 1;
                }
                // At the item's strengthen cap the preview repeats maxLv; otherwise it shows maxLv
                // + 1.
                if (effectItem.lv_Now == mMainItem.maxStrengthenLevel)
                {
                    effectItem.lv_Preview = maxLv;
                }
                else
                    effectItem.lv_Preview = maxLv + 1;
                autoGrowupEffectList.Add(effectItem);
            }
            else if (autoGrowupEffectList.Count < 3)
            {
                // Levels in between are shown as full bars only while the list holds fewer than
                // three entries. The list therefore has at most four entries: the current level,
                // two levels in between, and the target level. If maxLv is below curLv the loop
                // never runs and the list stays empty.
                effectItem.lv_Now = upLv;
                effectItem.progress_Begin = 0;
                effectItem.progress_End = 1;
                effectItem.lv_Preview = upLv + 1;
                autoGrowupEffectList.Add(effectItem);
            }
        }
    }
}
/// <summary>
/// 强化预览数据类
/// </summary>
[System.Serializable]
public class AutoGrowupVo
{
    /// <summary>
    /// 当强化等级
    /// </summary>
    public int lv_Now;
    /// <summary>
    /// 预览强化等
    /// </summary>
    public int lv_Preview;
    /// <summary>
    /// 开始进度
    /// </summary>
    public float progress_Begin;
    /// <summary>
    /// 结束进度
    /// </summary>
    public float progress_End;
}
