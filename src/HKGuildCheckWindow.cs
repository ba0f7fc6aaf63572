/*
 * Shows pending guild join applications and lets a manager accept or refuse each one, refuse all
 * at once, or open the join-limit popup. OpenWin starts in the empty state, shows the limit button
 * only when HKGuildNetData allows it, and requests the applicant list. SetData fills the scrolling
 * list from GuildManageItemModel entries and points each row's agree and refuse callbacks at
 * GuildJoin requests with 1 or 0. SetListForManage removes one applicant by id. The same
 * HKGuildCheckLimitTips instance is shared: ShowState and SetGuildLimit refresh the limit label
 * and by default hide that popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKGuildCheckWindow : MonoBehaviour
{
    public GameObject tableWin;
    public AdvenceListContent m_wrap;
    public UISlider m_slider;
    public UIButton btnLimit;
    public UIButton btnRefuse;
    public UITable btnsTable;
    public UILabel Label_NoMember;
    public UILabel label_GuildLimit;
    public HKGuildCheckLimitTips guildCheckLimitTipsObj;
    private List<HKGuildCheckItem> itemList = new List<HKGuildCheckItem>();

    void Start()
    {
        EventDelegate.Add(btnLimit.onClick, OnBtnClick);
        EventDelegate.Add(btnRefuse.onClick, OnBtnClick);
    }

    public void OpenWin()
    {
        ShowState(false);
        btnLimit.gameObject.SetActive(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildSetJoinLimit(false));
        // The table is repositioned after the limit button may have been hidden, so the remaining
        // buttons close the gap.
        btnsTable.Reposition();
        HKRequestManager.getInstance().GuildGetApplyMemberList();
    }

    private void OnBtnClick()
    {
        UIButton curBtn = UIButton.current;
        if (curBtn == btnLimit)
        {
            // Permission is checked again on click; the popup is activated before OpenWin loads
            // its lists and selection.
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildSetJoinLimit())
            {
                guildCheckLimitTipsObj.gameObject.SetActive(true);
                guildCheckLimitTipsObj.OpenWin();
            }
            
        }
        else if (curBtn == btnRefuse)
        {
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit())
                HKRequestManager.getInstance().GuildAllRefuset();
        }
    }

    public void ShowState(bool showWin)
    {
        SetGuildLimit();
        tableWin.gameObject.SetActive(showWin);
        m_slider.gameObject.SetActive(showWin);
        Label_NoMember.gameObject.SetActive(!showWin);
        // Refuse-all is enabled only while there are applicants to refuse.
        CommonTools.SetBtnState(btnRefuse, showWin);
    }

    public void SetData(List<GuildManageItemModel> _list)
    {
        // An empty list shows the no-member label and disables refuse-all.
        ShowState(_list.Count > 0);
        m_wrap.setData(_list.ConvertAll(l => (object)l));
        List<BaseListItem> list = m_wrap.getItemList();
        // Every row is cast to HKGuildCheckItem, and the callbacks are set again after each
        // setData so reused rows also point here.
        foreach (HKGuildCheckItem tListItem in list)
        {
            tListItem.OnAgreeClick = OnAgreeClick;
            tListItem.OnRefuseClick = OnRefuseClick;
        }
    }

    private void OnAgreeClick(GuildManageItemModel model)
    {
        // 1 accepts and 0 refuses the applicant with this model's id.
        HKRequestManager.getInstance().GuildJoin(model.id, 1);
    }
    private void OnRefuseClick(GuildManageItemModel model)
    {
        HKRequestManager.getInstance().GuildJoin(model.id, 0);
    }

    public void SetListForManage(int id)
    {
        List<object> list = m_wrap.GetDataList();
        GuildManageItemModel model = null;
        // Finds the first model with a matching id; entries that are not GuildManageItemModel are
        // skipped.
        for (int i = 0, count = list.Count; i < count; i++)
        {
            GuildManageItemModel item = list[i] as GuildManageItemModel;
            if (item != null && item.id == id)
            {
                model = item;
                break;
            }
        }
        if(model != null)
        {
            // If no entry matches, the list is left as it was.
            list.Remove(model);
            m_wrap.setData(list);
        }
    }

    /// <summary>
    /// The default true also hides the limit popup; pass false to refresh only the label while the
    /// popup stays open.
    /// </summary>
    public void SetGuildLimit(bool closeLimitTipsObj = true)
    {
        label_GuildLimit.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuilJoinLimit();
        if (closeLimitTipsObj)
            guildCheckLimitTipsObj.gameObject.SetActive(false);
    }
}
