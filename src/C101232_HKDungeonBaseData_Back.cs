/// <summary>
/// 101232 佣兵地牢-气血护盾数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101232_HKDungeonBaseData_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101232 佣兵地牢-气血护盾数据返回: 没有处理");
    }
}
