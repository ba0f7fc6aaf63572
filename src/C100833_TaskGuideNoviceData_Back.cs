/// <summary>
/// 更新引导任务状态
/// </summary>
public class C100833_TaskGuideNoviceData_Back
{
    public static void parseData()
    {
        int taskId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int taskState = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKDebug.Log("100833刷新引导任务状态 id = " + taskId + " " + taskState);
        HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().RefreshTaskState(taskId, taskState);
        // Unlike the full list in C100831_TaskGuideNoviceAllData_Back, a single update also
        // broadcasts the resume-UI event, after IsFinishGuide has seen the new state.
        HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().IsFinishGuide();
        HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASKNOVICE_GUIDE_IS_RESUME_UI, null);
    }
}
