/*
 * Runs the 1v1 arena lobby window. It is driven by the shared HKJingJiChang1V1Manager.UIState:
 * menu with statistics, matching, matched, ranking list and reward panel. Buttons and the ranking
 * reply set UIState and swap which of Windows[0..2] is active, and ReturnButton walks the same
 * states backwards. ToMatching and ToMatched switch the matching overlay. While the overlay is up,
 * Update counts elapsed seconds while matching and five seconds down once matched, then asks the
 * manager to enter the scene. The ranking list is requested first and filled only when the reply
 * arrives and the window is still in the ranking state.
 */
using System.Collections.Generic;
using UnityEngine;
using UIEvent = UIEventListener;

public class HKUIJingJiChang1V1Window : HKUIWindowBase, HKGuideCommpant
{
    //左右信息
    public HKUIKeyValueUnit[] LeftInfos;
    public HKUIKeyValueUnit[] RightInfos;
    //匹配
    public GameObject PiPeiWindow;
    /// <summary>
    /// Index 0 shows the local hero and index 1 the matched opponent; RoleLvs uses the same
    /// indices.
    /// </summary>
    public HKUIKeyValueUnit[] RoleInfos;
    public UILabel[] RoleLvs;
    public UILabel TimerUiLabel;
    public GameObject CancelButton;
    public UILabel PiPeiTitle;
    public TweenScale PiPeiVsSprite;

    /// <summary>
    /// Panels switched by state: 0 is the menu, 1 the ranking list, 2 the reward panel shown on top
    /// of the list.
    /// </summary>
    public GameObject[] Windows;
    public AdvenceListContent RokingListRoot;
    public UILabel m_myselfScoreRankLabel;

    public UILabel TitleName;

    //匹配时间
    float beginMatchingTime;

    //当前时间
    int currentTime;

    #region 匹配UI状态

