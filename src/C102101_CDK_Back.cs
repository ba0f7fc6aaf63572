/// <summary>
/// 102101 CDK兑换_102101: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C102101_CDK_Back
{
    public static void parseData()
    {
        HKDebug.Warring("102101 CDK兑换_102101: 没有处理");
    }
}
