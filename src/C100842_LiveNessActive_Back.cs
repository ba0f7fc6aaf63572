/*
 * Applies a single activity update: a short id followed by a byte progress, passed straight to
 * UpdateActiveData.
 */
using HKNetCore;
using UnityEngine;

public class C100842_LiveNessActive_Back
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int progress = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().UpdateActiveData(id, progress);
    }
}
