/// <summary>
/// 101222 佣兵地牢-升级房间: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101222_DungeonUpgrade_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101222 佣兵地牢-升级房间: 没有处理");
    }
}
