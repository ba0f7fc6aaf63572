/// <summary>
/// 101234 佣兵地牢-佣兵产量: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101234_DungeonMercenOutput_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101234 佣兵地牢-佣兵产量: 没有处理");
    }
}
