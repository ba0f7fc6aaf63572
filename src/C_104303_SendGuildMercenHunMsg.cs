/*
 * Handles a recruit-request broadcast. It passes the requesting role and the recruit id to the
 * list manager, then updates the donation cooldown with the time read after them.
 */
using HKNetCore;

public class C_104303_SendGuildMercenHunMsg
{
    public C_104303_SendGuildMercenHunMsg()
    {
    }

    /** 接收20303公会招募请求广播 */
    public static void parseData()
    {
        int roleId = HKNetWorkMessageBack.ReadInt();
        int mercenHunId = HKNetWorkMessageBack.ReadInt();
        int time = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().RequestDonationBack(roleId, mercenHunId);
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().ChangeDonationCD(time);

    }
}
