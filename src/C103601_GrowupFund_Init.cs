/// <summary>
/// 103601 成长基金初始化: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103601_GrowupFund_Init
{
    public static void parseData()
    {
        HKDebug.Warring("103601 成长基金初始化: 没有处理");
    }
}
