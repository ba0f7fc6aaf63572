/*
 * Shows a server-sent tip or error. The error code picks a local message template, and string
 * parameters fill it. The position byte picks where it appears: a role tip (1), a system broadcast
 * (3) or a dialog (2). With INVALID_ERROR_CODE no template is used, and the first parameter is
 * shown as the text itself. Other codes with no template are dropped before their parameters are
 * read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HKNetCore;

public class C40000_DATAERROR
{

    //提示形式.以消息提示.
    public static byte POSTION_TIPS = 1;

    //提示形式,以系统广播.
    public static byte POSTION_SYS_BROADCAST = 3;

    //提示形式,以提示窗口.
    public static byte POSTION_SHOW_DIALOG = 2;

    //无效错误码
    public static int INVALID_ERROR_CODE = -9999;

    public static void parseData()
    {
        // The header is a byte position, byte direction, int error code and int parameter count.
        byte position = HKNetWorkMessageBack.ReadByte();//坐标
        byte direct = HKNetWorkMessageBack.ReadByte();//方向
        int errorCode = HKNetWorkMessageBack.ReadInt();//错误码
        int paramSize = HKNetWorkMessageBack.ReadInt();//参数个数

        HKTipsMsg tipMsgModel = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(errorCode);
        if (tipMsgModel == null && errorCode != INVALID_ERROR_CODE)
        {
            return;
        }

        // A template with no parameters is sent as a role tip, whatever the position byte says.
        if (paramSize == 0 && tipMsgModel != null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipMsgModel.value, false);
            return;
        }

        List<string> paramList = new List<string>(paramSize);

        for (int index = 0; index < paramSize; index++)
        {
            paramList.Add(HKNetWorkMessageBack.ReadString());
        }

        // Position values other than 1, 2 and 3 read the parameters and show nothing.
        if (POSTION_TIPS == position)
        {
            if (errorCode == INVALID_ERROR_CODE)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(paramList[0], false);
                return;
            }
            // If the template names an item, the whole tip is coloured by that item's grade; stone
            // items use the stone palette.
            int itemId = HKTipsMsg.parseItemModelid(tipMsgModel.value, paramList);
            // Only a non-zero item id triggers colouring. A grade colour c wraps the whole filled
            // text as "[c]text[-]".
            if (itemId != 0)
            {
                HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
                if (itemModel != null)
                {
                    String fontColor;
                    if (itemModel.kind == HKItemDefine.ItemKind.Stone)
                    {
                        fontColor = HKItemDefine.getGradeFontColor_Stone_Str((byte)itemModel.grade);
                    }
                    else
                    {
                        fontColor = HKItemDefine.getGradeFontColor_Str((byte)itemModel.grade);
                    }
                    String tipsMsg = HKTipsMsg.parseStr(tipMsgModel.value, paramList);
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("[" + fontColor + "]" + tipsMsg + "[-]", false);
                }
            }
            else
            {
                String tipsMsg = HKTipsMsg.parseStr(tipMsgModel.value, paramList);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipsMsg, false);
            }
        }
        else if (POSTION_SYS_BROADCAST == position)
        {
            string tipsMsg = string.Empty;
            // System broadcasts from this handler always use type 1.
            int broadcastType = 1;
            if (errorCode == INVALID_ERROR_CODE)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendSystemMsg(paramList[0], broadcastType);
                return;
            }
            tipsMsg = HKTipsMsg.parseStr(tipMsgModel.value, paramList);
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendSystemMsg(tipsMsg, broadcastType);
            HKDebug.LogOrange("返回了40000:" + tipsMsg, "HKDEBUG");
        }
        else if (POSTION_SHOW_DIALOG == position)
        {
            string paramStr;
            if (errorCode == INVALID_ERROR_CODE)
            {
                paramStr = paramList[0];
            }
            else
            {
                paramStr = HKTipsMsg.parseStr(tipMsgModel.value, paramList);
            }
            // If the resulting text is empty, no dialog opens.
            if (string.IsNullOrEmpty(paramStr))
            {
                return;
            }
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(delegate(bool isOK, object target)
            {
                //这个提示只要知道就可以了，点击确认取消都只是关闭弹框就可以了。
                return;
            }, paramStr, null, "取   消", "确   认");
            HKDebug.Log("显示了Dialog的提示框", "g");
        }

    }

    private static Action<bool, System.Object> callback;
    private static int hide_code = 20079;
}
