/// <summary>
/// 102201 创建公会: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102201_GuildCreate
{
    public static void parseData()
    {
        HKDebug.Warring("102201 创建公会: 没有处理");
    }
}
