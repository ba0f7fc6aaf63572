/*
 * Handles a donation broadcast. The second int is stored as the fatigue number, and the recruit
 * entry is removed through RemoveItem with a second argument of 1.
 */
using HKNetCore;

public class C_104304_DonationGuildMercenHun
{

    /** 接收20304公会捐献广播 */
    public static void parseData()
    {
        int mercenHunId = HKNetWorkMessageBack.ReadInt();
        int dono = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildMercenHunFatigueNum = dono;
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().RemoveItem(mercenHunId, 1);
    }
}
