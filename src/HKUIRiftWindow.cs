/*
 * Main rift window with two tabs, the rift list and team formation. OnOpen selects the first or
 * second tab according to defaultOpenFirstWin and bans the joystick panel while the window is
 * open. OnClose sends the close request, broadcasts event 1125, resets the tab default and lifts
 * the ban. The back button asks the team list window whether to leave, and only a confirmed leave
 * re-enables the main camera and closes this window. ShowWin sets the title and the visibility of
 * the rift list for the chosen tab.
 */
using UnityEngine;

/// <summary>
/// 时空裂隙主界面
/// </summary>
public class HKUIRiftWindow : HKUIWindowBase {
    public UIButton m_backButton;
    public UILabel label_Title;

    public HKUIToggleList toggleList;
    public HKRiftListWindow riftlistWin;
	public HKRiftExplainTips riftExplainTips;    
	public Transform riftProfitTipsContainer;
    public GameObject teamListWin;
    public UIButton btnExplain;
    public UIButton btnProfit;
    public bool defaultOpenFirstWin = true;
    private void Start() {
        EventDelegate.Add(m_backButton.onClick, OnButtonClick);
        EventDelegate.Add(btnExplain.onClick, OnButtonClick);
        EventDelegate.Add(btnProfit.onClick, OnButtonClick);
        // Every tab's click is forwarded to the toggle list, which handles the selection.
        for (int i = 0; i < toggleList.UIToggles.Length; i++) {
            UIEventListener.Get(toggleList.UIToggles[i].gameObject).onClick += OnHKUIToggleClick;   
        }
    }
    public override void OnOpen()
    {
        base.OnOpen();
        OpenLeftMenuClick();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
    }
    public override void OnClose()
    {
        HKRequestManager.getInstance().RiftCloseWin();
        HKEventSystem.getInstance().broadcastEvent(1125, null);
        // Resetting the flag means the next open starts on the first tab unless the flag is
        // changed before opening.
        defaultOpenFirstWin = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        base.OnClose();
        
    }

    public void OnButtonClick()
    {
        UIButton btn = UIButton.current;
        if (btn == m_backButton) {
            CloseRiftTeamWinTip();
        }
		else if ( btn == btnExplain )
		{
			
		}
        else if (btn == btnProfit)
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().OpenRiftGetProfitTipsWin(1);
        }
    }

    /// <summary>
    /// 离队确认提示 
    /// </summary>
    private void CloseRiftTeamWinTip()
    {
        GameObject teamWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, true);
        HKTeamListWindow teamComp = teamWin.GetComponent<HKTeamListWindow>();
        // The callback gets whether the player chose to leave. Declining leaves the window and
        // camera as they are.
        teamComp.ReqCloseWindow(delegate(bool _isLeave) {
            if (_isLeave) {
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().GetComponent<Camera>().enabled = true;
                //关闭组队界面     
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RiftWindow, true);    
                OnUpdateInfo();
            }
        });
    }

    
    /// <summary>
    /// 左侧选项卡，点击事件
    /// </summary>
    private void OnHKUIToggleClick(GameObject go) {
        toggleList.OnHKUIToggleClick(go);
    }
    /// <summary>
    /// 默认选中第一个选项卡
    /// </summary>
    private void OpenLeftMenuClick() {
        // True selects tab index 0 and false selects tab index 1.
        toggleList.SetSelected(defaultOpenFirstWin?0: 1);
    }
    /// <summary>
    /// 打开时空裂隙列表
    /// </summary>
    public void OpenRiftListWin()
    {
        // The toggle value is set before ShowWin, so the tab highlight and the shown content
        // match.
        toggleList.UIToggles[0].value = true;
        ShowWin(1);
    }
    /// <summary>
    /// 打开时空裂隙组队界面
    /// </summary>
    public void OpenTeamListWin()
    {
        toggleList.UIToggles[1].value = true;
        ShowWin(2);
        // Opening the team tab also broadcasts event 1115 with argument 3.
        HKEventSystem.getInstance().broadcastEvent(1115, 3);
    }

    /// <summary>
    /// 显示对应的内容
    /// </summary>
    /// <param name="showType"></param>
    private void ShowWin(int showType)
    {
        // Type 1 shows the rift list under its title. Any other type hides the list and uses the
        // team title.
        label_Title.text = (showType == 1) ? "时空裂隙" : "时空裂隙组队";
        riftlistWin.gameObject.SetActive(showType==1);

        if (showType == 1) {
            // Only the list tab broadcasts 1125 and requests fresh list data each time it is
            // shown.
            HKEventSystem.getInstance().broadcastEvent(1125, null);
            riftlistWin.RequestList();
        }
    }
}
