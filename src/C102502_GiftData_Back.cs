/*
 * Loads all login gifts. It stores the gift count, clears the existing list, rebuilds each gift
 * from its wire record and adds the gifts in arrival order. The gift window is then told to reload
 * if it is open.
 */
using System.Collections.Generic;
using UnityEngine;
using HKNetCore;

//登录礼包:所有礼包状态.
public class C102502_GiftData_Back : MonoBehaviour
{

    public static void parseData()
    {
        HKDebug.Log("所有登录礼包状态.", "g");

        // The count is a byte, so there are at most 255 gifts.
        int giftNum = HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKGiftDataManager>.GetInstance().giftNum = giftNum;
        HKSingletonMonoBehaviour<HKGiftDataManager>.GetInstance().giftDataList.Clear();

        for (int index = 0; index < giftNum; index++)
        {
            int giftItemNum;
            string giftItem;
            int giftGold;
            int giftDiam;
            int state;
            int day;

            // Each record holds a byte day, string item text, int gold, int diamond and byte
            // state.
            day = HKNetWorkMessageBack.ReadByte();
            giftItem = HKNetWorkMessageBack.ReadString();
            giftGold = HKNetWorkMessageBack.ReadInt();
            giftDiam = HKNetWorkMessageBack.ReadInt();
            state = HKNetWorkMessageBack.ReadByte(); //0:可领取.1:已领取.2.未到时间领取
            HKDebug.Log(day + "|" + giftItem + "|" + state, "g");

            HKGiftData gift = new HKGiftData();
            // Gold and diamond become item-list entries with ids 102 and 104, but only when
            // positive. For example, gold 0 and diamond 50 give a single (104, 50) entry, which
            // the claim handler later turns into a reward tip.
            if (giftGold > 0)
            {
                gift.itemList.Add(new KeyValuePair<int, int>(102, giftGold)); //金币
            }
            if (giftDiam > 0)
            {
                gift.itemList.Add(new KeyValuePair<int, int>(104, giftDiam));
            }
            gift.day = day;
            // The item text is stored as received and is not parsed here.
            gift.giftItemStr = giftItem;
            gift.state = state;
            HKSingletonMonoBehaviour<HKGiftDataManager>.GetInstance().giftDataList.Add(gift);
        }

        //=============================
        GameObject UIWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(
                                                                                HKUIDefine.WindowType.GiftWindow, false);

        if (UIWindow != null)
        {
            HKGiftWindow window = UIWindow.GetComponent<HKGiftWindow>();
            if (window != null)
            {
                window.SetData();
            }
        }


    }
}
