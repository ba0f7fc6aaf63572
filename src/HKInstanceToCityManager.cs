/*
 * Remembers one window to open after returning from an instance to the main city.
 * AddInstanceToCityOpenWin stores it and overwrites any earlier request. InstanceToCityOpenWin
 * later closes all windows, opens the stored one and clears it, and does nothing when none is
 * pending. The guild team window takes its own path, which depends on whether that event is
 * running and can still be entered.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 副本切回主城之后 打开窗口
/// </summary>
public class HKInstanceToCityManager : HKSingletonMonoBehaviour<HKInstanceToCityManager> {
    /// <summary>
    /// 回主城之后要打开的界面
    /// </summary>
    private HKUIDefine.WindowType openWin = HKUIDefine.WindowType.None;

    public void AddInstanceToCityOpenWin(HKUIDefine.WindowType _winType)
    {
        openWin = _winType;
    }

    public void InstanceToCityOpenWin()
    {
        if (openWin == HKUIDefine.WindowType.None) return;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();

        // The four listed types also close the common city windows before opening. Other types
        // just open after closeAllWindow.
        switch (openWin)
        {
            case HKUIDefine.WindowType.JingJiChang1V1MathWindow:
            case HKUIDefine.WindowType.ShiLianZhiDiWindow:
            case HKUIDefine.WindowType.HuntKillWindow:
            case HKUIDefine.WindowType.MoreStrong:
                CloseCommonWins();
                break;
            case HKUIDefine.WindowType.GuildTeamWindow:
                OpenGuildTeamWin();
                // Returning skips the shared open below; OpenGuildTeamWin clears openWin itself.
                return;
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(openWin);
        openWin = HKUIDefine.WindowType.None;
    }

    

    /// <summary>
    /// 关闭副本界面的公共窗口
    /// </summary>
    void CloseCommonWins()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LadderWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainCity, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MenuWindow, true);
    }

    /// <summary>
    /// 打开组队杀怪boss 界面
    /// </summary>
    void OpenGuildTeamWin()
    {
        // Cleared first, so the request is used up whichever branch follows.
        openWin = HKUIDefine.WindowType.None;

        bool isStart = HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().VerityGuildTeamStart();
        bool isCanEnter = HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().VerityGuildTeamEnterNum();
        CloseCommonWins();

        // When the event is running and entry is still allowed, team type 2 is set and the team
        // join flow runs instead of opening the window.
        if (isStart && isCanEnter)
        {
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType = 2;
            HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().JoinTeamSuccess();
        }
        else
        {
            // Otherwise the guild team window is switched to its boss view. The five common
            // windows closed above are registered under GuildTeamWindow through AddReopenWindow,
            // and then the window is opened.
            HKGuildTeamWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, true).GetComponent<HKGuildTeamWindow>();
            window.OpenGuildTeamBossWin();

            List<HKUIDefine.WindowType> list = new List<HKUIDefine.WindowType>();
            list.Add(HKUIDefine.WindowType.MainCity);
            list.Add(HKUIDefine.WindowType.MainHeroInfo);
            list.Add(HKUIDefine.WindowType.JoyPanel);
            list.Add(HKUIDefine.WindowType.TaskProgressWindow);
            list.Add(HKUIDefine.WindowType.MenuWindow);

            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.GuildTeamWindow, list);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuildTeamWindow);
        }
    }
}
