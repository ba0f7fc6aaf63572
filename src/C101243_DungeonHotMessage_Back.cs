/// <summary>
/// 101243 佣兵地牢-地牢热点信息: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101243_DungeonHotMessage_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101243 佣兵地牢-地牢热点信息: 没有处理");
    }
}
