/*
 * Reads the server message that lists the activities now open, and turns each one on in the
 * client. The message is an int count, then for each entry a byte type and an int tip id, plus an
 * int validity time only when the type is 4, so reads must stay in that order. Each entry goes
 * through SwithActivity and then shows its tip as a system message. SwithActivity is shared with
 * C102506_ActivitySwith, which passes a read on/off flag instead of always true. It branches on
 * types 1 to 4 to set flags on singletons and refresh the related UI, and does nothing for any
 * other type.
 */
using HKNetCore;
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class C102503_GetActivityAllState_Back
{
    /// <summary>
    /// 102503_GetActivityAllState.cs
    /// </summary> 
    public static void parseData()
    {
        // A count of zero or less skips the loop, so nothing more is read from the message.
        int _count = HKNetWorkMessageBack.ReadInt();
        if (_count > 0)
        {
            for (int i = 0; i < _count; ++i)
            {
                //开启活动的类型,包括限时商店、行会战、秘境、圣光沐浴、猎杀副本
                byte _thisType = HKNetWorkMessageBack.ReadByte();
                //活动信息浮动
                int _tipId = HKNetWorkMessageBack.ReadInt();
                //开启限时商店活动，读取相应时间，显示倒计时
                if (_thisType == 4)
                {
                    //活动倒计时
                    HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime = HKNetWorkMessageBack.ReadInt();
                    // The validity time is read only for type 4, so the reads for the next entry
                    // line up only when this extra int is consumed here.
                    HKDebug.Log("LimitShopTime____:" + HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime);

                    // Stores Time.time, the seconds since startup, at the moment the validity time
                    // arrived, next to the value itself.
                    HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopTimeMark = Time.time;
                }
                // This message only ever passes true, so it can open activities but never close
                // them.
                SwithActivity(_thisType, true);
                //这里显示相应的活动文字浮动
                HKTipsMsg _tip = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(_tipId);
                // A tip id with no entry in the tip table shows nothing, and the activity is still
                // switched.
                if (_tip != null)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendSystemMsg(_tip.value, 1); //活动类信息走这个接口
                }

            }
        }
    }

    /// <summary>
    /// 活动开关
    /// </summary>
    /// <param name="_type">活动类型</param>
    /// <param name="_on">开关状态</param>
    public static void SwithActivity(int _type, bool _on)
    {
        if (_type == 1)
        {
            // The flag is set before the window check, so it holds even when the guild team window
            // is closed.
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart = _on;
            GameObject _wind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
            // The boss panel is refreshed only when the guild team window exists and is active in
            // the hierarchy; otherwise the method returns after the flag.
            if (_wind == null || !_wind.activeInHierarchy) return;
            HKGuildTeamBossWindow _bossWind = _wind.GetComponent<HKGuildTeamWindow>().guildBossObj;
            _bossWind.RequestRefresh(false);
        }
        else if (_type == 2)
        {
            // The state is stored in a static field, and the effect object in the main city
            // follows it only if that object exists.
            HKApplicationEvent.bathHolyLightActivity = _on;
            if (null != HKScene_MainCity.bathHolyLightFX)
            {
                HKScene_MainCity.bathHolyLightFX.SetActive(HKApplicationEvent.bathHolyLightActivity);
            }

            //圣光沐浴活动结束，如果正在活动，则退出
            if (!_on)
            {
                //活动结束重置最高层
                HKBathHolyLightEnterEvent.bathHolyLightMaxInt = 0;
                // Closing the activity: the highest floor is reset to 0 and its window is closed.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BathHolyLightWindow, true);
            }
            else if (null != HKScene_MainCity.bathHolyLightFX && null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                // Opening it shows the entry prompt only when the hero is within 15 units of the
                // effect. For example, at a distance of 12 EnterShow runs, and at 20 nothing
                // happens.
                if (Vector3.Distance(HKScene_MainCity.bathHolyLightFX.transform.position, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position) < 15f)
                {
                    HKBathHolyLightEnterEvent.EnterShow();
                }
            }
        }
        else if (_type == 3)
        {
            // CheckHuntKillTips runs after the flag changes, so it reads the new state.
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillIsStart = _on;
            //猎杀活动通知
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckHuntKillTips();
        }
        else if (_type == 4)
        {
            // The shop flag is set first; the menu buttons are then refreshed only if the menu
            // window exists.
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().LimitTimeShopIsOpen = _on;

            HKMenuWindow _menuWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
            if(_menuWind!=null)
            {
                _menuWind.ShowFunctionButton();
            }
        }
    }
}
