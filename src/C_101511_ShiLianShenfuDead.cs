/*
 * Passes one byte from the message to the manager's shenfu hit-point update.
 */
using HKNetCore;
public class C_101511_ShiLianShenfuDead
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeShenfuHP(HKNetWorkMessageBack.ReadByte());
    }
}
