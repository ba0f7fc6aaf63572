/*
 * Shows a scrollable list of mercenary-soul donation requests and lets the player donate to a
 * request, collect from one, or post a new one. Opening the window asks the server for the list.
 * The reply and later add, update and delete calls all go through SetData, which re-sorts and
 * rebuilds the list widget and reattaches each row's click callbacks. A request cooldown in
 * seconds is held in daontaionCD. ChangeDonationCD sets it, a repeating invoke of UpdatePassTime
 * counts it down once per second, and the request button checks it before broadcasting.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;

public class HKGuildMercenDonationWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    public AdvenceListContent m_wrap;
    public Transform leftHunContainer;
    public UILabel labelNoMess;
    public HKGuildMercenExpainTips explainTips;
    public UIButton btnRank;
    public UIButton btnExplain;
    public UIButton btnRequestDonation;
    public UILabel labelDonationCD;
    /// <summary>
    /// Seconds left before another request may be posted; zero or below means no cooldown is
    /// running.
    /// </summary>
    public int daontaionCD = 0;
    public UILabel labelFatigueNum;

    #region  生命周期

    public override void OnOpen()
    {
        // The cooldown and fatigue labels stay hidden until ChangeDonationCD and ChangeFatigueNum
        // are called.
        daontaionCD = 0;
        labelDonationCD.gameObject.SetActive(false);
        labelFatigueNum.gameObject.SetActive(false);
        HKRequestManager.getInstance().RequestGuildMercenHunList();
        base.OnOpen();
    }

    public override void OnClose()
    {
        explainTips.gameObject.SetActive(false);
        base.OnClose();
    }

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(m_backButton.onClick, OnButtonClick);
        EventDelegate.Add(btnRank.onClick, OnButtonClick);
        EventDelegate.Add(btnExplain.onClick, OnButtonClick);
        EventDelegate.Add(btnRequestDonation.onClick, OnButtonClick);
    }

    #endregion

    #region  点击事件

    public void OnButtonClick()
    {
        UIButton btn = UIButton.current;

        if (btn == m_backButton)
        {//返回
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseTwoLevelWin(
                HKUIDefine.WindowType.GuildMercenDonationWindow);
        }
        else if (btn == btnRank)
        {//公会排行
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("功能暂未开放，敬请期待！", false);
        }
        else if (btn == btnExplain)
        {
            explainTips.SetData();
        }
        else if (btn == btnRequestDonation)
        {
            // Both checks run before the broadcast, so nothing is sent while a countdown is active
            // or while the player owns no mercenary souls.
            if (daontaionCD > 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("正在冷却中，请稍后再请求", false);
                return;
            }
            if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.Count == 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有拥有佣兵魂", false);
                return;
            }

            object[] param = new object[1] { 2 };
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EVENT_ENUM.mercenGuildShowAll, param);
        }
    }

    #endregion

    #region  服务器数据

    public void SetData(List<GuildMercenDonationItemModel> list)
    {
        if (list.Count > 1)
        {
            int roleId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;
            // Each OrderBy re-sorts the whole sequence and LINQ ordering is stable, so the last
            // call is the primary key and earlier calls only break ties. The resulting order is:
            // rows with donationNum >= needNum first, then the player's own rows, then ascending
            // lastTime, then ascending mercenHunId. Example: two unfilled rows with lastTime 50
            // and 20, where only the first belongs to the player, put the player's row first
            // despite its later time.
            list = list.OrderBy(l => l.mercenHunId).OrderBy(l => l.lastTime)
                .OrderByDescending(l => l.roleId == roleId).OrderByDescending(l => l.donationNum >= l.needNum).ToList<GuildMercenDonationItemModel>();
        }

        labelNoMess.gameObject.SetActive(list.Count == 0);

        m_wrap.setData(list.ConvertAll<System.Object>(l => l));

        var itemList = m_wrap.getItemList();
        // Callbacks are set again after every rebuild, so each displayed row sends its donate
        // click to OnAgreeClick and its receive click to OnRefuseClick.
        for (int i = 0, j = itemList.Count; i < j; i++)
        {
            var item = itemList[i] as HKGuildMercenDonationItem;
            item.OnDonationClick = OnAgreeClick;
            item.OnReceivClick = OnRefuseClick;
        }
    }

    /// <summary>
    /// cd倒计时
    /// </summary>
    /// <param name="cd"></param>
    public void ChangeDonationCD(int cd)
    {
        daontaionCD = cd;

        // The request button's tip flag is on only when no cooldown is running and the player owns
        // at least one mercenary soul.
        btnRequestDonation.GetComponent<HKUIButton>().IsShowTips = cd <= 0 && HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.Count > 0;
        labelDonationCD.gameObject.SetActive(cd > 0);
        // Any running countdown is cancelled first, so repeated calls never stack two invokes that
        // would each decrement daontaionCD.
        StopTime();
        if (cd > 0)
        {
            labelDonationCD.text = CommonTools.GetMinTypeBySecond(cd);
            // The first tick fires at once, and UpdatePassTime shows the value before decrementing
            // it. So cd = 3 shows 3, 2 and 1 on successive seconds, and the label hides on the
            // fourth tick, when the count has reached 0.
            InvokeRepeating("UpdatePassTime", 0f, 1f);
        }

    }

    /// <summary>
    /// 疲劳值
    /// </summary>
    public void ChangeFatigueNum()
    {
        var _value = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildMercenHunFatigueNum;

        // Shows the current value over HKGameParam.gmc_tired_value as an NGUI color-tagged string;
        // the value switches to the first color code once it reaches or passes the cap.
        labelFatigueNum.text = string.Format("[7eadb8]捐赠疲劳值：[{2}]{0}/{1}[-]",
            _value, HKGameParam.gmc_tired_value, _value >= HKGameParam.gmc_tired_value ? "aa1236" : "2fdcd6");

        labelFatigueNum.gameObject.SetActive(true);
    }

    public void UpdateItem(int id)
    {
        List<System.Object> list = m_wrap.GetDataList();
        // Linear search by id: only the first match is refreshed, and an unknown id changes
        // nothing.
        for (int i = 0, j = list.Count; i < j; i++)
        {
            var item = list[i] as GuildMercenDonationItemModel;
            if (item.id == id)
            {
                m_wrap.RefReshItem(item);
                return;
            }
        }
    }

    /// <summary>
    /// 0 删除 1 被抢到 2 过期
    /// </summary>
    /// <param name="id"></param>
    /// <param name="type"></param>
    public void DeleteItem(int id, int type)
    {
        List<System.Object> list = m_wrap.GetDataList();
        GuildMercenDonationItemModel delItem = null;
        bool hasDel = false;
        for (int i = 0, j = list.Count; i < j; i++)
        {
            var item = list[i] as GuildMercenDonationItemModel;
            if (item.id == id)
            {
                hasDel = true;
                delItem = item;
                break;
            }
        }
        // Type 1 calls DonationMercenHunGetReward and type 2 calls ReceiveGuildMercenHunBack for
        // the row's mercenHunId. Type 0 or any other value only removes the row, and an unknown id
        // does nothing.
        if (hasDel && delItem != null)
        {//删除
            if (type == 1)
            {
                HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().DonationMercenHunGetReward(delItem.mercenHunId);
            }
            else if (type == 2)
            {
                HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().ReceiveGuildMercenHunBack(delItem.mercenHunId);
            }
            list.Remove(delItem);

            SetData(list.ConvertAll<GuildMercenDonationItemModel>(l => (GuildMercenDonationItemModel)l));
        }
    }

    public void AddItem(GuildMercenDonationItemModel model)
    {
        List<System.Object> list = m_wrap.GetDataList();
        list.Add(model);

        // The appended row takes its place through SetData's sort rather than staying at the end.
        SetData(list.ConvertAll<GuildMercenDonationItemModel>(l => (GuildMercenDonationItemModel)l));
    }

    void OnAgreeClick(GuildMercenDonationItemModel model)
    {
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().DonationGuildMercenHun(model);
    }

    void OnRefuseClick(GuildMercenDonationItemModel model)
    {
        // Collecting sends only the request id, while donating passes the whole model to
        // HKMercenHunListManager.
        HKRequestManager.getInstance().ReceiveGuildMercenHun(model.id);
    }

    void UpdatePassTime()
    {
        if (daontaionCD > 0)
        {
            labelDonationCD.text = CommonTools.GetMinTypeBySecond(daontaionCD);
            daontaionCD--;
        }
        else if (daontaionCD <= 0)
        {
            // At zero the label hides and the repeating invoke cancels itself.
            labelDonationCD.gameObject.SetActive(false);
            StopTime();
        }
    }
    public void StopTime()
    {
        CancelInvoke("UpdatePassTime");
    }
    #endregion
}
