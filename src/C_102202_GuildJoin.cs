/// <summary>
/// 102202 申请加入: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102202_GuildJoin
{
    public static void parseData()
    {
        HKDebug.Warring("102202 申请加入: 没有处理");
    }
}