    void Start()
    {
        // Registers this window and its GameObject with the guide manager under the class's full
        // name.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    
    //返回按钮
    public void ReturnButton()
    {
        // Back goes one state at a time: Menu leaves for the arena map, RankingList returns to
        // Menu, RankingReward closes only the reward panel; in Matching or Matched the press does
        // nothing.
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Menu)
        {
            //配置商店类型
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;
            //打开竞技场大地图
            Table_ModuleOpenModel data = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.JingJiChang);

            // This window closes before the arena map opens; the map is shown on its PvP group,
            // titled with the module's localized name, and wired to the arena shop.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow, false);

            JingJiChangWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow, false);
            win.ShowGroup(JingJiChangWindow.GroupStyle.Pvp,data.model_name_i18n);
            win.SetShop(HKUIDefine.WindowType.JingJiChangShopWindow);
        }
        else if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.RankingList)
        {
            Windows[1].gameObject.SetActive(false);
            Windows[0].gameObject.SetActive(true);
            TitleName.text = "勇者对决";
            HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Menu; 
        }
        else if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.RankingReward)
        {
            Windows[2].gameObject.SetActive(false);
           // Windows[1] stays active underneath, so hiding the reward panel is enough to show the
           // list again.
           HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState=HKJingJiChang1V1Define.HKSingleFightingUIState.RankingList;
        }
    }

    //开始按钮
    public void BeginButton()
    {
        // Only sends the request; the overlay appears when ToMatching is called.
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().ReqMatching();
    }

    //切换到匹配界面
    public void ToMatching() {

        PiPeiWindow.SetActive(true);
        PiPeiTitle.text = "匹配中";
        CancelButton.SetActive(true);

        //设置自己信息
        HKHeroL herol = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        string iconName = HKIconDefine.getHeadIconByOcc(herol.Data.occupation);
        this.RoleInfos[0].SetData(herol.Data.m_name_i18n,herol.Data.power.ToString(),iconName);
        this.RoleLvs[0].text = herol.Data.level.ToString();

        //设置对方信息
        this.RoleInfos[1].gameObject.SetActive(false);

        // Update measures elapsed matching time from this moment.
        this.beginMatchingTime = Time.time;

        // The VS tween is rewound and hidden so ToMatched can play it again from the start.
        this.PiPeiVsSprite.ResetToBeginning();
        this.PiPeiVsSprite.gameObject.SetActive(false);
    }

    //切换到匹配到对手
    public void ToMatched()
    {
        // Opponent data comes from the manager, which must have filled EnemyInfo before this runs.
        HKJingJiChang1V1Define.RoelInfo enemyInfo = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().EnemyInfo;
        

        string iconName = HKIconDefine.getHeadIconByOcc(enemyInfo.occ);
        this.RoleInfos[1].SetData(enemyInfo.Name, enemyInfo.Power.ToString(), iconName);
        this.RoleLvs[1].text = enemyInfo.Level.ToString();
        this.RoleInfos[1].gameObject.SetActive(true);

        this.PiPeiTitle.text = "匹配成功";
        this.PiPeiVsSprite.gameObject.SetActive(true);
        this.PiPeiVsSprite.PlayForward();

        HKAudio.Play("Sound_UI_PVP_MatchingSuc", 1f);

        // Cancel is hidden once matched, so the countdown ends by entering the scene or by
        // OfflineEvent.
        this.CancelButton.SetActive(false);

        // Restarting the clock lets Update reuse the same field for the five-second countdown.
        this.beginMatchingTime = Time.time;
    }

    //取消匹配按钮
    public void CancelMatching() {
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().CancelMatching();
    }

    public void CancenMatching_Back() {
        // Only hides the overlay; UIState is not touched here.
        this.PiPeiWindow.SetActive(false);
    }

    #endregion

    #region 功能回调
    public override void OfflineEvent()
    {
        base.OfflineEvent();
        // Only an interrupted matching is cancelled and reported; losing the connection on the
        // menu or ranking panels shows nothing extra.
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matching 
            || HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matched)
        {
            HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().CancelMatching_Back();
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("网络连接丢失，匹配失败，请重新尝试。",false);
        }

    }
    #endregion

    void Update()
    {
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matching)
        {
            // Whole seconds since ToMatching. The label is rewritten only when that count changes,
            // e.g. 3.7 s keeps showing 3 until 4.0 s.
            int tempTime = (int)(Time.time - this.beginMatchingTime);
            if (tempTime != this.currentTime)
            {
                this.currentTime = tempTime;
                this.TimerUiLabel.text = this.currentTime.ToString();
            }
        }

        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Matched)
        {
            // Counts down from the ToMatched time: at 2.2 s elapsed this is 5 - 2 = 3, and it
            // reaches 0 once five full seconds have passed.
            int tempTime = 5 - (int)(Time.time - this.beginMatchingTime);
            if (tempTime != this.currentTime)
            {
                this.currentTime = tempTime;
                this.TimerUiLabel.text = this.currentTime.ToString();
            }
            if (this.currentTime == 0)
            {
                //进入战场，开战！
                HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().EnterScene();
            }
        }
    }
    #region 打开界面.设置信息
    public override void OnOpen()
    {
        // Opening always starts on the menu panel with the overlay hidden and the timer cleared,
        // whatever state the window was closed in.
        this.TimerUiLabel.text = string.Empty;

        this.Windows[0].gameObject.SetActive(true);
        this.Windows[1].gameObject.SetActive(false);

        this.PiPeiWindow.SetActive(false);


        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Menu; ;

        // Statistics are requested anew on every open; OnUpdateInfo shows them while the state is
        // Menu.
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().reqData();
        

        
    }

    public override void OnUpdateInfo()
    {
        //根据管理器设置
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Menu)
        {
            HKJingJiChang1V1Define.HKSingleFightData data = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().data;
            
            this.LeftInfos[2].SetValue(data.VictoryTimes.ToString());
            this.LeftInfos[3].SetValue(data.LostTimes.ToString());
            this.LeftInfos[5].SetValue(data.DrawnTimes.ToString());
            this.RightInfos[2].SetValue(HKGameParam.pvp1v1NeedVigor.ToString());

            // Win rate is wins over all finished fights: 3 wins, 1 loss and 1 draw give 0.6, shown
            // as a percentage with two decimals. With no fights the float division gives NaN, so
            // the else branch shows 0% instead.
            int statisticsTimes = data.VictoryTimes + data.LostTimes + data.DrawnTimes;
            float rate = (float)data.VictoryTimes / (float)statisticsTimes;
            if (statisticsTimes != 0)
            {
                
                this.LeftInfos[6].SetValue(rate.ToString("P02"));
            }
            else
            {
                this.LeftInfos[6].SetValue("0%");
            }
        }
    }
    #endregion

    #region 打开奖励界面
    public void OnOpenRewardWindow()
    {
        // The reward panel opens only from the ranking list; in any other state the click is
        // ignored.
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.RankingList)
        {
            HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.RankingReward;
            this.Windows[2].gameObject.SetActive(true);
        }
    }

    #endregion

    #region 打开聊天界面

    public void OnOpenChatWindow()
    {
        // Chat opens only from the menu panel.
        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Menu)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ChatWindow, false);
        }
    }

    #endregion


    
    #region 打开排行榜

    public void OnReqOpenRankingWindow()
    {
        // The state is set before the request so that OnOpenRankingWindow_Back accepts the reply;
        // pressing Back in between changes the state and the reply is dropped.
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.RankingList;
        HKRequestManager.getInstance().reqRankingListData();
    }

    /// <summary>
    /// 收到响应
    /// </summary>
    public void OnOpenRankingWindow_Back()
    {

        if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().UIState != HKJingJiChang1V1Define.HKSingleFightingUIState.RankingList)
            return;

        List<object> temp = new List<object>();

        // Entries are read by key from 1 through Count, so the list comes out in rank order; the
        // dictionary is expected to use consecutive ranks starting at 1 as keys.
        for (var i = 1; i <= HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().RankingDataDict.Count; i++)
        {
            temp.Add(HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().RankingDataDict[i]);
        }

        this.RokingListRoot.setData(temp);

        this.TitleName.text = "勇者对决排行榜";

        this.Windows[0].gameObject.SetActive(false);
        this.Windows[1].gameObject.SetActive(true);

        RefreshMyselfSort();
    }

    private void RefreshMyselfSort()
    {
        // Null means the player is not on the ranking, and a fixed not-ranked text replaces the
        // rank number.
        HKJingJiChang1V1Define.RankingData temp = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().ScoreRankOfMySelf();

        string str = (temp == null) ? "暂未上榜" : temp.RankingIndex.ToString();
        // Bracketed hex codes are NGUI colour tags, and [-] closes the current colour.
        this.m_myselfScoreRankLabel.text = string.Format("[7EADB8]我的积分 [C7E8EF]{0}[-] 我的排名[C7E8EF]{1}[-] 每日 [2FDCD6]12:00[-] [2FDCD6]24:00[-] 时结算",
                                       HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().MyCompetitivePoints,
                                       str);
    }

    #endregion

    /// <summary>
    /// Required by HKGuideCommpant; neither guide callback does anything in this window.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData) 
    {
 	    
    }
    public void GuideClear() 
    {
 	    
    }
}
