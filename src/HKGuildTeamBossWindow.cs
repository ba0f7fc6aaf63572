/*
 * Drives the guild boss page: three HKGuildTeamBossItem slots showing a middle level and its
 * neighbours, paging buttons, and buttons for teaming, buying entries, challenge records and level
 * reset. OpenWindow calls RequestRefresh, which clears currMiddleLevel and sends a boss HP
 * request. SetData then either recomputes the visible levels or only refreshes item states. While
 * the activity runs and the team's current level is on screen, FixedUpdate re-requests every
 * refreshTime seconds. isQuestRefresh blocks a second request until a non-paging SetData resets
 * it.
 */
using System;
using UnityEngine;

public class HKGuildTeamBossWindow : MonoBehaviour
{
    public UIButton btnPageUp; // 低一级，下标-1
    public UIButton btnPageDown; // 高一级，下标+1
    public UIButton btnGoTeam; // 前往组队
    public UIButton btnBuyNum; // 购买次数
    public UIButton btnRecord; // 挑战记录
    public UIButton btnResetLevel; // 重置60级
    public UILabel labelFightingNum; // 战斗次数
    public UILabel labelOpenTime; // 开启时间
    public HKGuildTeamRecordTips teamRecordTips; // 挑战记录
    public HKGuildTeamBoxTips teamBoxTips; // 宝箱奖励
    public HKGuildResetLevelTips resetLevelTips; // 重置60级
    // 时间设置
    private DateTime lastTime;
    /// <summary>
    /// Set by RequestRefresh and cleared by a non-paging SetData; while it is true, FixedUpdate
    /// sends nothing.
    /// </summary>
    private bool isQuestRefresh; // 正在请求
    public float refreshTime = 5f; // 刷新时间


    public HKGuildTeamBossItem[] items;
    /// <summary>
    /// Level shown by items[1]; 0 means the visible levels must be recomputed on the next SetData.
    /// </summary>
    int currMiddleLevel = 0;

    void Start()
    {
        EventDelegate.Add(btnPageUp.onClick, OnBtnClick);
        EventDelegate.Add(btnPageDown.onClick, OnBtnClick);
        EventDelegate.Add(btnGoTeam.onClick, OnBtnClick);
        EventDelegate.Add(btnBuyNum.onClick, OnBtnClick);
        EventDelegate.Add(btnRecord.onClick, OnBtnClick);
        EventDelegate.Add(btnResetLevel.onClick, OnBtnClick);

        // 按钮的赋值
        for (int i = 0; i < items.Length; i++)
        {
            // A box click on any slot opens the shared box tips with that slot's config.
            items[i].OnBtnBoxClick = OnBoxClick;
        }
    }
    // 开启界面
    public void OpenWindow()
    {
        RequestRefresh();
    }
    // 关闭界面
    public void OnCloseWindow()
    {
        Destroy3DModel();
    }
    // 宝箱的监听
    void OnBoxClick(Table_GuildBossConfigModel _model)
    {
        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
        teamBoxTips.SetData(_model);
    }

