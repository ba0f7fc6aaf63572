/// <summary>
/// 102505 沐浴圣光更新玩家扣次数_102505: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C102505_BathHolyLightUpdateTimes
{
    public static void parseData()
    {
        HKDebug.Warring("102505 沐浴圣光更新玩家扣次数_102505: 没有处理");
    }
}
