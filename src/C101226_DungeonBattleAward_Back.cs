using HKNetCore;

/// <summary>
/// 101226 佣兵地牢-战斗结算: 回包 b 战斗结果(1 胜), i 战报id; 离开对手地牢, 随后显示地牢结算和留言
/// </summary>
public class C101226_DungeonBattleAward_Back
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_battleResult = HKNetWorkMessageBack.ReadByte() == 1;
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_battleId = HKNetWorkMessageBack.ReadInt();
        HKGuanQiaPlay.Instance.LeaveGuanQia(true);
    }
}
