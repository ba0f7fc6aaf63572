/*
 * Shows ladder battle logs in two fixed sets of rows: top-three results and the player's own
 * challenges. HKLadderBattleLogUI fills each row from the ladder data manager, clearing rows that
 * have no entry. Each HKLadderBattleLogItem turns a log entry into a colour-tagged NGUI sentence
 * chosen by its flags and result code. Its time label is refreshed periodically while it holds
 * data.
 */
using System.Collections.Generic;
using UnityEngine;


public class HKLadderBattleLogItem : MonoBehaviour
{
    /// <summary>
    /// 日志
    /// </summary>
    public UILabel logLabel;
    /// <summary>
    /// 战报稳健
    /// </summary>
    public UILabel timeLabel;
    /// <summary>
    /// 胜负框
    /// </summary>
    public UISprite winIco;
    /// <summary>
    /// 数据
    /// </summary>
    public HKLadderBattleLogVo vo;

    private void Start()
    {
    }

    /// <summary>
    /// Redraws the time text once every 60 frames, for example on frames 120 and 180 but not 121,
    /// so that the time shown from the date stays current.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 60 != 0)
        {
            return;
        }
        if (vo == null)
        {
            return;
        }
        timeLabel.text = string.Format("[7eadb8]{0}[-]", HKChatCutLine.ParseTime(vo.Date, false));
    }

    /// <summary>
    /// A null entry clears both labels and hides the win sprite. Otherwise the text comes from the
    /// top-three template or from the player template picked by result.
    /// </summary>
    public void SetData(HKLadderBattleLogVo _vo)
    {
        vo = _vo;
        timeLabel.text = string.Empty;
        if (vo == null)
        {
            logLabel.text = string.Empty;
            winIco.gameObject.SetActive(false);
            return;
        }
        string beforeText = string.Empty;
        // Top-three entries ignore result and always use the player1 beat player2 for rank
        // wording.
        if (vo.isTop3)
        {
            //设置前3 变化文本      
            beforeText = string.Format("[7eadb8][c7e8ef]{0}[-]战胜了[c7e8ef]{1}[-]，夺得了第[2fdcd6]{2}[-]名。[-]",
                vo.player1, vo.player2, vo.rank);
        }
        else
        {
            //设置玩家挑战文本
            switch (vo.result)
            {
                case 0:
                    //你挑战XXX,你失败了，排名不变
                    beforeText = string.Format("[7eadb8]你挑战[c7e8ef]{0}[-],你[ff0000]失败了[-]，排名不变[-]",
            vo.player1);
                    break;
                case 1:
                    //你挑战XXXX,平局，排名不变
                    beforeText = string.Format("[7eadb8]你挑战[c7e8ef]{0}[-],[2fdcd6]平局[-]，排名不变[-]",
                vo.player1);
                    break;
                case 2:
                    //你挑战XXXX,你胜利了，排名提升至XX名
                    if (vo.rank != 0)
                    {
                        beforeText = string.Format("[7eadb8]你挑战[c7e8ef]{0}[-],你[2fdcd6]胜利[-]了，排名提升至[2fdcd6]{1}[-]名[-]",
           vo.player1, vo.rank);
                    }
                    else
                    {
                        //你挑战XXXX,你胜利了，排名不变
                        beforeText = string.Format("[7eadb8]你挑战[c7e8ef]{0}[-],你[2fdcd6]胜利[-]了，排名不变[-]",
                vo.player1);
                    }
                    break;
                case 3:
                    //XXXX挑战你，你失败了，（挑战成功者）排名跌至XX名
                    beforeText = string.Format("[7eadb8][c7e8ef]{0}[-]挑战你，你[ff0000]失败[-]了，排名跌至第[2fdcd6]{1}[-]名。[-]",
                vo.player1, vo.rank);
                    break;
                case 4:
                    //XXXX挑战你，平局 排名不变
                    beforeText = string.Format("[7eadb8][c7e8ef]{0}[-]挑战你,[2fdcd6]平局[-]，排名不变[-]",
                vo.player1);
                    break;
                case 5:
                    //XXXX挑战你，你胜利了 排名不变
                    beforeText = string.Format("[7eadb8][c7e8ef]{0}[-]挑战你,你[2fdcd6]胜利[-]了，排名不变[-]",
                vo.player1);
                    break;
            }
        }
        logLabel.text = string.Format("{0}", beforeText);
        timeLabel.text = string.Format("[7eadb8]{0}[-]", HKChatCutLine.ParseTime(vo.Date, false));
    }
}


public class HKLadderBattleLogUI : MonoBehaviour
{
    /// <summary>
    /// 排行榜日志
    /// </summary>
    public List<HKLadderBattleLogItem> top3LogItemList;
    /// <summary>
    /// 我的日志
    /// </summary>
    public List<HKLadderBattleLogItem> myLogItemList;
    /// <summary>
    /// 背景Mask
    /// </summary>
    public GameObject bgMask;

    private void Awake()
    {
        UIEventListener.Get(bgMask).onClick += BgMaskClick;
    }

    void BgMaskClick(GameObject go)
    {
        // Closing moves the panel to x = 6000 instead of deactivating it.
        transform.localPosition = new Vector3(6000, 0, 0);
    }

    /// <summary>
    /// Row i gets entry i. Rows beyond the data are cleared with SetData(null), and entries beyond
    /// the row count are not shown.
    /// </summary>
    public void RefreshData()
    {
        List<HKLadderBattleLogVo> top3LogList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().top3Data;
        HKLadderBattleLogItem item;
        for (int i = 0; i <top3LogItemList.Count; i++)
        {
            item = top3LogItemList[i];
            if (i < top3LogList.Count)
            {
                item.SetData(top3LogList[i]);
            }
            else
            {
                item.SetData(null);
            }
        }

        // The variable is reused for the player's own log list.
        top3LogList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().myLog;
        for (int i = 0; i < myLogItemList.Count; i++)
        {
            item = myLogItemList[i];
            if (i < top3LogList.Count)
            {
                item.SetData(top3LogList[i]);
            }
            else
            {
                item.SetData(null);
            }
        }
    }
}
