/// <summary>
/// 目标任务领取奖励
/// </summary>
public class C100852_TaskTargetGetReward_Back
{
    public static void parseData()
    {
        // The state byte is not interpreted here; it is passed as the event payload to the reward
        // listeners.
        int state = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASK_TARGET_GET_REWARD, state);
    }
}
