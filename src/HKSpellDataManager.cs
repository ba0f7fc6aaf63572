/*
 * Holds every spell row keyed by spell id and derives extra fields while loading. LoadAllSpellData
 * reads the skill table from the config loader or Resources, marks rows with a negative combo
 * index as normal attacks, and parses the next-spell, rune and type strings into collections. The
 * query methods filter this map by occupation, by a caller's id-to-value map or by combo index,
 * and CountAllTurnedSkillLevel joins it with the hero's turned data, the upgrade table and server
 * spell data. The load must finish before any query sees rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class HKSpellDataManager : HKSingletonMonoBehaviour<HKSpellDataManager>  
{

    public Dictionary<int, HKSpellDataBase> spellDatas = new Dictionary<int, HKSpellDataBase>();

    public HKSpellDataManager()
    {

    }
    void Start()
    {

    }
    /// <summary>
    /// 加载技能
    /// </summary>
    /// <param name="_loadFinishEvent"></param>
    public void LoadAllSpellData(Action _loadFinishEvent)
    {
        if (string.IsNullOrEmpty("DataBaseTables/skill"))
        {
            return;
        }
        // The map is emptied first, so an empty table leaves no spells loaded and the callback is
        // not called.
        spellDatas.Clear();
        HKTableSpellModel models = (HKTableSpellModel) HKResLoad.GetInstance().LoadConfig("skill");
        if (models == null)
        {
            models = Resources.Load<HKTableSpellModel>("DataBaseTables/skill");
        }
        if (models.Datas.Count <= 0)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }

        foreach (HKSpellDataBase skillModel in models.Datas)
        {
            // Dictionary.Add throws on a repeated key, so the table must hold unique spell ids.
            spellDatas.Add(skillModel.id, skillModel);
            //parase string
            skillModel.IsNormalAttack = skillModel.combo_index < 0;
            ParaseNextSpell(skillModel);
            //runes
            if (!string.IsNullOrEmpty(skillModel.runes))
            {
                skillModel.RunesList = HKTranslateTools.ParseRunneList(skillModel.runes);
            }
            //next_spells
           if (!string.IsNullOrEmpty(skillModel.next_spells))
            {
                skillModel.NextSpellDic = HKTranslateTools.ParseNextSpell(skillModel.next_spells);
            }
            //skill_type
           if (!string.IsNullOrEmpty(skillModel.skill_type))
            {
                skillModel.SpellTypeList = HKTranslateTools.ParseSpellType(skillModel.skill_type);
            }
        }

        HKDebug.Log("技能加载完成 当前技能数量 = " + spellDatas.Count, "g", "HKDEBUG");
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 根据技能id获取技能数据
    /// </summary>
    /// <param name="_spellId"></param>
    /// <returns></returns>
    public HKSpellDataBase GetSpellDataById(int _spellId)
    {
        HKSpellDataBase spellM;
        // A missing id is logged and returns null, the out parameter's default.
        if (!spellDatas.TryGetValue(_spellId, out spellM))
        {
            HKDebug.LogMagenta("找不到id为=" + _spellId + "的技能", "HKDEBUG");
        }
        return spellM;
    }

    /// <summary>
    /// 获取所有的技能列表根据职业
    /// </summary>
    /// <param name="_playerState"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetSpellListByOcc(HKSpriteDefine.HKPlayerState _playerState)
    {
        // Only the keys carry meaning here: each matching spell id maps to the placeholder value
        // 1.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach (var item in spellDatas)
        {
            if (item.Value == null)
            {
                continue;
            }
            //职业一致
            if (item.Value.occupation_id == (int)_playerState)
            {
                //加到结果集
                dic.Add(item.Key, 1);
            }
        }
        return dic;
    }

    /// <summary>
    /// 获取所有已激活魂技技能等级
    /// </summary>
    /// <returns></returns>
    public int CountAllTurnedSkillLevel()
    {
        int _skillLevel = 0;

        // Reads the turned items of the sprite manager's current hero, which must already exist.
        ICollection<HKTurnedDefine.HkTurnedItem> hkTurneds = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems.Values;
        
        foreach (var item in hkTurneds)
        {
            if (!item.IsOpen)
            {
                continue;
            }
            //通过索引在职业字典里找到该魂技对应的技能
            Dictionary<int, int> spellIdLevels = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOcc(item.turnedType);
            foreach (var key in spellIdLevels.Keys)
            {
                //获取技能id
                HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(key);
                if (data.IsNormalAttack)
                {
                    continue;
                }
                // The level-1 upgrade row only confirms the spell has upgrade data; since rows are
                // grouped by id, its id equals the spell id that keys the server data.
                HKSkillUpgradeBaseData skillUpgradeBaseData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(key, 1);
                if (skillUpgradeBaseData == null)
                {
                    continue;
                }
                //技能服务器数据集存在该技能
                if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(skillUpgradeBaseData.id))
                {
                    // Levels come from server data, so a skill missing there adds nothing; two
                    // open items with non-normal skills at levels 3 and 5 each give 16.
                    _skillLevel += HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData[skillUpgradeBaseData.id].level;
                }
            }
        }
        return _skillLevel;
    }
    /// <summary>
    /// 获取所有的技能列表根据职业和已有的技能集合
    /// </summary>
    /// <param name="_playerState"></param>
    /// <param name="_ids"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetSpellListByOccInIds(HKSpriteDefine.HKPlayerState _playerState, Dictionary<int, int> _ids)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        // Null or empty input gives an empty dictionary, unlike GetNormalSpellByIds, which returns
        // null.
        if (_ids == null || _ids.Count <= 0)
        {
            return dic;
        }
        foreach (var item in _ids)
        {
            int key = item.Key;
            int value = item.Value;
            HKSpellDataBase spellData = null;
            //获取技能数据
            if (spellDatas.TryGetValue(key, out spellData))
            {
                //技能数据职业匹配
                if (spellData.occupation_id == (int)_playerState && !dic.ContainsKey(key))
                {
                    //技能id 等级
                    dic.Add(key, value);
                }
            }
        }
        return dic;
    }
    /// <summary>
    /// 获取所有的技能列表根据职业和已有的技能集合,普通攻击
    /// </summary>
    /// <param name="_spellIds"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetNormalSpellByIds(Dictionary<int, int> _spellIds)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (_spellIds == null || _spellIds.Count <= 0)
        {
            return null;
        }
        foreach (var item in _spellIds)
        {
            int key = item.Key;
            int value = item.Value;

            //获取技能数据
            HKSpellDataBase spellData = GetSpellDataById(key);
            // Unknown ids are skipped after GetSpellDataById logs them.
            if (spellData != null)
            {
                if (spellData.combo_index < 0)
                {
                    dic.Add(key, value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Parses next_spells, written as id|range pairs joined by '#', into NextSpellDic, replacing
    /// its contents. For "1002|1.5#1003" the result is {1002: 1.5, 1003: 1}: each id is added with
    /// range 1 and a second field that parses as a float overwrites it. A repeated id in the string
    /// makes Add throw.
    /// </summary>
    public void ParaseNextSpell(HKSpellDataBase _spellModel)
    {
        if (_spellModel == null)
        {
            return;
        }
        string next_Spell = _spellModel.next_spells;

        if (string.IsNullOrEmpty(next_Spell))
        {
            return;
        }
        _spellModel.NextSpellDic.Clear();
        string[] strs = next_Spell.Split(new char[] { '#' });
        if (strs.Length > 0)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                string strAtom = strs[i];
                string[] strAtomvalue = strAtom.Split(new char[] { '|' });
                int spellId = -1;
                float msRange = 1;
                if (strAtomvalue.Length > 0)
                {
                    if (int.TryParse(strAtomvalue[0], out spellId))
                    {
                        _spellModel.NextSpellDic.Add(spellId, msRange);
                    }
                }
                if (strAtomvalue.Length > 1)
                {
                    if (float.TryParse(strAtomvalue[1], out msRange))
                    {
                        if (_spellModel.NextSpellDic.ContainsKey(spellId))
                        {
                            _spellModel.NextSpellDic[spellId] = msRange;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Finds a spell of the given occupation whose combo index is one less than the one passed, so
    /// 3 finds index 2; with several matches the first in dictionary enumeration order wins, and no
    /// match gives null.
    /// </summary>
    public HKSpellDataBase GetNextOrdinarySkill(int _occupation_id, int _combo_index)
    {
        int combo_index = _combo_index - 1;
        var spellBaseData = spellDatas.Where(l => l.Value.occupation_id == _occupation_id && l.Value.combo_index == combo_index);

        if (spellBaseData.Count() == 0)
        {
            return null;
        }

        return spellBaseData.First().Value;
    }
    /// <summary>
    /// 根据技能id 获取UILogicType
    /// </summary>
    /// <param name="_spellId"></param>
    /// <returns></returns>
    public Assets.CymeRix.HKModel.HKUI.L.UILogicType GetButtonIndexBySpellId(int _spellId)
    {
        // Fixed spell ids map to button slots; -1 and any unlisted id fall back to spellEmpty.
        if (_spellId == -1)
        {
            return Assets.CymeRix.HKModel.HKUI.L.UILogicType.spellEmpty;
        }
        switch (_spellId)
        {
            case 1001:
            case 1002:
            case 1003:
            case 1005:
            case 1012:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.normalAttack;
            case 1010:
            case 1011:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.normalAttack_2;
            case 1703:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.格挡;
            case 1101:
            case 1201:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.spell02;
            case 1501:
            case 1601:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.spell01;
            case 1301:
            case 1401:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.spell03;
            default:
                return Assets.CymeRix.HKModel.HKUI.L.UILogicType.spellEmpty;
        }
    }
}
