/// <summary>
/// 101233 佣兵地牢-陷阱产量: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101233_DungeonTrapOutput_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101233 佣兵地牢-陷阱产量: 没有处理");
    }
}
