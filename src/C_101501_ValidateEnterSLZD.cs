/*
 * Reads a trial-ground id from the reply, stores it as the manager's current model id, then
 * requests entry with that same id.
 */
using System;
using HKNetCore;
public class C_101501_ValidateEnterSLZD
{
    public static void parseData()
    {
        Byte shilianId = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().shilianModelId = shilianId;
        HKRequestManager.getInstance().enterShiLianZhiDi(shilianId);
    }
}
