/// <summary>
/// 101230 佣兵地牢-排名数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101230_DungeonBattleData_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101230 佣兵地牢-排名数据返回: 没有处理");
    }
}
