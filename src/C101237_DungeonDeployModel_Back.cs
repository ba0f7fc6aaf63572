/// <summary>
/// 101237 佣兵地牢-布阵返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101237_DungeonDeployModel_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101237 佣兵地牢-布阵返回: 没有处理");
    }
}
