/*
 * Changes one dungeon's display state. It reads a short id and a byte state and passes them to
 * UpdateShowState, the same call the full sync uses.
 */
using UnityEngine;
using HKNetCore;

public class C101107_InstanceState
{
    public static void parseData()
    {
        int instanceId = HKNetWorkMessageBack.ReadShort();
        int state = HKNetWorkMessageBack.ReadByte();

        HKDebug.LogOrange("101107 改变副本显示状态 = " + instanceId + " " + state);

        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpdateShowState(instanceId, state);
    }
}
