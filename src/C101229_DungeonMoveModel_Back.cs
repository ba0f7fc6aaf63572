/// <summary>
/// 101229 佣兵地牢-移防模型: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101229_DungeonMoveModel_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101229 佣兵地牢-移防模型: 没有处理");
    }
}
