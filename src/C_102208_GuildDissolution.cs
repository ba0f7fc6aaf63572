/// <summary>
/// 102208 公会解散: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102208_GuildDissolution
{
    public static void parseData()
    {
        HKDebug.Warring("102208 公会解散: 没有处理");
    }
}
