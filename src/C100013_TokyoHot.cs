/// <summary>
/// 100013 东京热-明天再来: 没有数据类、窗口或相邻的处理类说明回包的内容,
/// 收到时只记一条日志
/// </summary>
public class C100013_TokyoHot
{
    public static void parseData()
    {
        HKDebug.Warring("100013 东京热-明天再来: 没有处理");
    }
}
