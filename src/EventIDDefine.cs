/// <summary>
/// 试炼之地事件id (HKEventSystem.broadcastEvent)
/// </summary>
public class EventIDDefine
{
    public const int SHILIAN_SHENFUDEAD = 1231;     //试炼之地-神符碎裂(101508 返回 groupType 2)
}
