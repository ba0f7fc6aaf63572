/*
 * Caches ranking lists and the player's own rank per ranking type. A lookup for a type with no
 * entry returns null for the list and 0 for the rank.
 */
using System.Collections.Generic;
using UnityEngine;
public class HKRankingDataManager : HKSingletonMonoBehaviour<HKRankingDataManager>
{
    public Dictionary<HKRankingListDefine.Type, List<HKRankingListData>> rankingListDict = new Dictionary<HKRankingListDefine.Type, List<HKRankingListData>>();
    public Dictionary<HKRankingListDefine.Type, int> myRanking = new Dictionary<HKRankingListDefine.Type, int>();

    public void SetRankingListData(HKRankingListDefine.Type _rankType, List<HKRankingListData> _list)
    {
        // Removing first lets a second call for the same type replace the list instead of throwing
        // in Add.
        if (this.rankingListDict.ContainsKey(_rankType))
            this.rankingListDict.Remove(_rankType);
        this.rankingListDict.Add(_rankType, _list);
    }

    public List<HKRankingListData> GetRankingListDataByType(HKRankingListDefine.Type _rankType)
    {
        if (this.rankingListDict.ContainsKey(_rankType))
            return this.rankingListDict[_rankType];
        return null;
    }

    public int GetMyRankingByType(HKRankingListDefine.Type _rankType)
    {
        if (this.myRanking.ContainsKey(_rankType))
            return this.myRanking[_rankType];
        return 0;
    }
}
