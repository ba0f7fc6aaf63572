/*
 * Main page of the hunt-kill window. It shows the player's head, name and level, the vigor cost,
 * the open time and per-category ranking counts sent by the server. The four buttons share one
 * click handler that tells them apart with UIButton.current. Begin-match and news act directly,
 * while ranking and record go to delegates that the parent window assigns.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIHuntKillDetailWindow : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    // 我的排名存储数组
    public UILabel[] labelMyRankings;

    public UIButton btnRecord;

    public UILabel labelOpenTime;

    public UIButton btnBeginMatch;

    public UILabel labelExpendPVPVigor;

    public UIButton btnRanking;
    public UIButton btnNews;

    public delegate void OnRecordBtnClickDelegate();
    public OnRecordBtnClickDelegate OnRecordBtnClick;

    public delegate void OnRankingBtnClickDelegate();
    public OnRankingBtnClickDelegate OnRankingBtnClick;

    private void Awake()
    {
        EventDelegate.Add(this.btnBeginMatch.onClick, OnBtnClick);
        EventDelegate.Add(this.btnNews.onClick, OnBtnClick);
        EventDelegate.Add(this.btnRanking.onClick, OnBtnClick);
        EventDelegate.Add(this.btnRecord.onClick, OnBtnClick);
    }

    private void OnBtnClick()
    {
        // During an NGUI click callback, UIButton.current is the clicked button, which lets one
        // handler serve all four buttons.
        UIButton current = UIButton.current;
        if (current == this.btnBeginMatch)
        {
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().RequestHuntKillMatch();
        }
        else if (current == this.btnNews)
        {
            HKChatWindow chat = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
        }
        else if (current == this.btnRanking)
        {
            // The delegates are null-checked, so clicks before a parent assigns them do nothing.
            if (OnRankingBtnClick != null)
            {
                OnRankingBtnClick();
            }
        }
        else if (current == this.btnRecord)
        {
            if (OnRecordBtnClick != null)
            {
                OnRecordBtnClick();
            }
        }
    }

    public void SetData()
    {
        this.labelExpendPVPVigor.text = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().expendPVPVigor.ToString();
        this.labelOpenTime.text = HKGameParam.hunt_kill_open_time;
    }
    
    /// <summary>
    /// Also calls SetData, so showing the page fills both the cost/time labels and the player's own
    /// hero data.
    /// </summary>
    public void MyHead()
    {
        SetData();
        HKSpriteData data = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        string resourceStr = HKIconDefine.getHeadIconByOcc(data.occupation);
        HKIconManager.SetImage(this.spriteIcon, HKAtlasDefine.COMMON_ICON, resourceStr);
        this.labelName.text = data.m_name_i18n;
        this.labelGrade.text = data.level.ToString();
    }

    public void SetMyRank(List<int> list)
    {
        // A list shorter than the label array is logged and ignored, leaving the old texts. A
        // longer list uses only its first entries; for example, 5 values and 3 labels fill from
        // entries 0 to 2.
        if (list.Count < this.labelMyRankings.Length)
        {
            HKDebug.Error("我的排名次数数据服务器下发错误", "HKDEBUG");
            return;
        }
        for (int i = 0; i < this.labelMyRankings.Length; i++)
        {
            // Shows the count in 2fdcd6 followed by a suffix in c7e8ef.
            this.labelMyRankings[i].text = string.Format("[2fdcd6]{0}[-][c7e8ef]次[-]", list[i]);
        }
    }
}
