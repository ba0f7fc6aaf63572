/*
 * Handles a recruit claim broadcast by removing the entry with that id through RemoveItem with a
 * second argument of 2.
 */
using HKNetCore;
public class C_104305_ReceiveGuildMercenHun
{
    /** 接收20305领取公会招募广播 */
    public static void parseData()
    {
        int mercenHunId = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().RemoveItem(mercenHunId, 2);


    }
}
