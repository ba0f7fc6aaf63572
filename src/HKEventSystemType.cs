/// <summary>
/// 事件系统事件id (HKEventSystem.broadcastEvent)
/// </summary>
public enum HKEventSystemType
{
    RUNNING_DESTROY_EVENT = 1213,   //运行中销毁
    OPEN_EXTERIOR_JOYSTICK = 1214,  //打开外部摇杆
}
