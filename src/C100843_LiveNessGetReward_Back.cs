/*
 * Reads the byte index of a liveness reward box, records it in the liveness data, then broadcasts
 * event 0x3ff carrying that index.
 */
using HKNetCore;
using UnityEngine;

public class C100843_LiveNessGetReward_Back
{
    // Methods
    public static void parseData()
    {
        int index = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().UpdateBoxRewardData(index);
        HKEventSystem.getInstance().broadcastEvent(0x3ff, index);
    }
}
