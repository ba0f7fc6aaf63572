/*
 * Binds the trial skill buttons when the window opens. Skill models are sorted by id, and button i
 * gets model i; buttons with no model are hidden. The skip button gets a freshly built
 * HKSkipBtnModel from the manager's current trial table row and is shown only if the manager
 * reports a skip is available. The countdown unit starts hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 试炼之地战斗按钮窗口(ShiLianFightButton): 试炼技能按钮(按表里的技能 id 顺序一一对应)、
/// 跳过波数按钮和定时清场的倒计时
/// </summary>
public class HKUIShilianSkillControlWindow : HKUIWindowBase
{
    public HKUIShilianSkillAttack[] skillsObject;
    /// <summary>
    /// 跳过波数按钮
    /// </summary>
    public HKUIShilianSkillAttack skipBtn;
    /// <summary>
    /// 定时清场倒计时(由 HKShiLianManager 显示和刷新)
    /// </summary>
    public HKUIKeyValueUnit CountDownUnit;

    public override void OnOpen()
    {
        base.OnOpen();
        List<Table_ShilianSkillModel> models = HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().GetShilianSkillModelAll().OrderBy(m => m.id).ToList();
        // Example: with 3 models and 4 buttons, buttons 0 to 2 get models with ids in ascending
        // order and button 3 is deactivated.
        for (int i = 0; i < skillsObject.Length; i++)
        {
            HKUIShilianSkillAttack skill = skillsObject[i];
            // 没有对应技能的按钮隐藏
            skill.gameObject.SetActive(i < models.Count);
            if (i >= models.Count)
            {
                continue;
            }
            // Each bound button is reset to a normal skill button, in case the same component was
            // used as a skip button before.
            skill.isSkip = false;
            skill.currSkillModel = models[i];
            HKIconManager.SetImage(skill.icon, HKAtlasDefine.SKILL_ICON, models[i].icon);
        }

        if (skipBtn != null)
        {
            HKShiLianManager manager = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance();
            Table_ShilianModel shilianModel = manager.CurrTable_ShilianModel;
            skipBtn.isSkip = true;
            // jump_group is the highest group count minus jump_reduce_group. For example, a
            // maximum of 30 and a reduction of 5 give 25.
            skipBtn.currSkipBtnModel = new HKSkipBtnModel()
            {
                CoolTime = shilianModel.jump_group_cooltime,
                jump_group_diamo = shilianModel.jump_group_diamo,
                jump_group = manager.GetMaxGroupByType() - shilianModel.jump_reduce_group,
                isHaveSkip = manager.IsHaveSkip(),
            };
            skipBtn.gameObject.SetActive(skipBtn.currSkipBtnModel.isHaveSkip);
        }

        // The countdown stays hidden here until HKShiLianManager shows it.
        if (CountDownUnit != null)
        {
            CountDownUnit.gameObject.SetActive(false);
        }
    }
}
