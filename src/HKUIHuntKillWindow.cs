/*
 * Outer hunt-kill window that switches between four pages by number: 1 detail, 2 ranking, 3
 * record, 4 match. Showing the detail, ranking or record page sends a server request for that
 * page's data. The back button returns from ranking or record to detail; otherwise it closes this
 * window and opens the arena window on its PVP group. The match page's timer is stopped whenever
 * that page is left or the window closes.
 */
using UnityEngine;

public class HKUIHuntKillWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton m_backButton;

    public UILabel labelTitle;

    public HKUIHuntKillDetailWindow detailWin;
    public HKUIHuntKillRankingWindow rankingWin;
    public HKUIHuntKillRecordWindow recordWin;
    public HKUIHuntKillMatchWindow matchWin;

    private void Awake()
    {
        EventDelegate.Add(this.m_backButton.onClick, this.OnBtnClick);
        // Ranking and record buttons on the detail page switch pages through these delegates.
        this.detailWin.OnRankingBtnClick = OnRankingBtnClick;
        this.detailWin.OnRecordBtnClick = OnRecordBtnClick;
    }

    public override void OnOpen()
    {
        // 关闭菜单的tips提示
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.JingJiChang, "巅峰擂台开启");

        this.ShowDetailWin();
        base.OnOpen();

        // 引导注册状态
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    public override void OnClose()
    {
        // Stops the match tick so UpdatePassTime does not keep running after the window closes.
        this.matchWin.OnCloseWin();
        base.OnClose();
    }

    private void OnBtnClick()
    {
        UIButton current = UIButton.current;
        if (current == this.m_backButton)
        {
            // On the match page only detail and match are active, so back closes the whole window
            // instead of returning to detail.
            if (this.rankingWin.gameObject.activeInHierarchy||this.recordWin.gameObject.activeInHierarchy)
            {
                this.ShowDetailWin();
            }
            else
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillWindow);
                // Looks up the arena module data to give the reopened arena window its group
                // title.
                Table_ModuleOpenModel data = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.JingJiChang);
				JingJiChangWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow, false);
                window.ShowGroup(JingJiChangWindow.GroupStyle.Pvp, data.model_name_i18n);
                window.SetShop(HKUIDefine.WindowType.JingJiChangShopWindow);
            }
        }
    }

    private void OnRankingBtnClick()
    {
        ShowRankingWin();
    }

    private void OnRecordBtnClick()
    {
        ShowRecordWin();
    }

    public void ShowDetailWin()
    {
        this.ShowWinType(1);
        this.detailWin.MyHead();
        HKRequestManager.getInstance().HuntKillMyRanking();
    }

    public void ShowRankingWin()
    {
        this.ShowWinType(2);
        HKRequestManager.getInstance().reqRankingListData((byte)HKRankingListDefine.Type.HuntKill);
    }

    public void ShowRecordWin()
    {
        this.ShowWinType(3);
        HKRequestManager.getInstance().HuntKillRecord();
    }
    
    public void ShowMatchWin()
    {
        this.ShowWinType(4);
    }

    public void ShowWinType(int _type)
    {
        // Type 4, and any number other than 1 to 3, gets the same title as the detail page.
        this.labelTitle.text = (_type == 1 ? "巅峰擂台" : (_type == 2 ? "擂台排行榜" : (_type == 3 ? "历史战绩" : "巅峰擂台")));
        // The match page is shown on top of the detail page, so detail stays active for type 4.
        this.detailWin.gameObject.SetActive(_type == 1||_type==4);
        this.rankingWin.gameObject.SetActive(_type == 2);
        this.recordWin.gameObject.SetActive(_type == 3);
        this.matchWin.gameObject.SetActive(_type == 4);
        // Leaving the match page cancels its tick, while type 4 leaves any running count as it is.
        if (_type != 4)
        {
            this.matchWin.OnCloseWin();
        }
    }

    #region HKGuideCommpant Method
    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }

    public void GuideClear()
    {
    }
    #endregion
}
