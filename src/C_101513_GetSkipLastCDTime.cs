/*
 * Reads the last skip cooldown time as a long and hands it to HKShiLianManager.
 */
using HKNetCore;
public class C_101513_GetSkipLastCDTime
{
    public static void parseData()
    {
        long lastCD = HKNetWorkMessageBack.ReadLong();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SetSkipLastCD(lastCD);
    }
}
