using HKNetCore;

/// <summary>
/// 更新变身没有栏位的解锁条件
/// </summary>
public class C105006_TurnedConditionBack
{
    /// <summary>
    /// This handler reads nothing from the message.
    /// </summary>
    public static void parseData()
    {
    }
}
