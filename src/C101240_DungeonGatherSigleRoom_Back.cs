/// <summary>
/// 101240 佣兵地牢1-支持佣兵集结: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101240_DungeonGatherSigleRoom_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101240 佣兵地牢1-支持佣兵集结: 没有处理");
    }
}
