/// <summary>
/// 佣兵界面事件id (HKEventSystem.broadcastEvent)
/// </summary>
public enum EventConfigId
{
    mercenListEvent = 1230,     //打开佣兵列表(参数 { HKMercenEnum.HKMercenListFrom, 数量 })
}
