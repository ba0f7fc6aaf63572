/// <summary>
/// 101238 佣兵地牢-撤阵返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101238_DungeonRemoveModel_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101238 佣兵地牢-撤阵返回: 没有处理");
    }
}
