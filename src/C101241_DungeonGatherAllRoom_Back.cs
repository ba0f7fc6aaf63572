/// <summary>
/// 101241 佣兵地牢2-全体佣兵集结: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101241_DungeonGatherAllRoom_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101241 佣兵地牢2-全体佣兵集结: 没有处理");
    }
}
