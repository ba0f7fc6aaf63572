/// <summary>
/// 100011 游戏参数: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C100011_GameParam
{
    public static void parseData()
    {
        HKDebug.Warring("100011 游戏参数: 没有处理");
    }
}