    // 按钮的事件
    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == this.btnPageUp)
        {
            ChangePage(currMiddleLevel - 1);
        }
        else if (btn == this.btnPageDown)
        {
            ChangePage(currMiddleLevel + 1);
        }
        else if (btn == this.btnGoTeam)
        {
            // VerityOpenTeam shows its own tip when it refuses.
            if (!HKGuildTeamManager.GetInstance().VerityOpenTeam()) return;
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_GUILD_TEAM_GO_LIST);
        }
        else if (btn == this.btnBuyNum)
        {
            HKGuildTeamManager.GetInstance().BuyEnterNum();
        }
        else if (btn == this.btnRecord)
        {
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
            teamRecordTips.gameObject.SetActive(true);
            teamRecordTips.OpenWin();
        }
        else if (btn == this.btnResetLevel)
        {
            // With a history max level of 1 or below, the reset panel is refused with a tip.
            if (HKTeamListNetData.GetInstance().guildHistoryMaxLevel <= 1)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("通过第一关后解锁");
                return;
            }
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
            resetLevelTips.gameObject.SetActive(true);
            resetLevelTips.SetData();
        }
    }
    // 翻页
    void ChangePage(int _level)
    {
        // Paging passes isChangePage, which forces recomputation but leaves lastTime and
        // isQuestRefresh untouched, so polling timing is unaffected.
        SetData(_level, false, true);
    }
    // 设置界面
    public void SetData(int _level, bool isChangeOpenLevel = false, bool isChangePage = false)
    {
        if (!isChangePage)
        {
            lastTime = DateTime.Now;
            isQuestRefresh = false;
        }

        // Clamp example with maxLevel 10: a requested 10 becomes 9 and the slots show 8, 9 and 10.
        // A requested 1 becomes 2 and the slots show 1, 2 and 3. A requested 15 is first capped to
        // 10, then to 9.
        if (isChangeOpenLevel || currMiddleLevel == 0 || isChangePage) // 更改进度节点或第一次打开界面，会重新计算中间的位置
        {
            int maxLevel = HKGuildBossConfigManager.GetInstance().GetMaxBossLevel();
            currMiddleLevel = maxLevel < _level ? maxLevel : _level;

            if (currMiddleLevel == 1) // 当最小时
            {
                currMiddleLevel = 2;
            }
            else if (currMiddleLevel == maxLevel) // 当到最大值时
            {
                currMiddleLevel = maxLevel - 1;
            }
            // Up appears only when a level below the first slot exists, and down only when one
            // above the third slot exists.
            btnPageUp.gameObject.SetActive(currMiddleLevel > 2); // 小于第三关都不会显示
            btnPageDown.gameObject.SetActive(currMiddleLevel < maxLevel - 1);//最大等级的前两关都不可以翻页

            items[0].SetData(currMiddleLevel - 1); // 1关卡
            items[1].SetData(currMiddleLevel); // 2关卡
            items[2].SetData(currMiddleLevel + 1); // 3关卡
        }
        else
        {
            // Without recomputation, only the states of the already loaded levels are refreshed.
            for (int i = 0; i < items.Length; i++)
            {
                items[i].SetDataForLevel(); // 4只改变状态
            }
        }
        ShowEnterNum();
        // The configured text stores line breaks as a backslash followed by n, which are turned
        // into real newlines.
        labelOpenTime.text = HKGameParam.lymj_open_over_time.Replace("\\n", "\n"); // 活动开启时间
        ChangeBtnGoTeamTips();
    }
    /// <summary>
    /// 显示剩余进入次数
    /// </summary>
    public void ShowEnterNum()
    {
        labelFightingNum.text = string.Format("[c7e8ef]挑战次数 : [2fdcd6]{0}", HKTeamListNetData.GetInstance().GuildTeamEnterLastNum);
    }
    /// <summary>
    /// 炼狱秘境小喇叭
    /// </summary>
    public void ChangeBtnGoTeamTips()
    {
        // The tip marker shows only while the activity runs and entries remain.
        bool isShow = HKTeamListNetData.GetInstance().GuildTeamIsStart && HKTeamListNetData.GetInstance().GuildTeamEnterLastNum > 0;
        btnGoTeam.GetComponent<HKUIButton>().IsShowTips = isShow;
    }
    /// <summary>
    /// 显示或隐藏模型
    /// </summary>
    /// <param name="b"></param>
    public void Change3DModelActive(bool active)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Change3DModelActive(active);
        }
    }
    public void HideParticles()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].HideParticles();
        }
    }
    public void ShowParticles()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].ShowParticles();
        }
    }

    void Destroy3DModel()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].DestroyM_3dModelObject();
        }
    }

    void FixedUpdate()
    {
        // Polling needs all of these: the activity is running, one slot shows the team's current
        // level, no request is outstanding, and more than refreshTime seconds have passed since
        // lastTime.
        if (!HKTeamListNetData.GetInstance().GuildTeamIsStart) return;
        bool isCurrLevel = false;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].currLevel == HKTeamListNetData.GetInstance().guildCurrTeamLevel)
            {
                isCurrLevel = true;
                break;
            }
        }
        if (!isCurrLevel) return;
        if (isQuestRefresh) return;
        if ((DateTime.Now - lastTime).TotalSeconds > refreshTime)
        {
            RequestRefresh(true);
        }
    }
    /// <summary>
    /// 刷新请求
    /// </summary>
    public void RequestRefresh(bool b = false)
    {
        // A periodic refresh passes true and keeps the current page. A plain refresh zeroes
        // currMiddleLevel so the following SetData recomputes the slots.
        if (!b) currMiddleLevel = 0;
        HKRequestManager.getInstance().GetGuildBossLevelHP(HKGuildNetData.GetInstance().guildId);
        isQuestRefresh = true;
    }

}
