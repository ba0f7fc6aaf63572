/// <summary>
/// 当前目标任务数据刷新
/// </summary>
public class C100851_TaskTargetNew_Back
{
    public static void parseData()
    {
        // showState controls how much of the message follows. With any value other than 1, nothing
        // more is read, the show flag is cleared and the other target fields keep their previous
        // values, but the update event still fires.
        int showState = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_showTaskTarget = showState == 1 ? true : false;
        if (showState == 1)
        {
            string data = HKNetCore.HKNetWorkMessageBack.ReadString();
            string simpler = HKNetCore.HKNetWorkMessageBack.ReadString();
            string desc = HKNetCore.HKNetWorkMessageBack.ReadString();
            int canGetReward = HKNetCore.HKNetWorkMessageBack.ReadByte();
            int showProgress = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // The two progress ints exist only when showProgress is 1, read total first and then
            // current. Otherwise the stored count and current values are left as they were.
            if (showProgress == 1)
            {
                int countValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
                int currentValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
                HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_countTargetValue = countValue;
                HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_currentTargetValue = currentValue;
            }

            // AnalysisData receives the raw data string before the description and flag fields are
            // updated on the manager.
            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().AnalysisData(data);

            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_targetDes = desc;
            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_simplerTargetDes = simpler;
            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_canGetReward = canGetReward == 1 ? true : false;
            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_showProgress = showProgress == 1 ? true : false;
        }
        HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASK_TARGET_UPDATE, null);
    }
}
