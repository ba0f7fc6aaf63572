using UnityEngine;
using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// Reads the player's own points into the 1v1 manager, then a byte-counted list of ranking entries
/// merged into the manager's dictionary by ranking index. An existing index is updated in place and
/// a new index gets a new entry, so indexes absent from this message keep their earlier data. Each
/// entry's fields are read in a fixed order, with occupation cast to the player-state enum. The
/// manager is notified once, after the whole list is applied.
/// </summary>
public class C_101310_1V1RankingListDataBack : MonoBehaviour {

    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().MyCompetitivePoints =HKNetCore.HKNetWorkMessageBack.ReadInt();
        Dictionary<int, HKJingJiChang1V1Define.RankingData> rankingDict = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().RankingDataDict;
        HKJingJiChang1V1Define.RankingData rankData = null;

        int rankingListCount =HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int j = 0; j < rankingListCount; j++)
        {
            byte rankingIndex = HKNetCore.HKNetWorkMessageBack.ReadByte();

            if (rankingDict.ContainsKey(rankingIndex))
            {
                rankData = rankingDict[rankingIndex];
            }
            else
            {
                rankData = new HKJingJiChang1V1Define.RankingData();
                rankingDict.Add(rankingIndex, rankData);
            }
            rankData.RankingIndex = rankingIndex;
            rankData.LastRankingIndex = HKNetCore.HKNetWorkMessageBack.ReadByte();
            rankData.RoleName = HKNetCore.HKNetWorkMessageBack.ReadString();
            rankData.occ = (HKSpriteDefine.HKPlayerState)HKNetCore.HKNetWorkMessageBack.ReadByte();
            rankData.Level = HKNetCore.HKNetWorkMessageBack.ReadShort(); 
            rankData.CompetitivePoints = HKNetCore.HKNetWorkMessageBack.ReadInt();
            rankData.VictoryTimes = HKNetCore.HKNetWorkMessageBack.ReadInt();
            rankData.DrawTimes = HKNetCore.HKNetWorkMessageBack.ReadInt();
            rankData.LostTimes = HKNetCore.HKNetWorkMessageBack.ReadInt();
        }
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().RankingList_Back();
	}
}
