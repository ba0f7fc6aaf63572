/// <summary>
/// 101225 佣兵地牢-进攻数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101225_DungeonAttckData_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101225 佣兵地牢-进攻数据返回: 没有处理");
    }
}
