/*
 * Fills one skill button on the transform panel from data, TurnedData and isUnlock. A locked skill
 * gets a grey name, the stage and star level that unlock it, and either a lock or the skill icon
 * depending on the transform window's state. An unlocked skill gets a bright name, the skill icon
 * and its level. Its upgrade marker shows only when the skill is below max level, the upgrade
 * module is open and the next level's requirements are met.
 */
using UnityEngine;
/// <summary>
/// 技能面板技能按钮组件
/// </summary>
public class HKTurnedSkillButton : HKUIWindowBase
{
    [HideInInspector]
    public HKUITurnedWindow window;
    [HideInInspector]
    public HKSkillUpgradeBaseData data;
    [HideInInspector]
    public HKTurnedDataBase TurnedData;
    [HideInInspector]
    public bool isUnlock;

    public UISprite IconUiSprite;
    public UILabel Name;
    public UILabel Lv;
    public UILabel UnLockLv;
    public UILabel NameUiLabel;
    public UISprite UpgradeUiSprite;
    public UISprite LockIcon;

    /// <summary>
    /// data must be set before calling; TurnedData and window are read only on the paths that need
    /// them.
    /// </summary>
    public void UpdaeInfo()
    {
        if (data == null)
        {
            HKDebug.Error("奇怪的错误，技能不能为空");
            return;
        }
        // The name is rebuilt from data before a colour prefix is added, so repeated calls do not
        // stack prefixes.
        if (NameUiLabel != null)
        {
            NameUiLabel.text = data.skill_name_i18n;
        }
        if (!isUnlock)
        {
            NameUiLabel.text = "[5e7479]" + NameUiLabel.text;
            if (UnLockLv != null)
            {
                Lv.enabled = false;
                // The id combines type and level, e.g. turned_type 3 with study_level 12 gives
                // 312.
                int turnedId = (TurnedData.turned_type * 100) + data.study_level;
                HKDebug.Log("turnedID: " + turnedId, "g");
                HKTurnedDataBase nextTurnedBase = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(turnedId);
                if (nextTurnedBase != null)
                {
                    // The star number is the last digit, with 0 read as 10, so study_level 12
                    // shows 2 and 20 shows 10.
                    int level = data.study_level % 10;
                    if (level == 0)
                    {
                        level = 10;
                    }
                    // Only the first four characters of the stage name are shown; a shorter
                    // name is shown whole.
                    UnLockLv.text = string.Format("[5e7479]{0}[c7e8ef]{1}[5e7479]星解锁", nextTurnedBase.name_i18n.Substring(0, Mathf.Min(4, nextTurnedBase.name_i18n.Length)), level);
                }
                else
                {
                    UnLockLv.text = string.Empty;
                }
                // A locked skill never shows the upgrade marker.
                UpgradeUiSprite.gameObject.SetActive(false);
                
            }
            UnLockLv.gameObject.SetActive(true);
            if (LockIcon == null)
            {
                // Falls back to the first UISprite under the unlock label when no lock icon is
                // assigned.
                LockIcon = UnLockLv.transform.GetComponentInChildren<UISprite>();
            }
            if (IconUiSprite != null)
            {
                // In the skill-selection state, a locked slot shows the lock in place of the icon.
                if (HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().window._windowState == HKTurnedDefine.WindowState.HKTurnedSelectSkill)
                {
                    LockIcon.enabled = true;
                    IconUiSprite.enabled = false;
                }
                else
                {
                    LockIcon.enabled = false;
                    IconUiSprite.enabled = true;
                    HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(data.id);
                    if (IconUiSprite.atlas != null)
                    {
                        IconUiSprite.atlas.name = string.Empty;
                    }
                    if (spellData != null)
                    {
                        IconUiSprite.spriteName = spellData.skill_icon;
                    }
                }
                
                
            }
        }
        else
        {
            NameUiLabel.text = "[c7e8ef]" + NameUiLabel.text;

            if (LockIcon != null)
            {
                LockIcon.enabled = true;
            }
            if (UnLockLv != null)
            {
                UnLockLv.gameObject.SetActive(false);
            }
            if (IconUiSprite != null)
            {
                IconUiSprite.enabled = true;
                HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(data.id);
                if (IconUiSprite.atlas != null)
                {
                    IconUiSprite.atlas.name = string.Empty;
                }
                IconUiSprite.spriteName = spellData.skill_icon;
                int maxLevel = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetSkillMaxLevel(data.id);
                // No marker is shown at or above the max level, or while the skill-upgrade module
                // is closed.
                if (data.level >= maxLevel || !HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BianShenSkillUpgrade))
                {
                    UpgradeUiSprite.gameObject.SetActive(false);
                }
                else
                {
                    HKSkillUpgradeBaseData skillData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(data.id, data.level + 1);
                    // All three checks below must pass for the marker to show: the next level's
                    // study_level is not above the current turned_level, its cost is not above the
                    // hero's gold, and there are enough of the required item.
                    bool isSeccept = true;
                    if (skillData.study_level > TurnedData.turned_level)
                    {
                        isSeccept = false;
                    }

                    // Gold is cast to int before the comparison.
                    if (skillData.study_mondy > (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold)
                    {
                        isSeccept = false;
                    }
                    // Turned types above 3 count item 9414 and all others count 9415, against
                    // study_turned_item_num.
                    if ((int)window.ViewItem.turnedType > 3)
                    {
                        int itemCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9414);
                        if (itemCount < skillData.study_turned_item_num)
                        {
                            isSeccept = false;
                        }
                    }
                    else
                    {
                        int _num = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9415);
                        if (_num < skillData.study_turned_item_num)
                        {
                            isSeccept = false;
                        }
                    }
                    UpgradeUiSprite.gameObject.SetActive(isSeccept);
                }
            }
            if (Lv != null)
            {
                Lv.enabled = true;
                // The level text uses the grey tag for the prefix and the bright tag for the
                // number, e.g. Lv.5.
                Lv.text = "[5e7479]Lv.[c7e8ef]" + data.level.ToString();
            }
        }
    }
}
