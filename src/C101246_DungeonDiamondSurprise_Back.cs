/// <summary>
/// 101246 佣兵地牢-产出随机钻石: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101246_DungeonDiamondSurprise_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101246 佣兵地牢-产出随机钻石: 没有处理");
    }
}
