/// <summary>
/// 活动事件号(HKEventSystem.broadcastEvent)
/// </summary>
public enum EventDefine
{
    BEGIN_ACTIVE = 1139,    //参加活动(参数 { 1, open_interface, npc_id, 活动id }), 由 HKEventSystem.JoinActive 处理
}
