/// <summary>
/// 101221 佣兵地牢-解锁房间: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101221_DungeonUnlock_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101221 佣兵地牢-解锁房间: 没有处理");
    }
}
