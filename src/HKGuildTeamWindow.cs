/*
 * A window with two tabs: a guild boss panel and a team list. Opening enables its camera, clears a
 * menu tip and the boss-scene flag, and picks the first or second tab by defaultOpenFirstWin.
 * Closing disables the camera, resets that flag to true and closes the boss panel. The back button
 * asks the team list window whether to leave, and only a yes restores the main camera and closes
 * this window.
 */
using UnityEngine;

public class HKGuildTeamWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    public UILabel label_Title;
    public HKUIToggleList toggleList;
    public HKGuildTeamBossWindow guildBossObj;
    public GameObject teamListWin;

    public Camera camera;

    /// <summary>
    /// 是否默认打开第一个界面 true, 则打开炼狱秘境界面,反之打开组队界面
    /// </summary>
    public bool defaultOpenFirstWin = true;

    void Start()
    {
        EventDelegate.Add(m_backButton.onClick, closeWindow);

        for (int i = 0; i < toggleList.UIToggles.Length; i++)
        {
            UIEventListener.Get(toggleList.UIToggles[i].gameObject).onClick += OnHKUIToggleClick;
        }
    }

    public override void OnOpen()
    {
        //关闭公会组队里的菜单栏
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Group, "炼狱秘境开启");
        // This window's camera is on only while the window is open; OnClose turns it off.
        camera.enabled = true;
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().inGuildBossScene = false;

        base.OnOpen();
        OpenLeftMenuClick();
        // The joy panel window is banned while this window is open and released in OnClose, so the
        // two calls must stay paired.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
    }

    public override void OnClose()
    {
        camera.enabled = false;

        HKEventSystem.getInstance().broadcastEvent(1125, null);
        // Reset so the next open starts on the first tab unless SetOpenTeamListWin changes the
        // flag again.
        defaultOpenFirstWin = true;

        guildBossObj.OnCloseWindow();

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        base.OnClose();
    }

    public void closeWindow()
    {
        UIButton click = UIButton.current;

        if (click == m_backButton)
        {
            CloseGuildTeamWinTip();
        }
    }

    //菜单栏点击
    void OnHKUIToggleClick(GameObject go)
    {
        //组队list按钮点击
        if (go == toggleList.UIToggles[1].gameObject)
            if (!HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().VerityOpenTeam(true))
                return;

        // The team list tab is reached only after its check passes; when the check fails the
        // toggle list is left unchanged.
        toggleList.OnHKUIToggleClick(go);
    }

    //关闭键的点击
    void CloseGuildTeamWinTip()
    {
        GameObject obj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, true);
        HKTeamListWindow teamWin = obj.GetComponent<HKTeamListWindow>();

        // Closing waits for the team list window's answer; a false answer closes nothing and
        // leaves the main camera as it is.
        teamWin.ReqCloseWindow((_isLeave) =>
        {
            if(_isLeave)
            {
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().GetComponent<Camera>().enabled = true;

            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildTeamWindow);
            OnUpdateInfo();
            }
        });
    }

    void OpenLeftMenuClick()
    {
        // true selects tab 0 and false selects tab 1.
        toggleList.SetSelected(defaultOpenFirstWin ? 0 : 1);
    }


    public void OpenGuildTeamBossWin()
    {
        toggleList.UIToggles[0].value = true;
        ShowWin(1);
    }

    public void OpenTeamListWin()
    {
        ShowWin(2);
        HKEventSystem.getInstance().broadcastEvent(1115, HKGlobleEventDefine.TEAM_GUILD_BOSS);
    }

    void ShowWin(int showType)
    {
        label_Title.text = showType == 1 ? "炼狱秘境" : "公会组队";

        // Any type other than 1, such as 2 for the team list, hides the boss panel and sets the
        // guild team title.
        guildBossObj.gameObject.SetActive(showType == 1);

        if (showType == 1)
        {
            HKEventSystem.getInstance().broadcastEvent(1125, null);
            guildBossObj.OpenWindow();
        }
    }

    public void SetOpenTeamListWin(bool _defaultOpenFirstWin = true)
    {
        defaultOpenFirstWin = _defaultOpenFirstWin;
        // Selects the team list tab directly; the flag takes effect only the next time OnOpen
        // runs.
        toggleList.SetSelected(1);
        ShowWin(2);
    }
}
