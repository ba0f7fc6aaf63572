/// <summary>
/// 102203 回复申请: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102203_GuildReplyJoin
{
    public static void parseData()
    {
        HKDebug.Warring("102203 回复申请: 没有处理");
    }
}
