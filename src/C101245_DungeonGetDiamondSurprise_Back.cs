/// <summary>
/// 101245 佣兵地牢-领取随机钻石: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101245_DungeonGetDiamondSurprise_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101245 佣兵地牢-领取随机钻石: 没有处理");
    }
}
