/// <summary>
/// 界面事件号 (HKEventSystem.broadcastEvent)
/// </summary>
public class HKEventId
{
    public const int OpenWindow = 1242;    //打开窗口(参数 { (int)HKUIDefine.WindowType, 来源 })
}
