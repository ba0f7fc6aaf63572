/// <summary>
/// 101223 佣兵地牢-一键收获: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101223_DungeonHarvest_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101223 佣兵地牢-一键收获: 没有处理");
    }
}
