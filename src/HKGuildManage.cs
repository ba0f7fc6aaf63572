/*
 * Static helpers that decide whether guild windows may open and keep open guild windows in step
 * with guild changes. OpenGuildWindow checks membership through HKGuildNetData.guildId before
 * closing the NPC dialogue and opening the target. The refresh helpers look up each affected
 * window through HKUIManager and update it only when it exists and is active in the hierarchy.
 * IsGuildWindow and IsGuildAltarWindow report which guild windows are showing in the main city
 * scene, and CloseGuildAllWinForRemove closes them by level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class HKGuildManage
{
    public HKGuildManage()
    {

    }
    /// <summary>
    /// 初始化打开公会窗口，处理公会和未加入公会打开的逻辑
    /// </summary>
    /// <param name="windowType">窗口类型</param>
    public static void OpenGuildWindow(HKUIDefine.WindowType windowType, object o = null)
    {
        // A guildId above zero counts as membership; zero or below means the player has no guild.
        bool hasGuild = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0;
        //有公会打开没有公会的窗口
        if (hasGuild && windowType == HKUIDefine.WindowType.GuildGetWindow)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您已经拥有公会", false);
            return;
        }
        //没有公会打开有公会的窗口
        if (!hasGuild && HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsInGuildWin(windowType))
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
            return;
        }
        // The NPC dialogue window is closed only after both membership checks pass, so a refused
        // open leaves it showing.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.NpcDialogueWindow);
        //赋值选中项目
        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(windowType, false);
        // When no window object is returned, the default tab is not set before the window opens.
        if(windowObject!=null)
        {
            if(windowType==HKUIDefine.WindowType.GuildGetWindow)
            {
                HKGuildGetWindow window = windowObject.GetComponent<HKGuildGetWindow>();
                // Precondition: a caller opening GuildGetWindow must pass a boxed int in o,
                // because it is unboxed directly into the default tab index.
                window.defaultToggles = (int)o;
            }
        }
        // The team window opens through HKTeamListNetData instead of the UI manager.
        if (windowType == HKUIDefine.WindowType.GuildTeamWindow)
        {
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().OpenGuildTeamWin(false);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(windowType);
        }
        
    }


    /// <summary>
    /// 修改公会经验
    /// </summary>
    public static void OnChangeGuildExp()
    {
        // The city function list tip for the guild hall and the other guild tips are refreshed
        // first, whether or not any guild window is open.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildHallWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildHallTips());
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTips();

        //公会祭坛
        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKGuildAltarWindow window = windowObject.GetComponent<HKGuildAltarWindow>();
            window.SetData();
        }

     
        //公会概况
        windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKGuildDetailsWindow window = windowObject.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
            window.ShowMessForOnEnable();
        }
        //公会总览中心
        windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildHallWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKGuildHallWindow window = windowObject.GetComponent<HKGuildHallWindow>();
            window.SetData();

        }
    }

    //处理退出或解散公会后，自动关闭此窗口的所有公会窗口
    public static bool IsGuildWindow()
    {
        bool isNpcWin = false;
        // Outside the main city scene no window is inspected and the result is false.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_MainCity")
        {
            return isNpcWin;
        }

        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKNpcDialogueWindow window = windowObject.GetComponent<HKNpcDialogueWindow>();
            // An open dialogue with the NPC whose data id is 4 counts as a guild window.
            if (window.currNpc.Data.id == 4)
            {
                return true;
            }
        }

        //公会其他窗口
        IEnumerable<HKUIDefine.WindowType> activeWindows = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ActiveWindows;
        // Returns true on the first active window that HKGuildNetData classes as a guild window;
        // with none open the result is false.
        foreach (HKUIDefine.WindowType window in HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ActiveWindows)
        {
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsInGuildWin(window))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 打开 公会祭坛则不处理退出或解散公会
    /// </summary>
    /// <returns></returns>
    public static bool IsGuildAltarWindow()
    {
        bool isNpcWin = false;
        // Like IsGuildWindow, this can only report true in the main city scene.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_MainCity")
        {
            return isNpcWin;
        }

        //公会祭坛关闭公会
        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 关闭公会所有打开的窗口因为退出公会或解散公会
    /// </summary>
    public static void CloseGuildAllWinForRemove()
    {
        //公会其他窗口
        IEnumerable<HKUIDefine.WindowType> activeWindows = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ActiveWindows;
        // Windows listed in GuildTwoWinList are tested first and closed as second level. Other
        // guild windows are closed as first level, so a window that is in both sets is closed only
        // as second level.
        foreach (HKUIDefine.WindowType window in HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ActiveWindows)
        {
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildTwoWinList.Contains(window))
            {
                HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseTwoLevelWin(window);
            }
            else if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsInGuildWin(window))
            {
                HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(window);
            }
        }
    }
    /// <summary>
    /// 修改公会的头像
    /// </summary>
    public static void ChangeGuildIcon()
    {
        //公会管理中心
        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKGuildDetailsWindow window = windowObject.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
            if (windowObject.activeInHierarchy)
            {
                window.ChangeGuildIcon();
            }
        }
        //公会祭坛
        windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
        if (windowObject != null && windowObject.activeInHierarchy)
        {
            HKGuildAltarWindow window = windowObject.GetComponent<HKGuildAltarWindow>();
            if (windowObject.activeInHierarchy)
            {
                window.ChangeGuildIcon();
            }
        }
    }

    /// <summary>
    /// 修改公会公告
    /// </summary>
    public static void ChangeGuildNotice()
    {
        //公会管理中心
        GameObject windowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        // Only an open, active manage window receives the new notice; otherwise the call does
        // nothing.
        if (windowObject == null || !windowObject.activeInHierarchy)
        {
            return;
        }
        HKGuildDetailsWindow window = windowObject.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
        if (!windowObject.activeInHierarchy)
        {
            return;
        }
        window.SetGuildNotice();

    }
}
