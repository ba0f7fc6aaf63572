/// <summary>
/// 101244 佣兵地牢-地牢积分表: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101244_DungeonScoreList_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101244 佣兵地牢-地牢积分表: 没有处理");
    }
}
