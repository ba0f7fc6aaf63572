/*
 * Drives the trial progress window: wave counters, an experience preview, the ranking button, the
 * fight log, and a row of mercenary items plus a god object that choose the camera target. A click
 * on a mercenary item or on the god object moves a marker arrow under the clicked object. The
 * choice then goes to HKShiLianManager.ChangeCameraPostion, with 1 for a mercenary and 2 for the
 * god object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 试炼进度界面
/// </summary>
public class HKShiLianProgressWindow : HKUIWindowBase, HKGuideCommpant
{
    public GameObject progressObj;
    public UILabel label_MaxGroup;
    public UILabel label_CurrGroup;
    
    public UILabel label_CurrGroupName;
    public UILabel label_NextGroup;
    public UILabel label_TotalExp;
    
    public UILabel label_CurrExp;
    public UILabel label_CurrExpName;

    public HKUIXueTiaoByTimes playerHpBar;
    public UITable cameraPostionTable;
    public List<MercenSimpleItem> mercenItemList;
    public GameObject godObj;
    public UISprite spriteCamerArrow;
    public UIButton btn_RankingList;

    public HKShiLianFightLog fightLog;

    public override void OnOpen()
    {
        label_CurrExp.gameObject.SetActive(true);
        progressObj.SetActive(false);
        base.OnOpen();
    }

    void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        EventDelegate.Add(btn_RankingList.onClick, OnBtnClick);
        for (int i = 0; i < mercenItemList.Count; i++)
        {
            mercenItemList[i].OnItemClick = OnMercenItemClick;
        }
        
        UIEventListener.Get(godObj).onClick += OnGodClick;
    }
    
    private void OnBtnClick()
    {
        // UIButton.current is the button whose onClick is firing, which is how the ranking button
        // is told apart.
        UIButton btn = UIButton.current;

        if (btn == btn_RankingList)
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeWinForRanking(true);
        }
    }

    private void OnGodClick(GameObject go)
    {
        ChangeCameraPostion(2,null);
    }

    private void OnMercenItemClick(MercenSimpleItem _item)
    {
        if (_item.data == null) return;

        ChangeCameraPostion(1, _item);
    }
    
    public void SetFightLogData(bool isSkip = false)
    {
        fightLog.SetData(isSkip);
    }

    public void SetData(bool sendMess = false)
    {
        progressObj.SetActive(true);

        label_MaxGroup.text = string.Format("[7eadb8]{0} [c7e8ef]波",HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetMaxGroupByType());

        int round = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round;
        int jieDuanNum = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().jieDuanNum;
        // Before the first wave only the maximum wave label is filled. The other labels and the
        // message wait until round is at least 1.
        if (round < 1) return;
        label_CurrGroupName.text = string.Format("[7eadb8]当前第[c7e8ef]{0}[-]波",round);
        label_CurrGroup.text = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetProgressText();
        // Waves left until the next stage boundary. With jieDuanNum 5, round 7 gives 5 - 2 = 3 and
        // round 10 gives 5 - 0 = 5, so the count runs from jieDuanNum down to 1.
        label_NextGroup.text = string.Format("[7eadb8]{0} [c7e8ef]波",jieDuanNum - round % jieDuanNum);

        if (sendMess)
        {
            SendMessage(round);
        }
    }

    public void SendMessage(int round)
    {
        Table_ShilianModel model = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().CurrTable_ShilianModel;
        // A round of 0 is announced as wave 1.
        if (round == 0) round = 1;
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("第{0}波", round),false);
    }
    
    public void ChangeEXP()
    {
        //预览
        int round = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round;
        // The total covers the waves up to round, and the second label previews round + 1. At
        // round 3 it shows GetExpForTotal(3), then the reward for wave 4.
        label_TotalExp.text = string.Format("[c7e8ef]经验[2fdcd6]+{0}", HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForTotal(round).ToString());

        round += 1;
        label_CurrExpName.text = string.Format("[7eadb8]第[c7e8ef]{0}[-]波奖励",round);
        label_CurrExp.text = string.Format("[c7e8ef]经验[2fdcd6]+{0}", HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForCurrRound(round).ToString());
    }

    public void ChangeRankingBtnState(bool active)
    {
        btn_RankingList.gameObject.SetActive(active);
    }

    /// <summary>
    /// 设置队伍列表数据
    /// </summary>
    public void SetMercenListData()
    {
        Dictionary<int, int> dict = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic;

        // Keys are 1-based slot numbers, so key k fills mercenItemList[k - 1]. The loop below then
        // sets every slot again, clearing and hiding those whose key is missing or whose value is
        // 0. Hidden slots are not reactivated here.
        foreach (KeyValuePair<int, int> pair in dict)
        {
            mercenItemList[pair.Key - 1].SetData(pair.Value);
        }

        for (int i = 0; i < mercenItemList.Count; i++)
        {
            if (dict.ContainsKey(i + 1) && dict[i + 1] != 0)
            {
                mercenItemList[i].SetData(dict[i + 1]);
            }
            else
            {
                mercenItemList[i].SetData(null);
                mercenItemList[i].gameObject.SetActive(false);
            }
        }
        cameraPostionTable.Reposition();
        // Once the table is laid out, the camera starts on the god object.
        ChangeCameraPostion(2, null);
    }

    private void ChangeCameraPostion(int _type, MercenSimpleItem _mercenItem)
    {
        // A mercenary target without data is ignored. For any type other than 1 or 2, the arrow
        // keeps its parent but is still moved, and null data is passed on.
        if (_type == 1 && _mercenItem.data == null) return;

        if (_type == 1) spriteCamerArrow.transform.parent = _mercenItem.transform;
        else if (_type == 2) spriteCamerArrow.transform.parent = godObj.transform;
        
        spriteCamerArrow.transform.localPosition = new Vector3(75, 0, 0);

        HKMercenBaseData _data = null;
        if (_type == 1)
        {
            _data = _mercenItem.data;
        }

        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeCameraPostion(_type,_data);
    }

    public void SetHP(HKSpriteL spritel)
    {
        playerHpBar.Init(spritel);
    }

    /// <summary>
    /// 截取新手引导
    /// </summary>
    /// <param name="_baseData"></param>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }

    /// <summary>
    /// 结束新手引导
    /// </summary>
    public void GuideClear()
    {
        
    }
}
