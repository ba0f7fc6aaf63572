/// <summary>
/// 100013 东京热-明天再来: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C100013_TokyoHot
{
    public static void parseData()
    {
        HKDebug.Warring("100013 东京热-明天再来: 没有处理");
    }
}
