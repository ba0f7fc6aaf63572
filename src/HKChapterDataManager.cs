/*
 * Keeps the player's per-instance progress grouped by chapter id and answers unlock, star and
 * lookup queries from it. Progress arrives through UpdateFunBenData, which resolves each instance
 * id to its HKInstanceModel through HKInstanceModelManager and ignores ids that manager does not
 * know. UpdateShowState only edits entries that already exist. Most queries count only entries
 * whose model has instance_type 1, and GetChapterUnlockState treats difficulty 2 as hard and 1 as
 * normal. ClearData empties all state, including the league list and the best-pass record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKChapterDataManager : HKSingletonMonoBehaviour<HKChapterDataManager>
{
    /// <summary>
    /// Maps a chapter id to the progress entries of that chapter's instances. There is at most one
    /// entry per instance id, because UpdateFunBenData updates a matching entry instead of adding
    /// another.
    /// </summary>
    private readonly Dictionary<int, List<HKFuBenItemData>> FuBenItems = new Dictionary<int, List<HKFuBenItemData>>();

    public Dictionary<int, HKInstanceQuickAttackReward> m_quickAttackRewardDic = new Dictionary<int, HKInstanceQuickAttackReward>();

    public InstanceBestPass m_InstanceBastPass;

    /// <summary>
    /// Instance ids for which ShowLeagueIconByInstanceId returns true. UpgradeInstanceOfLeague
    /// keeps this list free of duplicates.
    /// </summary>
    public List<int> m_instanceOfLeague = new List<int>();

    public void UpdateFunBenData(int _id, bool _isPass = true, int _starNum = 0, int _enterNum = 0)
    {
        // An unknown id returns null here, and the update is dropped without creating an entry.
        HKInstanceModel instanceModelById = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(_id);
        if (instanceModelById == null)
        {
            return;
        }
        HKDebug.Log(string.Concat(new object[]
        {
            "据点id = ",
            _id,
            " 章节id = ",
            instanceModelById.chapter_id,
            " Pass = ",
            _isPass,
            " starNum= ",
            _starNum,
            " 难度 ",
            instanceModelById.difficulty
        }), "g", "HKDEBUG");
        if (this.FuBenItems.ContainsKey(instanceModelById.chapter_id))
        {
            List<HKFuBenItemData> list = this.FuBenItems[instanceModelById.chapter_id];
            // For an existing entry, the pass flag and entry count are overwritten but stars only
            // rise. For example, stored 3 with incoming 2 keeps 3, and incoming 0 (the default)
            // also keeps the stored value.
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.id == _id)
                {
                    hkfuBenItemData.isPass = _isPass;
                    hkfuBenItemData.star = ((_starNum <= hkfuBenItemData.star) ? hkfuBenItemData.star : _starNum);
                    hkfuBenItemData.enterNum = _enterNum;
                    // Returning here means an update to an existing entry never reaches the
                    // star-reward tip check at the end.
                    return;
                }
            }
            HKFuBenItemData item = new HKFuBenItemData
            {
                isPass = _isPass,
                star = _starNum,
                enterNum = _enterNum,
                m_instanceData = instanceModelById,
                showState = 0
            };
            list.Add(item);
        }
        else
        {
            // A chapter seen for the first time gets a new list holding just this entry.
            List<HKFuBenItemData> chapterList = new List<HKFuBenItemData>();
            HKFuBenItemData newItem = new HKFuBenItemData
            {
                isPass = _isPass,
                star = _starNum,
                enterNum = _enterNum,
                m_instanceData = instanceModelById,
                showState = 0
            };
            chapterList.Add(newItem);
            this.FuBenItems.Add(instanceModelById.chapter_id, chapterList);
        }
        // The tip is only considered when stars were earned and the star-box manager reports that
        // a reward can be claimed.
        if (_starNum > 0)
        {
            bool canGetReward = HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>.GetInstance().CanGetReward();
            if (canGetReward)
            {
                HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.worldMap, "有宝箱");
            }
        }
    }

    /// <summary>
    /// Returns 1 when the chapter itself has a type-1 entry, 0 when only the previous chapter has
    /// one, and -1 otherwise; difficulty is ignored. For example, with entries in chapters 1 and 2,
    /// chapter 2 gives 1, chapter 3 gives 0 and chapter 5 gives -1.
    /// </summary>
    public int ChapterUnlockState(int _chaperId)
    {
        List<HKFuBenItemData> list;
        if (this.FuBenItems.TryGetValue(_chaperId, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                HKFuBenItemData hkfuBenItemData = list[i];
                if (hkfuBenItemData.m_instanceData.instance_type == 1)
                {
                    return 1;
                }
            }
        }
        if (this.FuBenItems.TryGetValue(_chaperId - 1, out list))
        {
            for (int j = 0; j < list.Count; j++)
            {
                HKFuBenItemData hkfuBenItemData2 = list[j];
                if (hkfuBenItemData2.m_instanceData.instance_type == 1)
                {
                    return 0;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the highest chapter id among type-1, difficulty-1 entries. The scan starts at 1, so
    /// the result is 1 when there are none.
    /// </summary>
    public int NewestUnlockDefaultChapterId()
    {
        int newestChapterId = 1;
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.instance_type == 1 && hkfuBenItemData.m_instanceData.difficulty == 1 && newestChapterId < hkfuBenItemData.m_instanceData.chapter_id)
                {
                    newestChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                }
            }
        }
        return newestChapterId;
    }

    /// <summary>
    /// Same scan for difficulty 2, but starting at 0, so a result of 0 means no such entry exists.
    /// </summary>
    public int NewestUnlockDifficultChapterId()
    {
        int newestChapterId = 0;
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.instance_type == 1 && hkfuBenItemData.m_instanceData.difficulty == 2 && newestChapterId < hkfuBenItemData.m_instanceData.chapter_id)
                {
                    newestChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                }
            }
        }
        return newestChapterId;
    }

    /// <summary>
    /// Returns the lowest chapter id among type-1, difficulty-2 entries. The value 0 serves both as
    /// the "none yet" marker during the scan and as the result when nothing matches.
    /// </summary>
    public int MinUnlockDifficultChapterId()
    {
        int minChapterId = 0;
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.instance_type == 1 && hkfuBenItemData.m_instanceData.difficulty == 2)
                {
                    if (minChapterId == 0)
                    {
                        minChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                    }
                    else if (minChapterId > hkfuBenItemData.m_instanceData.chapter_id)
                    {
                        minChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                    }
                }
            }
        }
        return minChapterId;
    }

    /// <summary>
    /// Difficulty-1 counterpart of MinUnlockDifficultChapterId, also returning 0 when nothing
    /// matches.
    /// </summary>
    public int MinUnlockDefaultChapterId()
    {
        int minChapterId = 0;
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.instance_type == 1 && hkfuBenItemData.m_instanceData.difficulty == 1)
                {
                    if (minChapterId == 0)
                    {
                        minChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                    }
                    else if (minChapterId > hkfuBenItemData.m_instanceData.chapter_id)
                    {
                        minChapterId = hkfuBenItemData.m_instanceData.chapter_id;
                    }
                }
            }
        }
        return minChapterId;
    }

    /// <summary>
    /// Sets the display state of an existing entry only. An id with no entry is logged and nothing
    /// is created, so UpdateFunBenData must have recorded the instance first.
    /// </summary>
    public void UpdateShowState(int _id, int _showState)
    {
        HKInstanceModel instanceModelById = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(_id);
        if (instanceModelById == null)
        {
            return;
        }
        if (this.FuBenItems.ContainsKey(instanceModelById.chapter_id))
        {
            List<HKFuBenItemData> list = this.FuBenItems[instanceModelById.chapter_id];
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.id == _id)
                {
                    hkfuBenItemData.showState = _showState;
                    return;
                }
            }
        }
        HKDebug.Log("更新副本显示状态失败 id = " + _id, "g", "HKDEBUG");
    }

    /// <summary>
    /// Linear scan over every chapter that returns the first entry whose model id matches, or null.
    /// </summary>
    public HKFuBenItemData GetFuBenDatById(int _instanceId)
    {
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.id == _instanceId)
                {
                    return hkfuBenItemData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Zeroes the entry counts of all instances held here, plus the entry and quick-attack counters
    /// of every branch instance held by HKBranchInstanceManager.
    /// </summary>
    public void ResetEnterNum()
    {
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                hkfuBenItemData.enterNum = 0;
            }
        }
        foreach (HKBranchInstanceDefine.BranchInstanceData branchInstanceData in HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.Values)
        {
            branchInstanceData.HasEnterTimes = 0;
            branchInstanceData.HasQuickAttackNum = 0;
        }
    }

    /// <summary>
    /// Scans every chapter list instead of indexing by chapter id. Returns true once any entry of
    /// that chapter is type 1 with difficulty 2 (hard) or difficulty 1 (not hard).
    /// </summary>
    public bool GetChapterUnlockState(int _chapterId, bool _hard)
    {
        int difficulty = _hard ? 2 : 1;
        foreach (List<HKFuBenItemData> list in this.FuBenItems.Values)
        {
            foreach (HKFuBenItemData hkfuBenItemData in list)
            {
                if (hkfuBenItemData.m_instanceData.chapter_id == _chapterId && hkfuBenItemData.m_instanceData.instance_type == 1 && hkfuBenItemData.m_instanceData.difficulty == difficulty)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveUnlockHard()
    {
        // While the module is closed this returns false, whatever entries exist.
        bool hardOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.InstacenHard_Open);
        if (!hardOpen)
        {
            return false;
        }
        // Stops at the first chapter with a hard type-1 entry, and returns false when there are no
        // chapters.
        int[] chapterIds = this.FuBenItems.Keys.ToArray<int>();
        bool unlocked = false;
        for (int i = 0; i < chapterIds.Length; i++)
        {
            unlocked = this.GetChapterUnlockState(chapterIds[i], true);
            if (unlocked)
            {
                break;
            }
        }
        return unlocked;
    }

    /// <summary>
    /// Sums stars of type-1 entries only. For example, type-1 entries with 3 and 2 stars plus a
    /// type-2 entry with 1 star give 5. An unknown chapter gives 0.
    /// </summary>
    public int GetStarsByChapterId(int _chapterId)
    {
        int starCount = 0;
        List<HKFuBenItemData> list;
        if (this.FuBenItems.TryGetValue(_chapterId, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                HKFuBenItemData hkfuBenItemData = list[i];
                if (hkfuBenItemData.m_instanceData.instance_type == 1)
                {
                    starCount += list[i].star;
                }
            }
        }
        return starCount;
    }

    /// <summary>
    /// With _myself set, the id is added. Otherwise the call only acts when the player has a guild
    /// with an id above 0: a matching _leagueId adds the id and any other value removes it. Without
    /// a guild the list is left unchanged.
    /// </summary>
    public void UpgradeInstanceOfLeague(bool _myself, int _instanceId, int _leagueId = 0)
    {
        if (_myself)
        {
            if (!this.m_instanceOfLeague.Contains(_instanceId))
            {
                this.m_instanceOfLeague.Add(_instanceId);
            }
        }
        else
        {
            bool haveGuild = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild();
            int guildId = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId;
            if (haveGuild && guildId > 0)
            {
                if (_leagueId == guildId)
                {
                    if (!this.m_instanceOfLeague.Contains(_instanceId))
                    {
                        this.m_instanceOfLeague.Add(_instanceId);
                    }
                }
                else if (this.m_instanceOfLeague.Contains(_instanceId))
                {
                    this.m_instanceOfLeague.Remove(_instanceId);
                }
            }
        }
    }

    public bool ShowLeagueIconByInstanceId(int _intanceId)
    {
        return this.m_instanceOfLeague.Contains(_intanceId);
    }

    /// <summary>
    /// Resets all state held here: progress, quick-attack rewards, league ids and the best-pass
    /// record.
    /// </summary>
    public void ClearData()
    {
        if (this.FuBenItems != null)
        {
            this.FuBenItems.Clear();
            this.m_quickAttackRewardDic.Clear();
        }
        this.m_instanceOfLeague.Clear();
        this.m_InstanceBastPass = null;
    }
}
