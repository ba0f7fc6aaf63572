/*
 * Handles the claim result for a login gift. On success, it marks the gift for that position as
 * claimed and refreshes the gift window. It then shows one reward tip for each item in the gift's
 * item list that exists in the local item table. Any result other than 1 ends after the log line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HKNetCore;

//登录礼包:领取结果返回.
public class C102501_GiftState_Back : MonoBehaviour
{

    public static void parseData()
    {
        HKDebug.Log("领取结果返回.", "g");

        //1:礼包位置，领取的是几号位置的礼包
        byte position = HKNetWorkMessageBack.ReadByte();
        //2:领取结果1:成功,0:失败
        int result = HKNetWorkMessageBack.ReadByte();


        HKDebug.Log("领取结果返回." + position + "_" + result, "g");

        //1:成功,非1:失败
        if (result == 1)
        {
            // The position byte is used as the day key, matching the day field stored by C102502.
            // State 1 is the claimed value according to that handler's comment.
            HKGiftData gift = HKSingletonMonoBehaviour<HKGiftDataManager>.GetInstance().GetGiftByDay(position);
            if (gift != null)
            {
                gift.state = 1;
            }

            //更新界面.
            GameObject UIWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(
                                                                                    HKUIDefine.WindowType.GiftWindow, false);

            // The window is refreshed even when no gift matched, because the null check comes
            // after this.
            if (UIWindow != null)
            {
                HKGiftWindow window = UIWindow.GetComponent<HKGiftWindow>();
                if (window != null)
                {
                    window.ChangeGiftState(position);
                }
            }

            if (gift == null)
            {
                return;
            }

            foreach (KeyValuePair<int, int> pair in gift.itemList)
            {
                HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(pair.Key);

                // Ids missing from the local item table produce no tip.
                if (itemModel == null)
                {
                    continue;
                }

                // Stone items are named in the stone palette and other items in the general grade
                // palette. The amount is wrapped in colour tags after the name.
                if (itemModel.kind == HKItemDefine.ItemKind.Stone)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(
                        String.Format("获得 {0} x [77e8ef]{1}[-]",
                        HKItemDefine.ColoringWidthGradeFontColor_Stone_str(itemModel.name_i18n, (byte)itemModel.grade),
                        "[77e8ef]" + pair.Value + "[-]"), false);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(
                        String.Format("获得 {0} x [77e8ef]{1}[-]",
                        HKItemDefine.ColoringWidthGradeFontColor_str(itemModel.name_i18n, (byte)itemModel.grade),
                        "[77e8ef]" + pair.Value + "[-]"), false);
                }
            }
        }
    }
}
