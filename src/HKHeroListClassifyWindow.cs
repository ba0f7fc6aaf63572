/*
 * Shows a column of category rows and, for the chosen category, a scrolling list of players who
 * can be invited to a team. Picking a category clears the list and asks the server for that
 * category's invite list. The server's reply arrives later through SetData, which drops it unless
 * it matches the current category. Clicking a player sends one invite. The back button and both
 * mask areas close the window through HKHeroListManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One category row: typeId is the category it stands for, and spriteSelected is shown only while
/// the row is the current choice.
/// </summary>
public class HKCallssifyItem : MonoBehaviour
{
    public int typeId;
    public UILabel labeltxt;
    public UISprite spriteSelected;

    public void SetData(int _typeId, string _str)
    {
        this.typeId = _typeId;
        this.labeltxt.text = _str;
    }
    public void ChangeSelected(bool _isSelected)
    {
        this.spriteSelected.gameObject.SetActive(_isSelected);
    }
}
public class HKHeroListClassifyWindow : HKUIWindowBase
{
    public UIButton backBtn;
    public UITable callssifyTable;
    public GameObject callssifyItemPrefab;
    public AdvenceListContent m_wrap;
    public UILabel labelNoHero;
    public GameObject hideLine;
    public GameObject rightMask;
    /// <summary>
    /// Rows are pooled across SetTypeData calls; surplus rows are hidden and kept, never destroyed.
    /// </summary>
    private List<HKCallssifyItem> itemList = new List<HKCallssifyItem>();
    /// <summary>
    /// Starts at -1 so the first category picked always passes the same-category guard in
    /// OnCallssifyClick.
    /// </summary>
    private int currCallssify = -1;
    private void Start()
    {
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
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().CloseClassifyHeroListWindow();
    }
    /// <summary>
    /// Reuses pooled rows by index and instantiates new ones only when the pool is too short, then
    /// selects the first row's category.
    /// </summary>
    public void SetTypeData(int[] _typeList, int selectedId)
    {
        HKCallssifyItem result = null;
        int i = 0;
        int typeCount = _typeList.Length;
        while (i < typeCount)
        {
            HKCallssifyItem callssifyItem;
            if (this.itemList.Count > i)
            {
                callssifyItem = this.itemList[i];
            }
            else
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(this.callssifyItemPrefab);
                callssifyItem = gameObject.GetComponent<HKCallssifyItem>();
                // New rows are parented under the table with neutral position and scale so the
                // table's layout decides where they sit.
                callssifyItem.transform.parent = this.callssifyTable.transform;
                callssifyItem.transform.localPosition = Vector3.zero;
                callssifyItem.transform.localScale = Vector3.one;
                UIEventListener.Get(callssifyItem.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCallssifyClick);
                this.itemList.Add(callssifyItem);
            }
            callssifyItem.gameObject.SetActive(true);
            callssifyItem.name = i.ToString();
            // The row label is looked up by type id in the shared HeroListClassifyList, not by
            // index.
            callssifyItem.SetData(_typeList[i], HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().HeroListClassifyList[_typeList[i]]);
            if (null == result)
            {
                result = callssifyItem;
            }
            i++;
        }
        // If the first category is already current, OnCallssifyClick returns early and no new
        // request is made.
        this.OnCallssifyClick(result.gameObject);
        // Hides pooled rows past the new count, e.g. 4 pooled rows and 2 types hide rows 2 and 3.
        if (this.itemList.Count > _typeList.Length)
        {
            int j = _typeList.Length;
            int count = this.itemList.Count;
            while (j < count)
            {
                this.itemList[j].gameObject.SetActive(false);
                j++;
            }
        }
        // Lays the table out again once rows have been shown or hidden.
        this.callssifyTable.Reposition();
    }
    private void OnCallssifyClick(GameObject go)
    {
        HKCallssifyItem clickedItem = go.GetComponent<HKCallssifyItem>();
        // Clicking the already selected category does nothing, so its list is not fetched twice.
        if (this.currCallssify == clickedItem.typeId)
        {
            return;
        }
        this.currCallssify = clickedItem.typeId;
        for (int i = 0; i < this.itemList.Count; i++)
        {
            this.itemList[i].ChangeSelected(false);
        }
        clickedItem.ChangeSelected(true);
        this.labelNoHero.gameObject.SetActive(false);
        // Empties the list at once so the previous category's players do not show while the new
        // request is pending.
        this.m_wrap.setData(new List<object>());
        // Category 2 needs a guild; without one the "no guild" message is shown and no request is
        // sent.
        if (this.currCallssify == 2 && !HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            this.SetLabelNoHero(null);
            return;
        }
        HKRequestManager.getInstance().TeamClassifyInviteList(this.currCallssify);
    }
    /// <summary>
    /// Replies for a category other than the current one are dropped, so a slow reply cannot
    /// overwrite a newer choice.
    /// </summary>
    public void SetData(int _callssifyId, List<HKHeroItemModel> _dataList)
    {
        if (this.currCallssify != _callssifyId)
        {
            return;
        }
        this.SetLabelNoHero(_dataList);
        this.m_wrap.setData(_dataList.ConvertAll<object>((HKHeroItemModel l) => l));
    }
    /// <summary>
    /// Players already invited are ignored; otherwise this plays a sound, sends the invite by
    /// heroId and marks the row as invited.
    /// </summary>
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
    /// Treats a null list the same as an empty one. The message depends on the category, and
    /// category 2 also depends on guild membership. Any other id leaves the label's earlier text in
    /// place.
    /// </summary>
    private void SetLabelNoHero(List<HKHeroItemModel> _dataList)
    {
        bool isEmpty = _dataList == null || _dataList.Count == 0;
        this.labelNoHero.gameObject.SetActive(isEmpty);
        if (!isEmpty)
        {
            return;
        }
        switch (this.currCallssify)
        {
            case 1:
                this.labelNoHero.text = "暂无可邀请的好友";
                return;
            case 2:
                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
                {
                    this.labelNoHero.text = "暂无可邀请的公会成员";
                    return;
                }
                this.labelNoHero.text = "您还没有公会";
                return;
            case 3:
                this.labelNoHero.text = "暂无可邀请的最近联系人";
                return;
            case 4:
                this.labelNoHero.text = "暂无可邀请的玩家";
                return;
            default:
                return;
        }
    }
}
