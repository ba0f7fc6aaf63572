/// <summary>
/// 101227 佣兵-击杀魔物战报: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101227_DungeonKillModel_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101227 佣兵-击杀魔物战报: 没有处理");
    }
}
