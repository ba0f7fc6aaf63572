/*
 * Controls the mercenary window and switches between five sub-panels: detail, star upgrade,
 * tunshi, fight and resonance. Each Show method activates one panel, deactivates the others and
 * sets the title. Every panel except detail also destroys the detail 3D model first. The detail
 * panel triggers the switches through callbacks set in Awake, passing the selected mercenary. The
 * back button steps back one level: from a sub-panel to detail, then from soul mode to normal
 * detail, and finally it closes the list and mercenary windows. IsShowMercenHun on the detail
 * panel marks soul mode. HKMercenGetManager reads this flag too.
 */
using UnityEngine;

public class HKMercenWindowManager : HKUIWindowBase, HKGuideCommpant
{
    public UIButton m_backButton;
    public UILabel m_titleLabel;

    #region 佣兵窗口管理
    /// <summary>
    /// 佣兵详细窗口
    /// </summary>
    public HKMercenDetailInfo detailInfo;

    /// <summary>
    /// 升星窗口
    /// </summary>
    public HKMercenJinJie upStarWin;

    /// <summary>
    /// 吞噬窗口
    /// </summary>
    public HKMercenTunShi tunshiWin;

    /// <summary>
    /// 佣兵出战窗口
    /// </summary>
    public MercenGoFight fightWin;

    public MercenResonance resonanceWin;

    #endregion

    #region 美术资源绑定
    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera camera;

    /// <summary>
    /// 特效
    /// </summary>
    public GameObject playerTreaSure;

    #endregion
    private void Awake()
    {
        // Only the back button uses OnBtnClick, and the handler checks UIButton.current against
        // it.
        EventDelegate.Add(m_backButton.onClick, OnBtnClick);
        m_titleLabel.text = "佣   兵";
        // The detail panel opens the other sub-panels through these delegates, each given the
        // mercenary data to show.
        detailInfo.OnFightBtnClick = ShowFightUI;
        detailInfo.OnJinjieBtnClick = ShowJinjieUI;
        detailInfo.OnTunshiBtnClick = ShowTunshiUI;
        detailInfo.OnResonanceBtnClick = ShowResonanceUI;
    }

    public override void OnOpen()
    {
        // The window camera is on only while the window is open. OnClose turns it off.
        camera.enabled = true;
        ShowDetailInfoUI();
    }

    private void Start()
    {
        //  必须加载在guanqia set active后。也就是 Start
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
    }

    public override void OnClose()
    {
        camera.enabled = false;
        // Clears the detail panel's selected mercenary so the next open starts without one.
        detailInfo.currData = null;

        // The hero's following mercenaries are refreshed on close, picking up any changes made in
        // this window.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefreshFollowMercen();
    }

