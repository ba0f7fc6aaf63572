/*
 * Reads a mercenary index byte and a core stone int, stores them through UpdateShiLianMercenIndex,
 * then broadcasts event 1135 with no payload.
 */
using UnityEngine;

public class C_101501_ShiLianSetMercenBack
{
    public static void parseData()
    {
        int mercenIndex = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int coreStone = HKNetCore.HKNetWorkMessageBack.ReadInt();

        // The arguments are passed in the opposite order to the reads: core stone first, then
        // index.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateShiLianMercenIndex(coreStone, mercenIndex);
        HKEventSystem.getInstance().broadcastEvent(1135, null);
    }
}
