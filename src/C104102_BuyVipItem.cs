/*
 * Marks the VIP level sent by the server as bought, then calls BuyItems_Back on the VIP recharge
 * window.
 */
using UnityEngine;
using HKNetCore;


public class C104102_BuyVipItem
{
    public static void parseData()
    {
        byte vipLevel = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().SethasBuy(vipLevel);

        HKUIBuyVipWindow vipWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow <HKUIBuyVipWindow>(HKUIDefine.WindowType.VipRechargeWindow,false);
        vipWindow.BuyItems_Back();
    }
}
