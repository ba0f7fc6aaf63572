/// <summary>
/// 102209 获取列表: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102209_GuildGetList
{
    public static void parseData()
    {
        HKDebug.Warring("102209 获取列表: 没有处理");
    }
}
