/// <summary>
/// 102204 请离成员: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102204_GuildRemoveMember
{
    public static void parseData()
    {
        HKDebug.Warring("102204 请离成员: 没有处理");
    }
}
