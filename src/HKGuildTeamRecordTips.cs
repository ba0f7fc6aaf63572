/*
 * A popup showing a guild boss record list and the player's own result. OpenWin only sends the
 * request for the current guild's record, and the data comes back through SetData. SetData fills
 * the personal labels, shows the empty-list message when there are no entries and hands the
 * entries to the recycled list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildTeamRecordTips : MonoBehaviour
{
    public GameObject tipsClose;
    public AdvenceListContent m_wrap;
    public UISlider silder;
    public UILabel labelNoMess;
    public GameObject itemRecordPre;

    public UILabel labelRanking;
    public UILabel labelFightNum;
    public UILabel labelHurt;

    void Start()
    {
        UIEventListener.Get(tipsClose).onClick += OnTipsClose;
    }

    public void OpenWin()
    {
        HKRequestManager.getInstance().GetGuildBossRecord(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId);
    }

    void OnTipsClose(GameObject go)
    {
        if (go == tipsClose)
        {
            this.gameObject.SetActive(false);

            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
        }
    }

    /// <summary>
    /// For the ranking text, a player who did not take part gets a not-joined text, and a ranking
    /// of 0 or below gets an unranked text. Otherwise the rank number, for example 3, is shown
    /// highlighted.
    /// </summary>
    private void SetMyPartData(bool _isMyPart, int _ranking, int _hurt, int _fightNum)
    {
        //我的排名
        labelRanking.text = _isMyPart ? (_ranking <= 0 ? "[7eadb8]未上榜" : string.Format("[7eadb8]第  [2fdcd6]{0}[-]  名", _ranking)) : "[7eadb8]未参加";
        //我的伤害值
        labelHurt.text = _hurt.ToString();
        //我的参战次数
        labelFightNum.text = _fightNum.ToString();
    }

    public void SetData(List<GuildTeamRecordItem> _list, bool _isMyPart, int _ranking, int _hurt, int _fightNum)
    {
        SetMyPartData(_isMyPart, _ranking, _hurt, _fightNum);
        labelNoMess.gameObject.SetActive(_list.Count == 0);
        m_wrap.setData(_list.ConvertAll<object>(l => l));
    }
}
