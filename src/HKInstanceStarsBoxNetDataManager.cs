/*
 * Tracks which star boxes the player has claimed, per chapter, in m_getRewardId. It combines that
 * with the box table from HKInstanceStarBoxDataManager and the chapter star counts from
 * HKChapterDataManager to decide what can be claimed. Every lookup first resolves the box id to
 * its row. Ids absent from the table are therefore never recorded, and they count as unclaimed and
 * not eligible.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKInstanceStarsBoxNetDataManager : HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>
{
    //key表示章节ID，value索引表示这个章节的那些星星箱子已经领取了
    public Dictionary<int, List<int>> m_getRewardId = new Dictionary<int, List<int>>();

    public void UpdateData(int _id)
    {
        var box = HKInstanceStarBoxDataManager.GetInstance().GetStarsBoxById(_id);
        // Unknown box ids are ignored, since the chapter key comes from the box row.
        if (box == null) return;

        List<int> starBox;
        if (m_getRewardId.TryGetValue(box.chapter_id,out starBox))
        {
            // Claiming the same box twice leaves a single entry.
            if (!starBox.Contains(_id))
            {
                starBox.Add(_id);
            }
        }
        else
        {
            starBox = new List<int>();
            starBox.Add(_id);
            m_getRewardId.Add(box.chapter_id, starBox);
        }
    }

    //查询某个箱子是否领取
    public bool HasGetReward(int _id)
    {
        var box = HKInstanceStarBoxDataManager.GetInstance().GetStarsBoxById(_id);
        if (box == null) return false;

        List<int> starBox;
        if (m_getRewardId.TryGetValue(box.chapter_id, out starBox)
            && starBox.Contains(_id))
        {
            return true;
        }
        return false;
    }

    //查询某个箱子是否获取领取资格,返回-1表示没有资格领取，0表示已经领取过，其他为正常情况
    public int WhetherGetRewardById(int _id)
    {
        //表示未领取
        if (!HasGetReward(_id))
        {
            //先获取这个箱子的配置信息
            InstanceStarsBox box = HKInstanceStarBoxDataManager.GetInstance().GetStarsBoxById(_id);
            if (box == null) return -1;

            //获取此箱子对应的玩家当前拥有的星星数
            var _stars = HKChapterDataManager.GetInstance().GetStarsByChapterId(box.chapter_id);
            if (_stars >= box.need_stars)
            {
                // An eligible, unclaimed box returns its own id, so callers treat any value other
                // than -1 and 0 as claimable.
                return box.id;
            }
            //没有资格领取
            return -1;
        }
        //表示已经领取
        return 0;
    }
    //判断是否有可以领取的宝箱，有返回true，否则返回false
    public bool CanGetReward()
    {
        var _dic = HKInstanceStarBoxDataManager.GetInstance().instanceStarsBoxModels;
        //整个关卡所有章节对应的宝箱数据
        foreach (var _boxList in _dic.Values)
        {
            for (int i = 0; i < _boxList.Count; i++)
            {
                // Stops at the first box whose status is a positive id.
                if (WhetherGetRewardById(_boxList[i].id) > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }


    //清除数据
    public void ClearData()
    {
        // Only the claim records are cleared; the box table is untouched.
        m_getRewardId.Clear();
    }
}
