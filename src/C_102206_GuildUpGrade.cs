/// <summary>
/// 102206 升级: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C_102206_GuildUpGrade
{
    public static void parseData()
    {
        HKDebug.Warring("102206 升级: 没有处理");
    }
}
