/*
 * Shows the current guild's header (icon, name, level, ID, notice), its member list and the leave
 * or dissolve action, reading guild state from the HKGuildNetData singleton. SetData fills a
 * pooled list of HKGuildDetailItem rows from member models, and the On...Back methods patch those
 * rows in place after a remove or place change instead of rebuilding the list. Row clicks drive
 * two pieces of shared state: the highlighted row (currItem) and the last row tween (currPlayTween
 * with doubleClick). CloseWin and OpenWin reset that state, so a closed and reopened window starts
 * with nothing selected or expanded. Per-row events for remove, detail, place change and add
 * friend turn into dialogs, tip windows or requests.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKGuildDetailsWindow : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelId;
    public UILabel labelNum;
    public UILabel labelOnlineNum;
    public UILabel labelNotice;
    public UIButton btnChangeNotice;
    public UIButton extiGuild;
    public UILabel btnExitLabel;
    public UITable table;
    public UISlider m_slider;
    /// <summary>
    /// Highlighted row; null when none. Clicking the same row again clears it, and CloseWin clears
    /// it too.
    /// </summary>
    private HKGuildDetailItem currItem;
    public HKGuildChangePlaceTips guildChangeTipsObj;
    public HKGuildChangeIconTips guildChangeIconTips;
    public HKGuildChangeNoticeTips guildChangeNoticeTips;

    /// <summary>
    /// Row pool: it grows to the largest member count seen and never shrinks; rows past the current
    /// count are only deactivated.
    /// </summary>
    private List<HKGuildDetailItem> itemList = new List<HKGuildDetailItem>();
    /// <summary>
    /// After SetData, modelList and guildItemModelList both reference the list passed in, so a
    /// Remove on modelList also changes guildItemModelList and the caller's list.
    /// </summary>
    private List<GuildManageItemModel> modelList = new List<GuildManageItemModel>();
    private List<GuildManageItemModel> guildItemModelList = new List<GuildManageItemModel>();

    //上一个点击对象
    private UIPlayTween currPlayTween;
    //上一个点击是否已经缩放，缩放时再点击无效果然后值复位
    private bool doubleClick;

    void Start()
    {
        // Both buttons share OnBtnClick, which tells them apart through UIButton.current.
        EventDelegate.Add(extiGuild.onClick, OnBtnClick);
        EventDelegate.Add(btnChangeNotice.onClick, OnBtnClick);
        UIEventListener.Get(spriteIcon.gameObject).onClick += OnObjClick;
        ShowMessForOnEnable();
    }

    public void OpenWin()
    {
        // Passing false hides and forgets the tween left open by the previous session before the
        // new data is shown.
        ResetPlayTween(false);
        // Only the request is issued here; the rows themselves are filled by SetData.
        HKRequestManager.getInstance().GuildGetMemberList();
        ShowMessForOnEnable();
        ShowBtnState();
    }

    //关闭窗口重置动画值
    public void CloseWin()
    {
        // Dropping the selection here means a reopened window starts with no highlighted row.
        currItem = null;
        ResetPlayTween(true);
    }

    /*bool isOnDisable第一个参数为ture表示窗口关闭，false表示窗口开启
     * 目的是为了关闭窗口时再打开窗口，还是显示关闭时的状态
     * */
    public void ResetPlayTween(bool isOnDisable)
    {
        if (isOnDisable)
        {
            // On close, an expanded row (doubleClick false) has its scale and color tweens snapped
            // to the start by zeroing their duration; the open branch later restores 0.5. A row
            // already collapsed by a second click is left alone.
            if (currPlayTween != null && !doubleClick)
            {
                currPlayTween.tweenTarget.GetComponent<TweenScale>().duration = 0f;
                currPlayTween.tweenTarget.GetComponent<TweenScale>().ResetToBeginning();
                currPlayTween.tweenTarget.GetComponent<TweenColor>().duration = 0f;
                currPlayTween.tweenTarget.GetComponent<TweenColor>().ResetToBeginning();
            }
        }
        else
        {
            if (currPlayTween != null)
            {
                // On open, the tween target is hidden, both durations go back to 0.5 and tracking
                // is cleared, so the next click starts fresh.
                currPlayTween.tweenTarget.SetActive(false);
                currPlayTween.tweenTarget.GetComponent<TweenScale>().duration = 0.5f;
                currPlayTween.tweenTarget.GetComponent<TweenColor>().duration = 0.5f;
                currPlayTween = null;
                doubleClick = false;
            }
        }
    }

    private void ShowBtnState()
    {
        int place = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place;
        btnChangeNotice.gameObject.SetActive(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsChangeGuildNotice());
        spriteIcon.GetComponent<BoxCollider2D>().enabled = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsChangeGuildIcon();
        // Place 0 gets the dissolve label and every other place the leave label, matching the
        // dialog chosen in OnBtnClick.
        btnExitLabel.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place == 0 ? "解散" : "退会";
    }

    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == btnChangeNotice)
        {
            guildChangeNoticeTips.gameObject.SetActive(true);
            guildChangeNoticeTips.OpenWin();
        }
        else if (btn == extiGuild)
        {
            // Place 0 asks whether to dissolve the guild, any other place whether to leave; the
            // matching static callback sends its request only on a yes answer.
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place == 0)
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callback, "您是否要解散公会", null);
            }
            else
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callbackExit, "您是否要退出公会", null);
            }
        }
    }

    private void OnObjClick(GameObject go)
    {
        // ShowBtnState enables the icon's collider only when IsChangeGuildIcon allows it, so this
        // click follows that check.
        if (go == spriteIcon.gameObject)
        {
            guildChangeIconTips.gameObject.SetActive(true);
            guildChangeIconTips.OpenWin();
        }
    }

    //解散公会
    private static void callback(bool isYes, object param)
    {
        if (isYes)
        {
            HKRequestManager.getInstance().GuildDissolution();
        }
    }

    private static void callbackExit(bool isYes, object param)
    {
        if (isYes)
        {
            HKRequestManager.getInstance().GuildExit();
        }
    }

    public void ShowMessForOnEnable()
    {
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetCurrGuildIcon());
        labelName.text = string.Format("[7eadb8]{0}[-]     [7eadb8]Lv.[c7e8ef]{1}[-]", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildName, HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade);
        labelId.text = string.Format("[7eadb8]{0}ID:[-] [c7e8ef]{1}[-]", "公会", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId);
        SetGuildNotice();
    }

    public void SetData(List<GuildManageItemModel> _list)
    {
        modelList = _list;
        int onlineNum = 0;
        guildItemModelList = _list;
        HKGuildDetailItem item;
        GameObject obj;

        // Rows are reused by index and only created when the pool is shorter than the list: with 5
        // pooled rows, 3 members reuse rows 0-2 and hide rows 3-4, while 7 members reuse all 5 and
        // load 2 more.
        int num = _list.Count;
        for (int i = 0; i < num; i++)
        {
            if (itemList.Count > i)
            {
                item = itemList[i];
                item.gameObject.SetActive(true);
            }
            else
            {
                // A new row is loaded from the prefab, parented under the table with zero position
                // and unit scale, and wired to the row events once; reused rows keep their
                // existing subscriptions, so no handler is added twice.
                obj = HKResLoad.GetInstance().Load("GuildDetailItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Guild", true) as GameObject;
                item = obj.GetComponent<HKGuildDetailItem>();
                item.transform.parent = table.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                item.OnRemoveClick += OnRemoveClick;
                item.OnShowDetailClick += OnShowDetailClick;
                item.OnChangePlaceClick += OnChangePlaceClick;
                item.OnAddFriendClick += OnAddFriendClick;
                UIEventListener.Get(obj).onClick += OnItemClick;
                itemList.Add(item);
            }
            // The row's name is its index in the current list.
            item.name = i.ToString();
            item.SetData(_list[i]);
            if (_list[i].isOnline)
            {
                onlineNum++;
            }
        }
        if (itemList.Count > _list.Count)
        {
            for (int j = _list.Count, jj = itemList.Count; j < jj; j++)
            {
                itemList[j].gameObject.SetActive(false);
            }
        }
        // The table is laid out again for the active rows, and the slider goes back to 0.
        table.Reposition();
        m_slider.value = 0;
        ShowNum();
    }

    public void ShowNum()
    {
        // Capacity comes from the guild-up table row for the current grade, e.g. 12 members with a
        // cap of 30 shows 12 / 30. The online count is recounted here from isOnline.
        Table_GuildUpModel _model = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade);
        labelNum.text = string.Format("[c7e8ef]{0}[27dcd6] / [-]{1}", modelList.Count, _model.max_member_number);
        labelOnlineNum.text = string.Format("{0} {1}", modelList.Where(l => l.isOnline).Count(), "人");
    }

    private void OnItemClick(GameObject go)
    {
        HKGuildDetailItem _item = go.GetComponent<HKGuildDetailItem>();
        // The previous row is always unhighlighted first; the clicked row is then highlighted
        // unless it already was the selected one (same model id), in which case the selection
        // becomes null.
        if (currItem != null)
        {
            currItem.ChangeSelect(false);
        }
        if (currItem == null || currItem.currModel.id != _item.currModel.id)
        {
            currItem = _item;
            currItem.ChangeSelect(true);
        }
        else
        {
            currItem = null;
        }

        // Tween tracking, traced: clicking A sets currPlayTween=A and doubleClick=false; clicking
        // A again flips doubleClick to true; clicking B then skips reversing A because doubleClick
        // is true, resets it to false and tracks B. Had A been clicked only once, A would be
        // played backwards with Play(false) before B is tracked.
        UIPlayTween _currPlayTween = go.GetComponent<UIPlayTween>();
        //如果没点击过肯定是空，给值就ok
        if (currPlayTween == null)
        {
            doubleClick = false;
            currPlayTween = _currPlayTween;
        }
        else
        {
            //_currPlayTween等于上一个点击的，就直接切换
            if (currPlayTween == _currPlayTween)
            {
                doubleClick = !doubleClick;
            }
            //_currPlayTween不等于上一个点击的 并且上一个点击的也没有点击 让上一个点击的复位，然后给值，然后doubleclick=false
            else if (currPlayTween != _currPlayTween)
            {
                if (!doubleClick)
                {
                    currPlayTween.Play(false);
                }
                doubleClick = false;
            }
            currPlayTween = _currPlayTween;
        }
    }

    public void CloseResetList()
    {
        // Hides every active row; models, selection and tween state are left as they are.
        if (itemList.Count == 0) return;

        HKGuildDetailItem _item;
        for (int i = 0, ii = itemList.Count; i < ii; i++)
        {
            _item = itemList[i];
            if (!_item.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (_item.gameObject.activeInHierarchy)
            {
                _item.gameObject.SetActive(false);
            }
        }
    }

    public void SetGuildNotice()
    {
        // Line breaks are removed so the notice stays on one line for the width check below.
        labelNotice.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildNotice.Replace("\n", string.Empty);
        TweenPosition _tweenPosition = labelNotice.GetComponent<TweenPosition>();
        // Notices at least 920 wide scroll as a marquee: width 1200 moves from x=920 to x=-1200,
        // restarted from the beginning. Narrower notices stop the tween and sit at the origin.
        if (labelNotice.width >= 920)
        {
            _tweenPosition.from = new Vector3(920, 0, 0);
            _tweenPosition.to = new Vector3(0 - labelNotice.width, 0, 0);
            _tweenPosition.enabled = true;
            _tweenPosition.ResetToBeginning();
        }
        else
        {
            _tweenPosition.enabled = false;
            labelNotice.transform.localPosition = Vector3.zero;
        }
    }

    public void ChangeGuildIcon()
    {
        // Refreshes only the icon sprite, with the same lookup as ShowMessForOnEnable.
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetCurrGuildIcon());
    }

    private void OnRemoveClick(GuildManageItemModel _model)
    {
        // The dialog opens only when IsGuildRemoveMember allows removing this member by id and
        // place; the member id travels as the dialog parameter.
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildRemoveMember(_model.id, _model.place))
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callbackRemove, string.Format("是否将{0}踢出公会", _model.MemberName), _model.id);
        }
    }

    private void OnShowDetailClick(int heroId)
    {
        HKRequestManager.getInstance().reqOtherHeroInfoData(heroId);
    }

    //踢人
    private static void callbackRemove(bool isYes, object param)
    {
        if (isYes)
        {
            // param is unboxed to int, so it must be the member id passed in OnRemoveClick.
            HKRequestManager.getInstance().GuildRemoveMember((int)param);
            HKDebug.LogBlue("踢人 会员id为：" + (int)param, "HKDEBUG");
        }
    }

    private void OnChangePlaceClick(GuildManageItemModel _model)
    {
        // The tip window gets the full member list along with the chosen member.
        guildChangeTipsObj.SetData(guildItemModelList, _model);
    }

    private void OnAddFriendClick(GuildManageItemModel _model)
    {
        // The friend request takes a list, here holding just this member's id.
        List<int> idList = new List<int>();
        idList.Add(_model.id);
        HKRequestManager.getInstance().ReqMakingFriendByID(idList);
    }

    public void OnRemoveClickBack(int _id)
    {
        // Hides the first active row whose model id matches, lays the table out again and removes
        // that model from modelList so ShowNum shows the new count. The hidden row stays in
        // itemList for reuse.
        HKGuildDetailItem _item;
        GuildManageItemModel _model = null;
        for (int i = 0, ii = itemList.Count; i < ii; i++)
        {
            _item = itemList[i];
            if (!_item.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (_item.currModel.id == _id)
            {
                _model = _item.currModel;
                _item.gameObject.SetActive(false);
                break;
            }
        }
        table.Reposition();
        modelList.Remove(_model);
        ShowNum();
    }

    public void OnChangePlaceBack(int _heroId, int _place)
    {
        // Sets the new place on each matching active row's model and redraws that row, then
        // reapplies the highlight on the selected row.
        HKGuildDetailItem _item;
        for (int i = 0, ii = itemList.Count; i < ii; i++)
        {
            _item = itemList[i];
            if (!_item.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (_item.currModel.id == _heroId)
            {
                _item.currModel.place = _place;
                _item.SetData(_item.currModel);
            }
        }
        if (null != currItem)
        {
            currItem.ChangeSelect(true);
        }
    }

    public void OnChangeListPlaceBack(int _heroId, int _place)
    {
        // Same place update as OnChangePlaceBack, but every other active row also refreshes its
        // buttons through SetButtonsState, and the selection is not reapplied.
        HKGuildDetailItem _item;
        for (int i = 0, ii = itemList.Count; i < ii; i++)
        {
            _item = itemList[i];
            if (!_item.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (_item.currModel.id == _heroId)
            {
                _item.currModel.place = _place;
                _item.SetData(_item.currModel);
            }
            else
            {
                _item.SetButtonsState();
            }
        }
    }
}
