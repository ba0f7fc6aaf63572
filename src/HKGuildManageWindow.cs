/*
 * Guild management window. Its left menu switches among four panels (details, application review,
 * log and rank), and its buttons open other guild windows. OnOpen lays out the menu by recruit
 * permission, refreshes button tips and then selects the first tab. ShowWin keeps one panel active
 * and calls its OpenWin, and the details panel is closed whenever another tab or the whole window
 * takes over. Side buttons store GuildManageWindow in HKGuildNetData.openTwoLevelGuildWinForWin,
 * close this window and then open their target.
 */
using UnityEngine;

public class HKGuildManageWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    public UILabel label_Title;
    public GameObject[] leftMenuList;
    public HKGuildDetailsWindow m_GuildDetailsWin;//公会概况管理界面
    public HKGuildCheckWindow m_GuildCheckWin;//审核管理界面
    public HKGuildLogWindow m_GuildLogWin;//公会日志界面
    public HKGuildRankWindow guildRankWin;//公会排行界面
    public GameObject[] redTips;//0主界面红点，1申请审核界面
    public HKUILeftButtonPosition leftButtonPostion;

    public UIButton btnGuildWelfare;
    public UIButton btnGuildOfflineRewards;
    public UIButton btnGuildHall;
    public UIButton btnMercenDonation;

    // Use this for initialization
    void Start()
    {
        // All five buttons share OnButtonClick, which tells them apart through UIButton.current.
        EventDelegate.Add(m_backButton.onClick, OnButtonClick);
        EventDelegate.Add(btnGuildWelfare.onClick, OnButtonClick);
        EventDelegate.Add(btnGuildOfflineRewards.onClick, OnButtonClick);
        EventDelegate.Add(btnGuildHall.onClick, OnButtonClick);
        EventDelegate.Add(btnMercenDonation.onClick, OnButtonClick);
    }

    public override void OnOpen()
    {
        // The menu layout and the review tab state are set before the default tab is selected.
        ShowLeftMenu();
        ShowButtonTips();
        OpenLeftMenuClick();
    }

    public override void OnClose()
    {
        // The details panel is closed explicitly before the base close, even when it was not the
        // visible tab.
        m_GuildDetailsWin.CloseWin();
        base.OnClose();
    }

    public void OnButtonClick()
    {
        UIButton currBut = UIButton.current;
        if (currBut == m_backButton)
        {
            // The back button closes this window through HKGuildNetData as a first-level guild
            // window, not through the UI manager directly.
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildManageWindow);
        }
        else if(currBut == btnGuildWelfare)
        {
            OpenWin(HKUIDefine.WindowType.GuildWelfareWindow);
        }
        else if (currBut == btnGuildOfflineRewards)
        {
            OpenWin(HKUIDefine.WindowType.GuildOfflineRewardsWindow);
        }
        else if (currBut == btnGuildHall)
        {
            OpenWin(HKUIDefine.WindowType.GuildHallWindow);
        }
        else if (currBut == btnMercenDonation)
        {
            // While the donation module is locked, a message with the unlock level and module name
            // is shown instead of opening the window.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GuildMercenHunDonation))
            {
                Table_ModuleOpenModel model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.GuildMercenHunDonation);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("主角达到[77e8ef]{0}[-]级开启[c7e8ef]{1}[-]功能",model.unlock_level,model.model_name_i18n), false);
            }
            else
            {
                OpenWin(HKUIDefine.WindowType.GuildMercenDonationWindow);
            }
        }
    }

    private void OpenWin(HKUIDefine.WindowType _openWin)
    {
        // The source window is recorded before this window closes; only then does the target open.
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openTwoLevelGuildWinForWin = HKUIDefine.WindowType.GuildManageWindow;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GuildManageWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(_openWin);   
    }
   
    public void ShowButtonTips()
    {
        btnGuildOfflineRewards.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildLineRewardTips();
        btnGuildHall.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildHallTips();
        btnMercenDonation.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().readTipsTypeDic.Contains(CommonTools.ReadTipsType.GuildMercenHun);
        
    }
    /// <summary>
    /// 显示左边按钮
    /// </summary>
    void ShowLeftMenu()
    {
        // With recruit permission, the second menu entry is shown and the others take the first
        // set of positions. Without it, that entry is hidden and the others use the second set.
        // ChangePostion runs after the new positions are in place.
        bool isRecruit= HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit();
        //处理index 0
        leftMenuList[0].transform.localPosition = isRecruit? new Vector3(528,240,0) : new Vector3(540,170,0);
        //处理index 1
        leftMenuList[1].gameObject.SetActive(isRecruit);   
        //处理index 2
        leftMenuList[2].transform.localPosition = isRecruit ? new Vector3(565, -105, 0) : new Vector3(565, -20, 0);
        //处理index 3
        leftMenuList[3].transform.localPosition = isRecruit ? new Vector3(548, -260, 0) : new Vector3(540, -215, 0);

        redTips[1].gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildCheckApplyTips());

        leftButtonPostion.ChangePostion();
    }

    public void ChangeRedTips()
    {
        redTips[1].gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildCheckApplyTips());
    }

    void OpenLeftMenuClick()
    {
        // Turning the first toggle on is left to select the details panel through its handler.
        // When the toggle is already on, the panel is opened directly instead.
        if (leftMenuList[0].GetComponent<UIToggle>().value)
        {
            OpenGuildDetailsWin();
        }
        else
        {
            leftMenuList[0].GetComponent<UIToggle>().value = true;//默认选择
        }
    }
    public void OpenGuildDetailsWin()
    {
        ShowWin(1);
    }
    
    public void OpenGuildCheckWin()
    {
        ShowWin(2);
    }
    public void OpenGuildLogWin()
    {
        ShowWin(3);
    }
    public void OpenGuildRankWin()
    {
        ShowWin(4);
    }

    private void ShowWin(int showType)
    {
        // The review tab (2) is refused when IsManagerForRecruit(true) is false, which leaves the
        // current title and panel unchanged.
        if (showType==2&&!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit(true))
        {
            return;
        }

        // Any value other than 1, 2 or 3 gets the rank list title.
        label_Title.text=showType == 1? "概   况": showType == 2? "审   核" : showType == 3? "日   志": "公会列表";
        
        m_GuildDetailsWin.gameObject.SetActive(showType==1);
        m_GuildCheckWin.gameObject.SetActive(showType == 2);
        m_GuildLogWin.gameObject.SetActive(showType==3);
        guildRankWin.gameObject.SetActive(showType == 4);

        // Choosing any other tab closes the details panel; switching from 1 to 3, for example,
        // deactivates it and calls its CloseWin.
        if(showType!=1)
        {
            m_GuildDetailsWin.CloseWin();
        }

        if (showType == 1)
        {
            m_GuildDetailsWin.OpenWin();
        }
        else if (showType == 2)
        {
            m_GuildCheckWin.OpenWin();
        }
        else if (showType == 3)
        {
            m_GuildLogWin.OpenWin();
        }
        else if (showType == 4)
        {
            guildRankWin.OpenWin();
        }


    }
}
