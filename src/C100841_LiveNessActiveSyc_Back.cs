/*
 * Syncs activity progress: a byte count N is followed by N pairs of a short quest id and a byte
 * progress, and each pair is applied through UpdateActiveData.
 */
using HKNetCore;
using UnityEngine;

public class C100841_LiveNessActiveSyc_Back
{
    // Methods
    public static void parseData()
    {
        int length = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // A zero count clears the stored progress instead of updating anything.
        if (length == 0)
        {
            HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().ClearActiveProgress();
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                int questId = HKNetCore.HKNetWorkMessageBack.ReadShort();
                int progress = HKNetCore.HKNetWorkMessageBack.ReadByte();
                HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().UpdateActiveData(questId, progress);
            }
        }
    }
}
