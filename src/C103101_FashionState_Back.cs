/// <summary>
/// 103101 开启外观系统面板_103101: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103101_FashionState_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103101 开启外观系统面板_103101: 没有处理");
    }
}
