/// <summary>
/// 102504 沐浴圣光进入退出_102504: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C102504_BathHolyLightEnterExit
{
    public static void parseData()
    {
        HKDebug.Warring("102504 沐浴圣光进入退出_102504: 没有处理");
    }
}
