/*
 * Marks the VIP level sent by the server as having its gift claimed, then calls GiftItems_Back on
 * the VIP recharge window.
 */
using UnityEngine;
using HKNetCore;

public class C104103_ReceiveVipGift
{
    public static void parseData()
    {
        byte vipLevel = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().SethasGift(vipLevel);
        HKUIBuyVipWindow vipWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBuyVipWindow>(HKUIDefine.WindowType.VipRechargeWindow, true);
        vipWindow.GiftItems_Back();
    }
}
