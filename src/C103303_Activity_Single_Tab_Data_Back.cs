/// <summary>
/// 103303 限时活动-单个数据返回_103303: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103303_Activity_Single_Tab_Data_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103303 限时活动-单个数据返回_103303: 没有处理");
    }
}
