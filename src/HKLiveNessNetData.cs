/*
 * Client-side store for activity state: current activity points, completion counts per task, and
 * the ids of chests already claimed. The claimed list is filled from a server string or from
 * single ids, and both update paths ask the city main manager to recheck its liveness tip.
 * WhetherGetRewardById combines that list with the box definitions in HKLiveNessBoxDataManager and
 * m_currentLiveNessValue into a three-way result, which the reward items and layers act on.
 * ClearActiveProgress zeroes the counts but keeps their keys, while ClearData empties everything
 * except m_currentJoinLiveNessModel.
 */
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 活跃度网络数据
/// 用于存储领取了那些活跃度宝箱等等的
/// </summary>
public class HKLiveNessNetData :HKSingletonMonoBehaviour<HKLiveNessNetData>
{
    /// <summary>
    /// 当前的活跃度
    /// </summary>
    public int m_currentLiveNessValue;

    /// <summary>
    /// 存储了类型和对应完成次数
    /// </summary>
    public Dictionary<int, int> m_activeData = new Dictionary<int, int>();

    /// <summary>
    /// 已经领取过的奖励宝箱ID列表
    /// </summary>
    public List<int> m_getBoxRewardIdList = new List<int>();

    /// <summary>
    /// 当前进行的活跃度类型
    /// </summary>
    public LiveNessModel m_currentJoinLiveNessModel;

    /// <summary>
    /// 从网络数据更新领取了的宝箱奖励
    /// 5#2#3
    /// </summary>
    public void UpdateBoxRewardData(string _boxRewardString)
    {
        // A null or empty string clears the list and returns before the tip check.
        if (string.IsNullOrEmpty(_boxRewardString))
        {
            m_getBoxRewardIdList.Clear();
            return;
        }
        // For example "5#2#3" adds 5, 2 and 3. Parts that are not numbers are skipped, and ids
        // already present are kept, so a non-empty string only adds ids and never removes them.
        string[] boxArray = _boxRewardString.Split('#');

        for (int i = 0; i < boxArray.Length; i++)
        {
            int _boxId;
            if (int.TryParse(boxArray[i], out _boxId))
            {
                if (!m_getBoxRewardIdList.Contains(_boxId))
                {
                    m_getBoxRewardIdList.Add(_boxId);
                }
            }
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckLivenessTips();
    }

    /// <summary>
    /// 更新领奖数据
    /// </summary>
    /// <param name="_boxRewardId"></param>
    public void UpdateBoxRewardData(int _boxRewardId)
    {
        // Duplicates are ignored, so claiming the same id twice leaves a single entry.
        if (!m_getBoxRewardIdList.Contains(_boxRewardId))
        {
            m_getBoxRewardIdList.Add(_boxRewardId);
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckLivenessTips();
    }

    /// <summary>
    /// 通过活跃度ID，获得已经完成的次数
    /// </summary>
    /// <param name="_liveNessId"></param>
    /// <returns></returns>
    public int GetActiveDoneCountById(int _liveNessId)
    {
        // An id that was never recorded counts as 0 completions.
        if (m_activeData.ContainsKey(_liveNessId))
        {
            return m_activeData[_liveNessId];
        }
        return 0;
    }

    /// <summary>
    /// 判断是否该活跃度任务已经完成
    /// </summary>
    /// <param name="_liveNessId"></param>
    /// <returns></returns>
    public bool WhetherFinishActive(int _liveNessId)
    {
        int currentDoneCount = GetActiveDoneCountById(_liveNessId); //当前完成次数

        int maxDoneCount = HKSingletonMonoBehaviour<HKLiveNessDataManager>.GetInstance().GetActiveDoneCount(_liveNessId);//最大可以完成次数


        // Uses >=, so a count above the maximum also counts as finished, and so does an unrecorded
        // task whose maximum is 0.
        if (currentDoneCount >= maxDoneCount)
        {
            return true;

        }
        return false;
    }
    /// <summary>
    /// 更新某一个活跃度的完成次数
    /// </summary>
    public void UpdateActiveData(int _id, int _doneCount)
    {
        // Replaces the stored count rather than adding to it.
        if (m_activeData.ContainsKey(_id))
        {
            m_activeData[_id] = _doneCount;
        }
        else
        {
            m_activeData.Add(_id, _doneCount);
        }
    }

    /// <summary>
    /// 通过Id返回该领取或者未领取过的奖励宝箱结果
    /// -1表示不存在
    /// 0表示已经领取
    /// >0表示可以领取
    /// </summary>
    /// <param name="_boxRewardId"></param>
    /// <returns></returns>
    public int WhetherGetRewardById(int _boxRewardId)
    {
        // The claimed check comes first, so a claimed id returns 0 even when its definition is
        // missing or the activity is too low.
        if (m_getBoxRewardIdList.Contains(_boxRewardId))
        {
            return 0;
        }
        else
        {
            LiveNessBoxModel _boxModel = HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().GetLiveNessBoxModel(_boxRewardId);
            if (_boxModel == null)
            {
                return -1;
            }
            // A claimable chest returns its own id. For example, with 60 points and a box needing
            // 50, the box id is returned.
            if (m_currentLiveNessValue >= _boxModel.activity)
            {
                //可以领取
                return _boxModel.id;
            }
            else
            {
                // Not enough activity gives -1, the same value as a missing definition.
                return -1;
            }
        }

    }
    /// <summary>
    /// 是否存在可以领取的宝箱
    /// </summary>
    /// <returns></returns>
    public bool CanGetReward()
    {
        // Walks the keys of activeBoxModels and stops at the first chest that is claimable.
        foreach (var key in HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().activeBoxModels.Keys)
        {
            int result = WhetherGetRewardById(key);
            if (result > 0)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 清楚活跃度任务进度
    /// </summary>
    public void ClearActiveProgress()
    {
        // The keys are copied first, because writing through the indexer while enumerating Keys
        // can invalidate the enumerator.
        List<int> keyList = m_activeData.Keys.ToList<int>();
        for (int i = 0; i < keyList.Count; i++)
        {
            m_activeData[keyList[i]] = 0;
        }
        
    }

    /// <summary>
    /// Also resets the activity points. Unlike the update methods, it does not trigger the tip
    /// check.
    /// </summary>
    public void ClearData()
    {
        this.m_currentLiveNessValue = 0;
        m_activeData.Clear();
        this.m_getBoxRewardIdList.Clear();
    }
}
