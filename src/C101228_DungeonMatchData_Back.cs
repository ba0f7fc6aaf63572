using HKNetCore;

/// <summary>
/// 101228 佣兵地牢-匹配对手: 回包 i 对手id(小于0为没有匹配到), str 名字, s 等级, b 地牢等级, i 战力, i 可掠夺金币,
/// b 职业, b 留言id, i 被打次数, b 今日已匹配次数; 打开匹配界面
/// </summary>
public class C101228_DungeonMatchData_Back
{
    public static void parseData()
    {
        ReadMatchData(0);
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().UpgradeMatchInfo(HKNetWorkMessageBack.ReadByte());
        HKEventSystem.getInstance().DungeonMatchEnemyBack(null);
    }

    /// <summary>
    /// 对手数据(也用于101235搜索), 攻打类型: 0 匹配 1 非匹配
    /// </summary>
    public static void ReadMatchData(int _attackType)
    {
        HKDungeonMatchData matchData = new HKDungeonMatchData();
        matchData.enemyId = HKNetWorkMessageBack.ReadInt();
        matchData.enemyName = HKNetWorkMessageBack.ReadString();
        matchData.enemyLevel = HKNetWorkMessageBack.ReadShort();
        matchData.dungeonLevel = HKNetWorkMessageBack.ReadByte();
        matchData.powerValue = HKNetWorkMessageBack.ReadInt();
        matchData.coinCout = HKNetWorkMessageBack.ReadInt();
        matchData.occupation = HKNetWorkMessageBack.ReadByte();
        matchData.messageId = HKNetWorkMessageBack.ReadByte();
        matchData.messageNum = HKNetWorkMessageBack.ReadInt();
        matchData.attackType = _attackType;
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonMatchData = matchData;
    }
}
