/*
 * Shows a single list of players who can be invited. Its back button and masks close it through
 * HKHeroListManager, and clicking a player not yet invited sends an invite.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKHeroListWindow : HKUIWindowBase
{
    public UIButton backBtn;
    public AdvenceListContent m_wrap;
    public UISlider m_slider;
    public UILabel labelNoHero;
    public GameObject hideLine;
    public GameObject rightMask;
    private List<HKHeroItemModel> cacheItemList = new List<HKHeroItemModel>();
    private void Awake()
    {
        // Handlers are hooked in Awake, so they exist before SetData is first called on a fresh
        // window.
        EventDelegate.Add(this.backBtn.onClick, new EventDelegate.Callback(this.OnBtnClick));
        UIEventListener.Get(this.hideLine).onClick += new UIEventListener.VoidDelegate(this.OnMaskClick);
        UIEventListener.Get(this.rightMask).onClick += new UIEventListener.VoidDelegate(this.OnMaskClick);
        this.m_wrap.onItemClick += new AdvenceListContent.OnItemClickDelegate(this.OnItemClick);
    }
    private void OnBtnClick()
    {
        UIButton current = UIButton.current;
        if (current == this.backBtn)
        {
        }
        this.OnMaskClick(null);
    }
    private void OnMaskClick(GameObject go)
    {
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().CloseHeroListWindow();
    }
    /// <summary>
    /// Sets the empty-list message first, then fills the list with the models as plain objects.
    /// </summary>
    public void SetData(List<HKHeroItemModel> _dataList)
    {
        this.SetLabelNoHero(_dataList);
        this.m_wrap.setData(_dataList.ConvertAll<object>((HKHeroItemModel l) => l));
    }
    private void OnItemClick(BaseListItem _baseItem)
    {
        HKHeroItem heroItem = _baseItem as HKHeroItem;
        if (heroItem.model.haveInvited)
        {
            return;
        }
        HKAudio.Play("Sound_UI_Item_Selected", 1f);
        HKRequestManager.getInstance().TeamSendInvite(heroItem.model.heroId);
        heroItem.ChangeInviteState();
    }
    /// <summary>
    /// Shown only for an empty list. Team type 1 gets the friend message, and every other type gets
    /// the guild member message.
    /// </summary>
    private void SetLabelNoHero(List<HKHeroItemModel> _dataList)
    {
        this.labelNoHero.gameObject.SetActive(_dataList.Count == 0);
        if (_dataList.Count == 0)
        {
            if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 1)
            {
                this.labelNoHero.text = "暂无可邀请的好友";
                return;
            }
            this.labelNoHero.text = "暂无可邀请的公会成员";
        }
    }
}
