/// <summary>
/// 101226 佣兵地牢-战斗奖励逻辑: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101226_DungeonBattleAward_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101226 佣兵地牢-战斗奖励逻辑: 没有处理");
    }
}
