using HKNetCore;

/// <summary>
/// 101244 佣兵地牢-积分排行: 回包 i 自己的当前积分, s n × {i 玩家id, b 职业, i 战力, s 等级, str 名字, b 今日地牢等级,
/// s 昨日排名, s 今日排名, i 积分, i 可掠夺金币, b 留言id, i 被打次数}; 刷新积分排行
/// </summary>
public class C101244_DungeonScoreList_Back
{
    public static void parseData()
    {
        HKDungeonNetData netData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance();
        netData.m_myselfScoreRankNum = HKNetWorkMessageBack.ReadInt();
        netData.m_dungeonScoreDataList.Clear();
        int count = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < count; i++)
        {
            HKDungeonScoreBaseData scoreData = new HKDungeonScoreBaseData();
            scoreData.playerId = HKNetWorkMessageBack.ReadInt();
            scoreData.occupation = HKNetWorkMessageBack.ReadByte();
            scoreData.powerValue = HKNetWorkMessageBack.ReadInt();
            scoreData.playerLevel = HKNetWorkMessageBack.ReadShort();
            scoreData.playerName = HKNetWorkMessageBack.ReadString();
            scoreData.todayDungeonLevel = HKNetWorkMessageBack.ReadByte();
            scoreData.lastDaySort = HKNetWorkMessageBack.ReadShort();
            scoreData.toDaySort = HKNetWorkMessageBack.ReadShort();
            scoreData.score = HKNetWorkMessageBack.ReadInt();
            scoreData.CanLootGoldCont = HKNetWorkMessageBack.ReadInt();
            scoreData.messageId = HKNetWorkMessageBack.ReadByte();
            scoreData.messageNum = HKNetWorkMessageBack.ReadInt();
            netData.m_dungeonScoreDataList.Add(scoreData);
        }
        HKEventSystem.getInstance().DungeonScoreRankList(null);
    }
}
