/// <summary>
/// 101224 佣兵地牢-陷阱数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101224_DungeonTrapData_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101224 佣兵地牢-陷阱数据返回: 没有处理");
    }
}
