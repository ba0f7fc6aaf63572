/*
 * Loading window shown as a lord stage starts. Init fills the name, info and tips labels and loads
 * a background texture from Resources, skipping any empty argument or unassigned label. OnOpen
 * builds the team roster from the rift data, refills the hero's hp to its maximum and calls
 * HideAnemial on the main hero info window when that window exists. ChangeTeamHeroState then sets
 * each shown player's loading state by player id and rebuilds the roster when the counts differ.
 * SetLastTime runs a once-per-second countdown, which StopTime cancels; OnDisable also calls
 * StopTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKLordWindow : HKUIWindowBase
{
    public UITexture Icon;
    public UILabel InfoLabel;
    public UILabel NameLabel;
    public UILabel ProcInfo;
    public UIProgressBar progressBar;        // 进度条
    public UILabel TipsLabel;
    
    //队友的组件
    public GameObject teamHeroListObj;
    //一组组件  1自己 2 3 4
    public HKLordTeamPlayerItem[] teamPlayers;

    public UILabel labelLastTime;
    /// <summary>
    /// Seconds left on the countdown. UpdatePassTime shows the value before decrementing it, so a
    /// start of 3 displays 3, 2, 1 and then 0, and stops on that last call.
    /// </summary>
    int lastTime;
    

    public void Init(string name, string info, string tips, string iconName = "UI_loading_BG_Maincity")
    {
        if (!string.IsNullOrEmpty(name) && NameLabel != null)
        {
            NameLabel.text = name;
        }

        if (!string.IsNullOrEmpty(info) && InfoLabel != null)
        {
            InfoLabel.text = info;
        }

        if (!string.IsNullOrEmpty(tips) && TipsLabel != null)
        {
            TipsLabel.text = tips;
        }

        if (!string.IsNullOrEmpty(iconName) && Icon != null)
        {
            // The path is this folder plus iconName. A missing asset only logs an error and leaves
            // the current texture in place.
            UnityEngine.Texture t = Resources.Load<UnityEngine.Texture>("HKAtlas/UITexture_Loding/" + iconName);
            if (t != null)
            {
                Icon.mainTexture = t;
            }
            else
            {
                HKDebug.Error("找不到关卡图标:" + iconName);
            }
        }
    }

    private void OnEnable()
    {
        if (this.progressBar != null)
        {
            // Reset on every enable so a reused window starts with an empty bar.
            this.progressBar.value = 0;
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        //打开队伍的列表
        ShowTeamHeroList();
        var mainInfoObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (mainInfoObj != null)
        {
            HKHeroInfoWindow mainInfo = mainInfoObj.GetComponent<HKHeroInfoWindow>();
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;
            mainInfo.HideAnemial();
        }
    }
    private void OnDisable()
    {
        StopTime();
        HKDebug.Log("lordWind", "g");
    }

    void ShowTeamHeroList()
    {
        List<PlayerItemModel> playerlist = HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().GetTeamPlayersForLord();//副本开始时候请求玩家列表
        // The roster appears only when the CommonTools check allows it and more than one player is
        // listed, so a solo player sees no list.
        teamHeroListObj.gameObject.SetActive(CommonTools.IsShowTeamHeroListForLord() && playerlist.Count > 1);//显示队伍列表

        if (teamHeroListObj.gameObject.activeInHierarchy)//更新列表
        {
            // The countdown label stays hidden until SetLastTime turns it on.
            labelLastTime.gameObject.SetActive(false);
            HKRequestManager.getInstance().RiftTeamPlayerLord();//发一个请求  更新信息
            for (int i = 0; i < teamPlayers.Length; i++)//先更新
            {
                // Slots past the end of the list are hidden. With 2 players and 4 slots, slots 0
                // and 1 get data and slots 2 and 3 are deactivated.
                if (teamPlayers != null && playerlist.Count > i)
                {
                    teamPlayers[i].SetData(playerlist[i]);
                    teamPlayers[i].gameObject.SetActive(true);
                }
                else
                {
                    teamPlayers[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 改变界面上玩家的显示  先关在需要更新的
    /// </summary>
    /// <param name="_dic"></param>
    public void ChangeTeamHeroState(Dictionary<int, bool> _dic)//1初始 2 自己已经进来  3其他人进来
    {
        // Nothing to update when the roster is hidden, for example in solo play.
        if (!teamHeroListObj.gameObject.activeInHierarchy)
        {
            return;
        }

        HKLordTeamPlayerItem item;
        int tempID = 0;
        int showPlayerNum = 0;//显示的队员数量
        for (int i = 0; i < teamPlayers.Length; i++)
        {
            item = teamPlayers[i];
            if (item.gameObject.activeInHierarchy)//显示的玩家
            {
                showPlayerNum++;
                // Players are matched by model id. Ids missing from the dictionary keep their
                // current loading state.
                tempID = item.playerItem.currModel.id;
                if (_dic.ContainsKey(tempID))
                {
                    item.ChangeLoadingState(_dic[tempID]);
                }
            }
        }

        // If 3 slots are shown but the dictionary holds 4 ids, the roster is rebuilt from a fresh
        // player list.
        if (_dic.Count != showPlayerNum)//不一致的情况，需要更新
        {
            ShowTeamHeroList();
        }
    }

    public void SetLastTime(int _lastTime)
    {
        labelLastTime.gameObject.SetActive(true);
        // Cancelling first keeps repeated calls from stacking invokes. The repeat is bound by the
        // method name string, so renaming UpdatePassTime breaks it.
        StopTime();
        lastTime = _lastTime;
        InvokeRepeating("UpdatePassTime", 0, 1);
    }

    void UpdatePassTime()
    {
        labelLastTime.text = CommonTools.GetMinTypeBySecond(lastTime);
        if (lastTime <= 0)
        {
            StopTime();
        }
        lastTime--;
        
    }

    public void StopTime()
    {
        lastTime = 0;
        CancelInvoke("UpdatePassTime");
    }
}
