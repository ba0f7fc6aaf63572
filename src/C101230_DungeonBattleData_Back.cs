using HKNetCore;

/// <summary>
/// 101230 佣兵地牢-战报: 回包 b n × {i 战报id, b 0攻1防, i 对手id, b 对手职业, str 对手名字, b 1进攻成功, i 金币,
/// i 可掠夺金币, s 对手等级, i 对手战力, b 对手地牢等级, b 战报留言id, b 留言id, i 被打次数}; 随后检查引导或打开战况(事件1106)
/// </summary>
public class C101230_DungeonBattleData_Back
{
    public static void parseData()
    {
        HKDungeonNetData netData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance();
        netData.m_dungeonBattleDataDic.Clear();
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            HKDungeonBattleBaseData battleData = new HKDungeonBattleBaseData();
            battleData.sortId = HKNetWorkMessageBack.ReadInt();
            battleData.attackOrDefense = HKNetWorkMessageBack.ReadByte();
            battleData.enemyId = HKNetWorkMessageBack.ReadInt();
            battleData.occupation = HKNetWorkMessageBack.ReadByte();
            battleData.enemyName = HKNetWorkMessageBack.ReadString();
            battleData.m_attackSuccess = HKNetWorkMessageBack.ReadByte() == 1;
            battleData.m_coin = HKNetWorkMessageBack.ReadInt();
            battleData.canLootGoldCount = HKNetWorkMessageBack.ReadInt();
            battleData.playerLevel = HKNetWorkMessageBack.ReadShort();
            battleData.powerValue = HKNetWorkMessageBack.ReadInt();
            battleData.dungeonLevel = HKNetWorkMessageBack.ReadByte();
            battleData.battleOfMessageId = HKNetWorkMessageBack.ReadByte();
            battleData.messageId = HKNetWorkMessageBack.ReadByte();
            battleData.messageNum = HKNetWorkMessageBack.ReadInt();
            netData.m_dungeonBattleDataDic[battleData.sortId] = battleData;
        }
        HKEventSystem.getInstance().broadcastEvent(1106, null);
    }
}
