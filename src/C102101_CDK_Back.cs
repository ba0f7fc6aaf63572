/// <summary>
/// 102101 CDK兑换_102101: 兑换结果没有数据类, 设置窗口也不显示它,
/// 回包的内容无从得知, 收到时只记一条日志
/// </summary>
public class C102101_CDK_Back
{
    public static void parseData()
    {
        HKDebug.Warring("102101 CDK兑换_102101: 没有处理");
    }
}
