using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 101231 佣兵地牢-产量排行: 回包 b 地牢等级 (同请求), s n × {i 玩家id, b 职业, i 战力, s 等级, str 名字, str 联盟名字,
/// b 今日地牢等级, s 昨日排名, s 今日排名, i 产量, i 可掠夺金币, b 留言id, i 被打次数}; 显示该等级的排行
/// </summary>
public class C101231_DungeonOutputSort_Back
{
    public static void parseData()
    {
        int dungeonLevel = HKNetWorkMessageBack.ReadByte();
        List<HKDungeonOutputSortBaseData> sortList = new List<HKDungeonOutputSortBaseData>();
        int count = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < count; i++)
        {
            HKDungeonOutputSortBaseData sortData = new HKDungeonOutputSortBaseData();
            sortData.playerId = HKNetWorkMessageBack.ReadInt();
            sortData.occupation = HKNetWorkMessageBack.ReadByte();
            sortData.powerValue = HKNetWorkMessageBack.ReadInt();
            sortData.playerLevel = HKNetWorkMessageBack.ReadShort();
            sortData.playerName = HKNetWorkMessageBack.ReadString();
            sortData.leagueName = HKNetWorkMessageBack.ReadString();
            sortData.todayDungeonLevel = HKNetWorkMessageBack.ReadByte();
            sortData.lastDaySort = HKNetWorkMessageBack.ReadShort();
            sortData.toDaySort = HKNetWorkMessageBack.ReadShort();
            sortData.outputCount = HKNetWorkMessageBack.ReadInt();
            sortData.CanLootGoldCont = HKNetWorkMessageBack.ReadInt();
            sortData.messageId = HKNetWorkMessageBack.ReadByte();
            sortData.messageNum = HKNetWorkMessageBack.ReadInt();
            sortList.Add(sortData);
        }
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonSortDataDic[dungeonLevel] = sortList;
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().OutputRankDataSort();
        // 0 表示此等级暂无数据
        HKEventSystem.getInstance().DungeonOutputSort(count == 0 ? 0 : dungeonLevel);
    }
}
