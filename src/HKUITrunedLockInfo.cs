/*
 * Shows the details of one transformation state: two description labels, the cancel button, the
 * skill buttons and a grid of power items. UpdateInfo first checks that the hero has data for the
 * state. It then loads config record state*100+1, refreshes the skills through UpdateSkills and
 * rebuilds the power grid from the record's power_type_value. UpdateSkills gathers the state's
 * skills other than normal attacks and sorts them by study_level from high to low. It places them
 * on SkillButtons from index 3 downward, showing the learned level for skills found in the network
 * spell data and level 1 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class HKUITrunedLockInfo : MonoBehaviour {

    public TweenPosition MyTween;
    public UILabel StateInfoUILabel;
    public UILabel StateInfoUILabel2;

    public HKTurnedSkillButton[] SkillButtons;
    public HKUIPowerItem PowerItemPre;
    public UIGrid PowerItemsRoot;

    public GameObject CancleButton;

    private HKSkillUpgradeBaseData CurrentShowSpell;

    //显示变身数据
    public void UpdateInfo(HKSpriteDefine.HKPlayerState _state)
    {
        if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems.ContainsKey(_state))
        {
            HKDebug.Error("找不到变身形态" + _state + "的数据");
            return;
        }
        HKTurnedDefine.HkTurnedItem currentItem = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems[_state];
        // The config id is the state's numeric value times 100 plus 1, so a state whose value is 3
        // reads record 301.
        HKTurnedDataBase currentData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData((int)_state * 100 + 1);
        StateInfoUILabel.text = currentData.turned_des_i18n;
        StateInfoUILabel2.text = currentData.progress_des_i18n;
        // The cancel button is visible only while the transformation window is in its Pre state.
        CancleButton.SetActive(HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().window._windowState == HKTurnedDefine.WindowState.Pre);

        UpdateSkills(currentData, _state);

        //清理原有的数据
        HKFindTools.DestoryAllChildren(PowerItemsRoot.transform);

        // power_type_value holds entries split by '#', each written as id|value; "2|35#5|10" gives
        // two items, id 2 with value 3.5 and id 5 with value 1.
        string[] infos = currentData.power_type_value.Split('#');
        if (infos.Length <= 0)
        {
            HKDebug.Error("灵魂形态：" + _state + "的能力属性字段配置错误,错误内容: " + currentData.power_type_value);
            return;
        }
       
        int id = 0;
        float value = 0.5f;
        foreach (string info in infos)
        {
            string[] ss = info.Split('|');
            // A malformed entry, a bad id or a bad number is logged and skipped, and the remaining
            // entries are still shown.
            if (ss.Length != 2)
            {
                HKDebug.Error("灵魂形态：" + _state + "的能力属性字段配置错误,错误内容: " + currentData.power_type_value);
                continue;
            }
            if (!int.TryParse(ss[0],out id))
            {
                HKDebug.Error("灵魂形态：" + _state + "的能力属性字段配置错误,请填写有效的ID。错误内容: " + currentData.power_type_value);
                continue;
            }
            if (!float.TryParse(ss[1], out value))
            {
                HKDebug.Error("灵魂形态：" + _state + "的能力属性字段配置错误,请填写有效的能力值。错误内容: " + currentData.power_type_value);
                continue;
            }
            // Config values are stored ten times larger, so 35 is shown as 3.5.
            value /= 10;
            // Only ids with an entry in PowerIconDict get an item; any other id is logged and
            // skipped.
            if (!HKIconDefine.PowerIconDict.ContainsKey(id))
            {
                HKDebug.Error("灵魂形态：" + _state + "的能力属性字段配置错误,找不到ID对应能力属性。错误内容: " + id);
                continue;
            }
            HKUIPowerUnit unit = HKIconDefine.PowerIconDict[id];
            // Each item is a clone of the prefab placed under the grid, and it is activated only
            // after UpdateInfo has filled it.
            GameObject obj = NGUITools.AddChild(PowerItemsRoot.gameObject,PowerItemPre.gameObject);
            HKUIPowerItem power = obj.GetComponent<HKUIPowerItem>();
            power.UpdateInfo(unit, value);
            obj.SetActive(true);
        }
        // Asks the grid to lay out the newly added children again.
        PowerItemsRoot.repositionNow = true;
    }

    /// <summary>
    /// Assigns skills to SkillButtons starting at index 3 and moving down one index per skill, so
    /// the highest study_level lands at index 3. With study levels 40, 30, 20 and 10, the skills
    /// fill indexes 3, 2, 1 and 0.
    /// </summary>
    private void UpdateSkills(HKTurnedDataBase currentData,HKSpriteDefine.HKPlayerState _state)
    {
        //1.查询到所有的该形态下的所有技能
        Dictionary<int, int> TrunedAllSpellQueueDic = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOcc(_state);
        //1.1整理该形态下的所有技能
        Dictionary<HKSkillUpgradeBaseData, bool> AllSpellDics = new Dictionary<HKSkillUpgradeBaseData, bool>();
        // The keys are the spell ids for the state; the dictionary's values are not read.
        foreach (var id in TrunedAllSpellQueueDic.Keys)
        {
            HKSpellDataBase spell = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(id);
            //如果是普技不加进来显示
            if (spell.IsNormalAttack)
            {
                continue;
            }
            HKDebug.LogBlue("检查技能:" + id);
            // Level 1 upgrade data supplies the study_level used for sorting, and a skill without
            // such data is not shown. The bool stored with it is always false and is not read.
            HKSkillUpgradeBaseData baseData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(id, 1);
            if (baseData != null)
            {
                AllSpellDics.Add(baseData, false);
            }
        }
        //2.按照学习等级进行排序
        var SortedAllSkillDic = from r in AllSpellDics orderby r.Key.study_level descending select r;

        Dictionary<HKSkillUpgradeBaseData, bool> AllNeedSkillsDic = SortedAllSkillDic.ToDictionary(x => x.Key, x => x.Value);

        //4.将技能从高到低放下去。
        int CurrentGetIndex = 3;
        foreach(var dic in AllNeedSkillsDic)
        {
            // A button already holding this skill while it stays locked keeps its data and only
            // moves the index on, so it is not refreshed.
            if (dic.Key.id == SkillButtons[CurrentGetIndex].data.id && !SkillButtons[CurrentGetIndex].isUnlock
                && !HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(dic.Key.id))
            {
                CurrentGetIndex -= 1;
                continue;
            }
            //如果已解锁
            if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(dic.Key.id))
            {
                // An unlocked skill shows the data for its learned level, so a skill at level 3
                // reads GetKHkSkillUpgradeInfoById(id, 3).
                int id = dic.Key.id;
                var spell = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData[id];
                int level = spell.level;
                HKSkillUpgradeBaseData baseData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(id, level);
                SkillButtons[CurrentGetIndex].TurnedData = currentData;
                SkillButtons[CurrentGetIndex].data = baseData;
                SkillButtons[CurrentGetIndex].isUnlock = true;
                HKDebug.Log("显示:" + baseData.skill_name_i18n + ":" + baseData.study_level + "已解锁.id:" + baseData.id);
            }
            else
            {
                // A locked skill always shows its level 1 data.
                HKSkillUpgradeBaseData baseData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(dic.Key.id, 1);
                SkillButtons[CurrentGetIndex].TurnedData = currentData;
                SkillButtons[CurrentGetIndex].data = baseData;
                SkillButtons[CurrentGetIndex].isUnlock = false;
                HKDebug.LogOrange("显示:" + baseData.skill_name_i18n + ":" + baseData.study_level + "未解锁.id:" + baseData.id);
            }
            // Each button gets the transformation window reference before UpdaeInfo redraws it.
            SkillButtons[CurrentGetIndex].window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUITurnedWindow>(HKUIDefine.WindowType.TrunedWindow, false);
            SkillButtons[CurrentGetIndex].UpdaeInfo();
            // If this skill is the one currently shown, CurrentShowSpell is pointed at the
            // button's new data so it reflects the latest level.
            if(CurrentShowSpell != null && SkillButtons[CurrentGetIndex].data.id == CurrentShowSpell.id)
            {
                CurrentShowSpell = SkillButtons[CurrentGetIndex].data;
            }
            // Each shown skill uses up one button, just as a skipped locked one does above.
            CurrentGetIndex -= 1;
        }
    }

}
