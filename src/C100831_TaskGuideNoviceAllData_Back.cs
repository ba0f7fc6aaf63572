/// <summary>
/// 新手引导任务
/// </summary>
public class C100831_TaskGuideNoviceAllData_Back
{
    public static void parseData()
    {
        int num = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKDebug.Log("100831引导任务数据下发个数" + num);
        // Each entry is an int id and a state byte passed straight to RefreshTaskState.
        // IsFinishGuide runs once after the whole batch, even when the count is 0.
        for (int i = 0; i < num; i++)
        {
            int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            int state = HKNetCore.HKNetWorkMessageBack.ReadByte();
            HKDebug.Log("100831引导任务数据下发 " + id + " " + state);
            HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().RefreshTaskState(id, state);
        }
        HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().IsFinishGuide();
    }
}
