/*
 * Stores the diamond cost of the next revival. The value is always read, but it is kept only when
 * world boss data exists.
 */
using HKNetCore;

public class C102906_TimeSpaceRebornDamBack
{
    public static void parseData()
    {
        int _dam = HKNetWorkMessageBack.ReadInt();
        if (HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data != null)
        {
            HKWorldBossManager.Log("下一次复活所需钻石：" + _dam);
            HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.NextRebornDamon = _dam;
        }
    }
}