    private void OnBtnClick()
    {
        UIButton currButton = UIButton.current;
        if (currButton == m_backButton)
        {
            // Fight-slot 3D models are destroyed before leaving the fight panel.
            if (fightWin.gameObject.activeInHierarchy)
                fightWin.OnDisableItem3dModel();
            // From any sub-panel, back first returns to the detail panel.
            if (!detailInfo.gameObject.activeInHierarchy)
            {
                ShowDetailInfoUI();
                return;
            }
            // From soul mode, back returns to normal detail mode without closing.
            if (detailInfo.IsShowMercenHun)
            {
                ShowMercenHunUI(false);
                return;
            }
            // Last level: the detail model and upgrade particles are cleared, the city tip is
            // refreshed, and both mercenary windows are closed.
            detailInfo.DestroyM_3dModelObject();
            upStarWin.ClearParticle();
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenListWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenWindow);
        }
    }

    #region 佣兵界面显示控制
    public void ShowDetailInfoUI()
    {
        ShowPlayerTreaSure(false);
        detailInfo.gameObject.SetActive(true);
        detailInfo.OpenWin(); 
        upStarWin.gameObject.SetActive(false);
        tunshiWin.gameObject.SetActive(false);
        fightWin.gameObject.SetActive(false);
        resonanceWin.gameObject.SetActive(false);
        ShowMercenHunUI(false);
    }
    //  设置佣兵之魂
    public void ShowMercenHunUI(bool b)
    {
        // Soul mode can be entered only while the detail panel is active. Leaving it is always
        // allowed.
        if (b && !detailInfo.gameObject.activeInHierarchy)
        {
            return;
        }
        if (b)
        {
            m_titleLabel.text = "佣兵之魂";
        }
        else
        {
            m_titleLabel.text = "佣   兵";
        }

        // The back button and HKMercenGetManager read this flag to decide what to do.
        detailInfo.IsShowMercenHun = b;
        
        if (b)
        {
            // Entering soul mode removes the menu tip with this text for the mercenary module.
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Mercen, "可合成新佣兵");

            var msg = new object[]
                      {
                          1,     //  在出战界面打开就会是0，魂界面1
                      };

            HKEventSystem.getInstance().broadcastEvent(HKEventDefine.MercenSub_HunNum, msg);

        }
        else
        {
            // Leaving soul mode removes the other mercenary tip and broadcasts a tab-type event
            // with two values.
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Mercen, "有新佣兵");

            var msg = new object[]
                      {
                          1,
                          1,
                      };

            HKEventSystem.getInstance().broadcastEvent(HKEventDefine.MercenWindow_TabType, msg);
        }
    }

    /// <summary>
    /// 显示进阶窗口UI
    /// </summary>
    /// <param name="_data">Data.</param>
    /// 
    public void ShowJinjieUI(HKMercenBaseData _data)
    {
        ShowPlayerTreaSure(false);
        // The detail model is destroyed before its panel is hidden. ShowTunshiUI, ShowFightUI and
        // ShowResonanceUI do the same.
        detailInfo.DestroyM_3dModelObject();
        detailInfo.gameObject.SetActive(false);
        upStarWin.gameObject.SetActive(true);
        tunshiWin.gameObject.SetActive(false);
        resonanceWin.gameObject.SetActive(false);
        fightWin.gameObject.SetActive(false);
        upStarWin.SetData(_data);
        m_titleLabel.text = "升   星";
    }

    public void ShowTunshiUI(HKMercenBaseData _data)
    {
        ShowPlayerTreaSure(false);
        detailInfo.DestroyM_3dModelObject();
        detailInfo.gameObject.SetActive(false);
        upStarWin.gameObject.SetActive(false);
        resonanceWin.gameObject.SetActive(false);
        tunshiWin.gameObject.SetActive(true);
        // OpenWin runs before SetData, so the panel is reset before data is filled in.
        tunshiWin.OpenWin();
        fightWin.gameObject.SetActive(false);
        tunshiWin.SetData(_data);
        m_titleLabel.text = "升   级";
    }

    public void ShowFightUI(HKMercenBaseData _data, HKUIDefine.WindowType type = HKUIDefine.WindowType.MercenListWindow)
    {
        // The fight panel is the only view that shows the playerTreaSure effect. All other views
        // hide it.
        ShowPlayerTreaSure(true);
        detailInfo.DestroyM_3dModelObject();
        detailInfo.gameObject.SetActive(false);
        upStarWin.gameObject.SetActive(false);
        tunshiWin.gameObject.SetActive(false);
        resonanceWin.gameObject.SetActive(false);
        fightWin.gameObject.SetActive(true);
        // The fight panel always opens in model view, not attribute view.
        fightWin.ShowAddAttr = false;
        fightWin.SetCurrData(_data);
        m_titleLabel.text = "出   战";
    }

    public void ShowResonanceUI(HKMercenBaseData _data)
    {
        ShowPlayerTreaSure(false);
        detailInfo.DestroyM_3dModelObject();
        detailInfo.gameObject.SetActive(false);
        upStarWin.gameObject.SetActive(false);
        tunshiWin.gameObject.SetActive(false);
        fightWin.gameObject.SetActive(false);
        resonanceWin.gameObject.SetActive(true);
        resonanceWin.SetData(_data);
        m_titleLabel.text = "共鸣培养";
    }

    private void ShowPlayerTreaSure(bool b)
    {
        playerTreaSure.SetActive(b);
    }
    #endregion

    public void GuideProgress(HKGuideBaseData _baseData)
    {
	}

    public void GuideClear()
    {
    }
}
