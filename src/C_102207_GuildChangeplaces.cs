/// <summary>
/// 102207 职位发生变更: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102207_GuildChangeplaces
{
    public static void parseData()
    {
        HKDebug.Warring("102207 职位发生变更: 没有处理");
    }
}
