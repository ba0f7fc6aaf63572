/*
 * Keeps the local player's skill state as the server reports it: active skill records by id,
 * passive skill levels by id, and which skill ids sit on each shortcut key. UpdateSpellData and
 * UpdatePassiveData merge one server record at a time and rebuild the sorted display lists. Active
 * updates also push the learned level and the key mapping to the hero. m_zhudongSpellList, the
 * hero occupation's filtered active skill ids, is built lazily by GetSortSpellValuePairs, and
 * UnlockSpellCount, GetAllLevelCount and AutoSpellInlay read it or the sorted list, so an update
 * must come first. The red-dot checks combine module-open flags, hero level, gold and item counts,
 * and ClearData resets the state for another hero.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixion.LinqLite;

public class HKSpellNetData : HKSingletonMonoBehaviour<HKSpellNetData>
{
    /// <summary>
    /// Keyed by skill id; UpdateSpellData replaces the whole stored object on each update rather
    /// than editing fields.
    /// </summary>
    public Dictionary<int, HKSpellItemData> m_spellData = new Dictionary<int, HKSpellItemData>();//技能数据
    /// <summary>
    /// Rebuilt on every UpdateSpellData; holds only ids present in m_zhudongSpellList, ascending by
    /// unlockLevel, and is null until the first update or after ClearData.
    /// </summary>
    public List<KeyValuePair<int, HKSpellItemData>> m_spellItemList;//技能列表
    /// <summary>
    /// Passive skill id mapped to its current level; an id missing here means the passive is not
    /// unlocked.
    /// </summary>
    public Dictionary<int, int> m_passiveData = new Dictionary<int, int>();//被动技能数据
    public List<KeyValuePair<int, int>> m_passiveDataList;//被动技能列表
    /// <summary>
    /// Key index mapped to the skill ids assigned to it; lists can be left empty after a removal,
    /// and the key entry stays.
    /// </summary>
    public Dictionary<int, List<int>> m_keyDic = new Dictionary<int, List<int>>();//键位对应技能
    public List<int> m_zhudongSpellList;//当前角色对应的主动技能列表
    /// <summary>
    /// Reset to 0 at the start of each UpdateSpellData and set only when that update puts a skill
    /// on a positive key, so afterwards it is the key just assigned, or 0.
    /// </summary>
    public int m_spellInlayKey = 0;//当前装配的键位

    /// <summary>
    /// Filled only on first insertion of a level-1 record when the caller flags it as an upgrade;
    /// ClearData leaves both of these lists as they are.
    /// </summary>
    public List<int> m_newUnlockSpellIdList = new List<int>();//new解锁的主动技能
    public List<int> m_newUnlockPassiveIdList = new List<int>();//new解锁的被动技能

    /// <summary>
    /// Returns true only when the id was already stored and the incoming level is higher; a first
    /// record returns false. The order is store, re-sort, notify the hero, then re-key.
    /// </summary>
    public bool UpdateSpellData(HKSpellItemData _data, bool _spellItemDataUpgrade = false)
    {
        HKDebug.LogMagenta("服务器返回技能数据 " + _data.id + " " + _data.level, "HKDEBUG");
        // Cleared so the field reflects only a key change made by this call.
        m_spellInlayKey = 0;

        bool bUpgrade = false;
        HKSpellItemData localData;
        if (m_spellData.TryGetValue(_data.id, out localData))
        {
            // Example: stored level 2, incoming 3 gives true; incoming 2 gives false, yet the
            // record below is still replaced.
            if (_data.level > localData.level)
            {
                bUpgrade = true;
            }
            // The incoming object replaces the stored one, so unlockLevel is only copied from the
            // spell table on first insert; a replacement carries over the stored unlockLevel.
            _data.unlockLevel = localData.unlockLevel;
            m_spellData[_data.id] = _data;
        }
        else
        {
            HKSpellDataBase spellxml = HKSpellDataManager.GetInstance().GetSpellDataById(_data.id);
            // The unlock level from the spell table is what GetSortSpellValuePairs sorts on.
            _data.unlockLevel = spellxml.unlock_level;
            m_spellData.Add(_data.id, _data);
            if (_spellItemDataUpgrade)
            {
                // The unlock popup needs a first-seen record, level 1, isactive_skills 0 and the
                // caller's flag, so calls passing false add records silently.
                if (_data.level == 1 && spellxml.isactive_skills == 0)
                {
                    m_newUnlockSpellIdList.Add(_data.id);
                    HKEventSystem.getInstance().ShowSkillOpen(new OpenSkillItem { skillName = spellxml.skill_name_i18n, skillDesc = spellxml.des_i18n, skillIcon = spellxml.skill_icon });
                }
            }
        }
        //排序
        GetSortSpellValuePairs();

        // Debug logging of the sorted order only.
        foreach (var item in this.m_spellItemList)
        {
            HKDebug.LogMagenta("排序 id = " + item.Key, "HKDEBUG");
        }

        // The hero is told the id and level on every call, including re-sends at the same level.
        HKSpriteManager.GetInstance().Hero.LearnedSpellById(_data.id, _data.level);
        // Runs last; it compares _data.key with the key m_keyDic currently holds, not with the
        // replaced record.
        UpdateKeyDic(_data);
        return bUpgrade;
    }

    /// <summary>
    /// Moves the id between key lists when the server key differs from where m_keyDic has it.
    /// Example: spell 1001 in key 3's list with _data.key 5 is removed from list 3, added to list 5
    /// (created if missing), m_spellInlayKey becomes 5 and hero shortcuts refresh. With _data.key 0
    /// it is only removed.
    /// </summary>
    private void UpdateKeyDic(HKSpellItemData _data)
    {
        int preKey = SpellaAssembleKey(_data.id);

        if (_data.key != preKey)//说明技能键位发生改变
        {
            //移除之前的key
            if (preKey > 0)
            {
                m_keyDic[preKey].Remove(_data.id);
                HKDebug.Log("移除键位key = " + preKey + " id= " + _data.id, "g", "HKDEBUG");
            }

            if (_data.key > 0)//说明该技能装配了至某个键位 key大于0 并且当前的id跟key-loadout的id不一致
            {
                List<int> ids = null;
                if (!m_keyDic.TryGetValue(_data.key, out ids))
                {
                    ids = new List<int>();
                    m_keyDic.Add(_data.key, ids);
                }
                HKDebug.Log("键位装配新技能 key = " + _data.key + " _id= " + _data.id, "g", "HKDEBUG");
                m_spellInlayKey = _data.key;
                ids.Add(_data.id);
                // Hero shortcuts are refreshed only when an id is added to a key, not after a
                // removal alone.
                HKSpriteManager.GetInstance().Hero.UpdateSpellShortkeys(m_keyDic);
            }
            else
            {
                HKDebug.Log("技能id = " + _data.id + "没装配 不管", "g", "HKDEBUG");
            }
        }

        // Builds a log line such as "3[1001,]5[1002,]" listing every key and its ids.
        string tempstr = string.Empty;
        foreach (KeyValuePair<int, List<int>> _pair in this.m_keyDic)
        {
            tempstr += _pair.Key + "[";
            foreach (int id in _pair.Value)
            {
                tempstr += id.ToString() + ",";
            }
            tempstr += "]";
        }

        HKDebug.Log("键位返回数据：" + tempstr, "g", "HKDEBUG");
    }
    /// <summary>
    /// 是否被装配
    /// </summary>
    /// <param name="_spellId"></param>
    public int SpellaAssembleKey(int _spellId)
    {
        foreach (var item in m_keyDic)
        {
            List<int> values = item.Value;
            if (values.Contains(_spellId))
            {
                for (int i = 0; i < values.Count; i++)
                {
                    if (values[i] == _spellId)
                    {
                        HKDebug.Log("技能被装配在key = " + item.Key, "g", "HKDEBUG");
                        return item.Key;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds the active list first if it is null, keeps only stored records whose id is in it,
    /// copies them into a new list and sorts by unlockLevel ascending. List.Sort is unstable, so
    /// entries with equal unlockLevel have no fixed order.
    /// </summary>
    public void GetSortSpellValuePairs()
    {
        if (m_zhudongSpellList == null)
        {
            GetRoleZhuDongSkill();
        }
        //过滤出来主动技能
        Dictionary<int, HKSpellItemData> ienumerableList = new Dictionary<int, HKSpellItemData>();
        foreach (var item in m_spellData)
        {
            if (m_zhudongSpellList.Contains(item.Key))
            {
                ienumerableList.Add(item.Key, item.Value);
            }
        }

        m_spellItemList = new List<KeyValuePair<int, HKSpellItemData>>(ienumerableList);
        if (m_spellItemList.Count < 2)
        {
            return;
        }
        m_spellItemList.Sort(delegate (KeyValuePair<int, HKSpellItemData> pair1, KeyValuePair<int, HKSpellItemData> pair2)
        {
            return pair1.Value.unlockLevel.CompareTo(pair2.Value.unlockLevel);//解锁等级递增排序
        });
    }

    /// <summary>
    /// Counts active ids for the occupation that have a server record; m_zhudongSpellList must
    /// already be built.
    /// </summary>
    public int UnlockSpellCount()
    {
        int unlockSpellNum = 0;
        foreach (int id in this.m_zhudongSpellList)
        {
            if (this.m_spellData.ContainsKey(id))
            {
                unlockSpellNum++;
            }
        }
        return unlockSpellNum;
    }
    /// <summary>
    /// 更新被动数据
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns>是否升级</returns>
    public bool UpdatePassiveData(int _id, int _level, bool _passiveItemUpgrade = false)
    {
        bool bUpgrade = false;
        int localLevel;
        if (m_passiveData.TryGetValue(_id, out localLevel))
        {
            if (_level > localLevel)
            {
                bUpgrade = true;
            }
            m_passiveData[_id] = _level;
        }
        else
        {
            
            if (_passiveItemUpgrade)
            {
                if (_level == 1)
                {
                    m_newUnlockPassiveIdList.Add(_id);
                }
            }
            m_passiveData.Add(_id, _level);
        }
        GetSortPassiveValuePairs();
        return bUpgrade;
    }

    /// <summary>
    /// Returns 0 for an id with no record, which GetAllLevelCount relies on to add nothing for
    /// locked passives.
    /// </summary>
    public int GetSpellPassiveLevel(int _passiveId)
    {
        if(this.m_passiveData != null)
        {
            if (m_passiveData.ContainsKey(_passiveId))
            {
                return m_passiveData[_passiveId];
            }
        }
        return 0;
    }

    /// <summary>
    /// 被动技能排序
    /// </summary>
    private void GetSortPassiveValuePairs()
    {
        m_passiveDataList = new List<KeyValuePair<int, int>>(m_passiveData);
        if (m_passiveDataList.Count < 2)
        {
            return;
        }
        m_passiveDataList.Sort(delegate (KeyValuePair<int, int> pair1, KeyValuePair<int, int> pair2)
        {
            HKSkill_passiveModel item1 = HKSpellPassiveDataManager.GetInstance().GetSpellPassiveModel(pair1.Key,1);
            HKSkill_passiveModel item2 = HKSpellPassiveDataManager.GetInstance().GetSpellPassiveModel(pair2.Key, 1);
            return item1.unlock_level.CompareTo(item2.unlock_level);//解锁等级递增排序
        });
    }
    /// <summary>
    /// 主控界面固定键位对应的技能id
    /// </summary>
    /// <param name="_keyIndex"></param>
    /// <returns></returns>
    public int GetKeyInlaySpellId(int _keyIndex)
    {
        int spellId = 0;
        //角色对应的技能
        Dictionary<int, List<int>> tempDic = m_keyDic;
        int curOccupation = (int)HKSpriteManager.selectedHeroOcc;
        if (tempDic.ContainsKey(_keyIndex))
        {
            List<int> tempList = tempDic[_keyIndex];
            if (tempList.Count > 0)
            {
                List<int> listIds = tempDic[_keyIndex];
                foreach (var id in listIds)
                {
                    HKSpellDataBase spellXml = HKSpellDataManager.GetInstance().GetSpellDataById(id);
                    if (spellXml.occupation_id == curOccupation)
                    {
                        spellId = id;
                        break;
                    }
                }
            }
            else
            {
                spellId = 0;
            }
        }
        return spellId;
    }
    /// <summary>
    /// 获取当前角色对应的主动技能列表
    /// </summary>
    public void GetRoleZhuDongSkill()
    {
        int curOccupation = HKSpriteManager.GetInstance().Hero.Data.occupation;
        m_zhudongSpellList = new List<int>();
        Dictionary<int, HKSpellDataBase> _spellDatas = HKSpellDataManager.GetInstance().spellDatas;
        var itor = _spellDatas.Values.GetEnumerator();
        while (itor.MoveNext())
        {
            HKSpellDataBase skill = itor.Current;
            if (skill.occupation_id == curOccupation)
            {
                //开发确定的主动技能id过滤以便显示主动技能列表只有四个普攻加绝技
                if (curOccupation == (int)HKSpriteDefine.HKPlayerState.Assassin && (skill.id == 2005 || skill.id == 2019 || skill.id == 2006))
                {
                    continue;
                }
                if (curOccupation == (int)HKSpriteDefine.HKPlayerState.Human && skill.id == 1703)
                {
                    continue;
                }
                if (skill.isactive_skills == 0)
                {
                   this.m_zhudongSpellList.Add(skill.id);
                }
            }
        }
        // Sorted ascending by table unlock_level, matching the order GetSortSpellValuePairs
        // produces.
        m_zhudongSpellList.Sort(delegate (int s1, int s2){
            HKSpellDataBase skill1 = HKSpellDataManager.GetInstance().GetSpellDataById(s1);
            HKSpellDataBase skill2 = HKSpellDataManager.GetInstance().GetSpellDataById(s2);
            return skill1.unlock_level.CompareTo(skill2.unlock_level);
        });
    }

    #region 红点逻辑
    /// <summary>
    /// 领域技能界面的红点
    /// </summary>
    /// <returns></returns>
    public bool TodoWithSpell()
    {
        bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ZhuDongSkillUpgrade);
        if (!isOpen)//模块是否开启
        {
            return isOpen;
        }
        Dictionary<int, HKSpellItemData>.KeyCollection spellIds = m_spellData.Keys;
        bool result = false;
        foreach (var id in spellIds)
        {
            result = TodoWithSpellItem(id);
            if (result)//只要满足一个则红点显示
            {
                return result;
            }
        }
        return result;
    }
    /// <summary>
    /// 领域技能选项卡红点
    /// </summary>
    /// <param name="_spellId">符合主动技能ids当中的一种</param>
    /// <returns></returns>
    public bool TodoWithSpellItem(int _spellId)
    {
        bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ZhuDongSkillUpgrade);
        if (!isOpen)//模块是否开启
        {
            return isOpen;
        }
        bool result = false;
        int roleLevel = (int)(HKSpriteManager.GetInstance().Hero.Data.level);
        int curOccupation = HKSpriteManager.GetInstance().Hero.Data.occupation;
        int goldNum = (int)(HKSpriteManager.GetInstance().Hero.Data.gold);
        int spellId;//技能id
        int curlevel;//技能当前等级
        HKSpellItemData spellItem;
        if (m_spellData.TryGetValue(_spellId,out spellItem))
        {
            spellId = spellItem.id;
            curlevel = spellItem.level;
        }
        else
        {
            return false;
        }
        int maxLevelOfspell = HKSkillUpgradeDataManager.GetInstance().GetSkillMaxLevel(spellId);//技能最大等级
        // Checked before the next-level lookup, so a maxed skill never queries level max+1.
        if (maxLevelOfspell <= curlevel)
        {
            return result;
        }
        HKSkillUpgradeBaseData upgradeLevel = HKSkillUpgradeDataManager.GetInstance().GetKHkSkillUpgradeInfoById(spellId,curlevel + 1);
        HKSpellDataBase _spellDataXml = HKSpellDataManager.GetInstance().GetSpellDataById(spellId);
        if (_spellDataXml.occupation_id == curOccupation)
        {
            // With no next-level row the count is 0 and the null test below fails the whole check.
            int itemNum = upgradeLevel != null ? HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(upgradeLevel.study_item_id) : 0;
            if (upgradeLevel != null && goldNum >= upgradeLevel.study_mondy && itemNum >= upgradeLevel.study_item_num
                && roleLevel >= _spellDataXml.unlock_level && curlevel < maxLevelOfspell && roleLevel >= upgradeLevel.study_level)
            {
                result = true;
            }
        }
        return result;
    }
    /// <summary>
    /// 装配技能界面的红点
    /// </summary>
    /// <returns></returns>
    public bool TodoWithInlaySpell()
    {
        if (this.m_zhudongSpellList == null)
        {
            return false;
        }
        bool result = false;
        foreach (var spellId in m_zhudongSpellList)
        {
            result = TodoWithInlaySpellItem(spellId);
            if (result)
            {
                return result;
            }
        }
        return result;
    }
    /// <summary>
    /// 装配技能选项卡的红点
    /// </summary>
    /// <param name="_spellId"></param>
    /// <returns></returns>
    public bool TodoWithInlaySpellItem(int _spellId)
    {
        if (!m_spellData.ContainsKey(_spellId))
        {
            return false;
        }
        int spellCount = GetSpellKeyCount();
        int maxSpellLoadOut = m_spellData.Count > 3 ? 8 : 5;
        if (spellCount < maxSpellLoadOut)
        {
            foreach (var pairs in m_keyDic.Values)
            {
                foreach (var id in pairs)
                {
                    if (id == _spellId)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts only keys whose list is non-empty, so keys emptied by removal are not in use.
    /// </summary>
    private int GetSpellKeyCount()
    {
        int num = 0;
        foreach (var pair in m_keyDic.Values)
        {
            if (pair.Count >= 1)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// 被动技能界面的红点
    /// </summary>
    /// <returns></returns>
    public bool TodoWithPassive()
    {
        bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BeiDongSkillUpgrade);
        if (!isOpen)//模块是否开启
        {
            return isOpen;
        }
        Dictionary<int, int>.KeyCollection passiveIds = m_passiveData.Keys;
        bool result = false;
        foreach (var id in passiveIds)
        {
            result = TodoWithPassiveItem(id);
            if (result)//只要满足一个则红点显示
            {
                return result;
            }
        }
        return result;
    }
    /// <summary>
    /// 被动技能选项卡红点
    /// </summary>
    /// <param name="_passiveId">符合被动技能ids当中的一种</param>
    /// <returns></returns>
    public bool TodoWithPassiveItem(int _passiveId)
    {
        bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BeiDongSkillUpgrade);
        if (!isOpen)//模块是否开启
        {
            return isOpen;
        }
        bool result = false;
        int roleLevel = (int)(HKSpriteManager.GetInstance().Hero.Data.level);
        int goldNum = (int)(HKSpriteManager.GetInstance().Hero.Data.gold);
        int maxlevel;//最大等级
        int passiveId = _passiveId;
        int curlevel;//技能当前等级
        if (!m_passiveData.TryGetValue(passiveId, out curlevel))
        {
            return false;
        }
        maxlevel = HKSpellPassiveDataManager.GetInstance().GetSpellPassiveMaxLevel(passiveId);//技能最大等级
        if (maxlevel <= curlevel)
        {
            return result;
        }
        HKSkill_passiveModel passiveSpellInfo = HKSpellPassiveDataManager.GetInstance().GetSpellPassiveModel(passiveId, curlevel+1);
        goldNum = (int)(HKSpriteManager.GetInstance().Hero.Data.gold);
        int itemNum = passiveSpellInfo != null ? HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(passiveSpellInfo.study_item_id) : 0;
        if (passiveSpellInfo != null && goldNum >= passiveSpellInfo.study_mondy && itemNum >= passiveSpellInfo.study_item_num
            && roleLevel >= passiveSpellInfo.upgrade_role_level_limit && roleLevel >= passiveSpellInfo.unlock_level)
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// 获取技能总等级
    /// </summary>
    /// <returns></returns>
    public int GetAllLevelCount()
    {
        int result = 0;

        for (int j = 0; j < m_zhudongSpellList.Count; j++)
        {
            if (m_spellData.ContainsKey(m_zhudongSpellList[j]))
            {
                result += m_spellData[m_zhudongSpellList[j]].level;
            }
        }
        //被动技能等级
        List<HKSkill_passiveModel> listPassive = HKSpellPassiveDataManager.GetInstance().GetPassiveModeList();
        for (int i = 0; i < listPassive.Count; i++)
        {
            result += GetSpellPassiveLevel(listPassive[i].id);
        }
        return result;
    }
    /// <summary>
    /// 技能装配
    /// </summary>
    public void AutoSpellInlay()
    {
        if (m_spellItemList.Count > 1 && m_spellItemList.Count <= 3)
        {
            HKSpellItemData _spellItem;
            int[] keys = m_keyDic.Keys.ToArray();
            List<int> currList = null;
            bool findEmpty = true;
            for (int i = 0; i < m_spellItemList.Count; i++)
            {
                findEmpty = true;
                _spellItem = m_spellItemList[i].Value;
                for (int j = 0; j < keys.Length; j++)
                {
                    currList = m_keyDic[keys[j]];
                    if (currList.Contains(_spellItem.id))
                    {
                        findEmpty = false;
                        break;
                    }
                }
                if (findEmpty)
                {
                    for (int j = 3; j <= 5; j++)
                    {
                        if (!keys.Contains(j))
                        {
                            string tempstr = string.Empty;
                            foreach (var key in keys)
                            {
                                tempstr += key + "|";
                            }
                            HKDebug.Log("自动装配技能 已装配 = " + tempstr, "g", "HKDEBUG");
                            foreach (var item in m_spellItemList)
                            {
                                tempstr += item.Key + "|";
                            }
                            HKDebug.Log("自动装配技能 解锁 = " + tempstr, "g", "HKDEBUG");
                            HKDebug.Log("自动装配技能 id = " + _spellItem.id + " 键位key= " + j, "g", "HKDEBUG");
                            HKRequestManager.getInstance().SkillKeyChange(_spellItem.id, j);
                            return;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 是否需要显示技能界面红点 包括 主动技能界面-》被动技能界面-》装配技能界面
    /// </summary>
    /// <returns></returns>
    public bool TodoWithSpellLayer()
    {
        bool spellListRed = TodoWithSpell();
        bool passiveListRed = TodoWithPassive();
        bool inlaySpellRed = TodoWithInlaySpell();
        return spellListRed || passiveListRed || inlaySpellRed;
    }
    #endregion

    /// <summary>
    /// Nulling the lists makes the next GetSortSpellValuePairs rebuild the active list for the
    /// current hero.
    /// </summary>
    public void ClearData()
    {
        m_spellData.Clear();
        m_spellItemList = null;
        m_passiveData.Clear();
        m_passiveDataList = null;
        m_keyDic.Clear();
        m_zhudongSpellList = null;
        m_spellInlayKey = 0;
    }
}

/// <summary>
/// One active skill record from the server; key above 0 means it sits on that shortcut key, and
/// unlockLevel is filled by UpdateSpellData.
/// </summary>
public class HKSpellItemData
{
    public int id;
    public int level;
    public int key;
    /// <summary>
    /// 领域技能的解锁等级
    /// </summary>
    public int unlockLevel = 0;
    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool isUnlock = false;
}
