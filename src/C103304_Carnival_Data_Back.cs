/// <summary>
/// 103304 周周有礼-数据返回_103304: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103304_Carnival_Data_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103304 周周有礼-数据返回_103304: 没有处理");
    }
}
