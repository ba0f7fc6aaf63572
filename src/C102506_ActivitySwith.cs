/*
 * Parses a single activity on/off notice and applies it through
 * C102503_GetActivityAllState_Back.SwithActivity. The message is a byte type, a byte state, an int
 * tip id, and for type 4 an extra int validity time. The matching tip is then shown as a system
 * message.
 */
using HKNetCore;
using UnityEngine;

/// <summary>
/// 102506_ActivitySwith.cs
/// 0/关，1/开
/// </summary>
public class C102506_ActivitySwith
{
    /// <summary>
    /// Only a state byte of exactly 1 means on; any other value, for example 0 or 2, switches the
    /// activity off.
    /// </summary>
    public static void parseData()
    {
        //开启活动的类型,包括限时商店、行会战、秘境、圣光沐浴、猎杀副本
        byte _thisType = HKNetWorkMessageBack.ReadByte();
        //活动开关状态
        bool _isOn = HKNetWorkMessageBack.ReadByte() == 1;
        //活动信息浮动
        int _tipId = HKNetWorkMessageBack.ReadInt();
        //开启限时商店活动，读取相应时间，显示倒计时
        if (_thisType == 4)
        {
            //活动倒计时
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime = HKNetWorkMessageBack.ReadInt();
            // The time mark is set for type 4 whether the activity is turning on or off.
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopTimeMark = Time.time;
            HKDebug.Log("LimitShopTime____111:" + HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime);
        }
        // The validity time has already been stored, so the type 4 branch sees the new countdown
        // when it refreshes the menu.
        C102503_GetActivityAllState_Back.SwithActivity(_thisType, _isOn);
        //这里显示相应的活动文字浮动
        HKTipsMsg _tip = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(_tipId);
        if (_tip != null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendSystemMsg(_tip.value, 1); //活动类信息走这个接口
        }
    }

}
