/// <summary>
/// 界面事件id (HKEventSystem.broadcastEvent)
/// </summary>
public enum HkUIEvents
{
    BossComeWindow = 1212,  //boss来袭界面
}
