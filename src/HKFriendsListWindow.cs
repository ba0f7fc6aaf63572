/*
 * Runs the friends window and its three tabs: friends, blocked players and friend requests. A tab
 * click stores the chosen tabStyle and asks for that tab's data. RefreshData then redraws the tab
 * highlights, the bottom bar and the scrolling list from the HKFriendsListDataManager singleton.
 * currSelectTab and lastTab are shared by OnTabChange, OnOpen and RefreshData; lastTab keeps the
 * tab last drawn, so reopening returns to it and refreshing the same tab keeps the scroll
 * position. Clicking a row moves one shared highlight onto it and opens a target-action menu whose
 * actions depend on the current tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 好友列表界面
/// </summary>
public class HKFriendsListWindow : HKUIWindowBase
{
    public UILabel titleLabel;

    public UIButton closeBtn;

    /// <summary>
    /// RefreshData fills this list and saves its index across same-tab refreshes. Its onItemClick
    /// drives OnItemClick.
    /// </summary>
    public AdvenceListContent scrollContent;

    /// <summary>
    /// One highlight sprite serves every row. It is moved onto the clicked row, so there is at most
    /// one visible selection.
    /// </summary>
    public UISprite itemSelectSp;

    public GameObject friendTab;

    public GameObject forbiddenTab;

    public GameObject makingFriendTab;

	/// <summary>
	/// Red-dot marker on the request tab. It shows while the data manager's makingFriendTipList has
	/// entries and is hidden once the request tab is drawn.
	/// </summary>
	public UISprite makingFriendTipSp;

    public HKPlayerSearchDialog searchDialog;

    public HKPlayerFilterDialog playerFilterDialog;

    /// <summary>
    /// Handed to the action menu window in OnItemClick together with the clicked row's data.
    /// </summary>
    public Transform lockTargetContainer;

    /// <summary>
    /// Each tab has its own bottom bar with its own empty label and counters. UpdateBottomData
    /// shows only the bar that matches tabStyle.
    /// </summary>
    public GameObject bottom_friendsList;
    public UILabel firendListEmptyLabel;
    public UIButton searchFriendBtn;
    public UIButton autoSearchFriendBtn;
    public UIButton getSpBtn;
    public UILabel friendCountLabel;
    public UILabel spCountLabel;
    public GameObject bottom_forbidden;
    public UILabel forbiddenListEmptyLabel;
    public UIButton searchForbiddenBtn;
    public UILabel forbiddenCountLabel;
    public GameObject bottom_makingFriend;
    public UILabel makingFriendListEmptyLabel;

    public GameObject animGo1;
    public GameObject animGo2;

    /// <summary>
    /// Tab picked by the latest click. OnTabChange sets it before that tab's data is shown, and
    /// RefreshData compares it with lastTab.
    /// </summary>
    private GameObject currSelectTab;
    private HKFriendItem currentItem;

    /// <summary>
    /// Tab last drawn by RefreshData. It stays null until the first refresh, so the first OnOpen
    /// falls back to the friends tab.
    /// </summary>
    private GameObject lastTab = null;

    [HideInInspector]
    public HKFriendVo.Tab_Style tabStyle;


    private void Awake()
    {
        // All three tabs share one handler, which tells them apart by comparing the clicked
        // object.
        UIEventListener.Get(friendTab.gameObject).onClick += OnTabClick;
        UIEventListener.Get(forbiddenTab.gameObject).onClick += OnTabClick;
        UIEventListener.Get(makingFriendTab.gameObject).onClick += OnTabClick;

        // These buttons share OnBtnClick, which identifies the pressed one through
        // UIButton.current.
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
        EventDelegate.Add(searchFriendBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoSearchFriendBtn.onClick, OnBtnClick);
        EventDelegate.Add(getSpBtn.onClick, OnBtnClick);
        EventDelegate.Add(searchForbiddenBtn.onClick, OnBtnClick);

        scrollContent.onItemClick += OnItemClick;

        searchDialog.gameObject.SetActive(false);
        playerFilterDialog.gameObject.SetActive(false);

        itemSelectSp.enabled = false;

        // Each time the window wakes, both decorations start turned and tween back to zero
        // rotation over half a second after a 0.2 second delay.
        animGo1.transform.localRotation = Quaternion.EulerAngles(0,0,-180);
        TweenRotation anim1 = TweenRotation.Begin(animGo1, 0.5f, Quaternion.Euler(Vector3.zero));
        anim1.delay = 0.2f;
        anim1.method = UITweener.Method.Linear;

        animGo2.transform.localRotation = Quaternion.EulerAngles(0,0,-180);
        TweenRotation anim = TweenRotation.Begin(animGo2, 0.5f, Quaternion.Euler(Vector3.zero));
        anim.delay = 0.2f;
        anim.method = UITweener.Method.Linear;

        // Sets the red dot from pending request tips before any tab has been drawn.
        makingFriendTipSp.enabled = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().makingFriendTipList.Count > 0;
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Going through OnTabClick also plays the click sound and sends a new data request, even
        // when the window reopens on the same tab.
        if (lastTab == null)
        {
            OnTabClick(friendTab);
        }
        else
        {
            OnTabClick(lastTab);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    private void OnBtnClick()
    {
        // UIButton.current is the button whose onClick is running, so it only holds the pressed
        // button inside this callback.
        UIButton btn = UIButton.current;
        if (btn == closeBtn)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FriendsListsWindow);
        }
        else if (btn == searchFriendBtn)
        {
            HKDebug.Log("查找好友", "g", "HKDEBUG");
            searchDialog.Open(HKPlayerSearchDialog.SearchPlayerType.MakingFriend);
        }
        else if (btn == autoSearchFriendBtn)
        {
            HKDebug.Log("一键添加", "g", "HKDEBUG");
            // The recommended-player dialog opens at once, still showing the rows it last held.
            // SetAutoMakingFriendData refills it through the dialog's SetData.
            HKRequestManager.getInstance().ReqAutoMakingFriendList();
            playerFilterDialog.Open();
        }
        else if (btn == getSpBtn)
        {
            HKDebug.Log("领取体力", "g", "HKDEBUG");
            HKRequestManager.getInstance().ReqFriendsListGetSp();
        }
        else if (btn == searchForbiddenBtn)
        {
            HKDebug.Log("屏蔽指定好友", "g", "HKDEBUG");
            searchDialog.Open(HKPlayerSearchDialog.SearchPlayerType.Forbidden);
        }
    }

    private void OnTabClick(GameObject go)
    {
        HKAudio.Play("Sound_UI_Button_Commond", 1.0f);
        OnTabChange(go);
    }

    private void OnTabChange(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // An object that matches no tab leaves tabStyle unchanged but still becomes currSelectTab.
        if (go == friendTab)
        {
            tabStyle = HKFriendVo.Tab_Style.Friend;
        }
        else if (go == forbiddenTab)
        {
            tabStyle = HKFriendVo.Tab_Style.Forbidden;
        }
        else if (go == makingFriendTab)
        {
            tabStyle = HKFriendVo.Tab_Style.MakingFriends;
        }

        currSelectTab = go;

        // Only records the tab and asks for its data. The highlight, bottom bar and list change
        // later in RefreshData, so the old tab's view stays until then.
        HKRequestManager.getInstance().ReqFriendsListDataByTab((byte)tabStyle);
    }

    /// <summary>
    /// Same check as in Awake. It is public so the red dot can be updated while the window is open.
    /// </summary>
    public void CheckMakingFrinedTip()
    {
        makingFriendTipSp.enabled = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().makingFriendTipList.Count > 0;
    }

    public void RefreshData()
    {
        // animEnd becomes true only when the tab differs from the one last drawn. In that case the
        // old scroll position is not restored.
        bool animEnd = false;

        if (currSelectTab != null && lastTab != currSelectTab)
        {
            animEnd = true;

            // 刷新签下
            switch (this.tabStyle)
            {
                // currSelectTab is rebuilt from tabStyle, so the highlighted tab always matches
                // the style whose list is loaded below.
                case HKFriendVo.Tab_Style.Friend:
                    currSelectTab = friendTab;
                    break;
                case HKFriendVo.Tab_Style.Forbidden:
                    currSelectTab = forbiddenTab;
                    break;
                case HKFriendVo.Tab_Style.MakingFriends:
                    currSelectTab = makingFriendTab;
                    // Drawing the request tab marks the requests as seen: the red dot is hidden,
                    // the tip list is emptied and the city manager re-checks its friends tip.
                    makingFriendTipSp.enabled = false;
                    HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().makingFriendTipList.Clear();
                    HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckFriendsListTip();
                    break;
                default:
                    break;
            }
            // Storing the drawn tab here makes a later refresh of the same tab skip this block.
            lastTab = currSelectTab;

            // 下
            if (currSelectTab != friendTab)
            {
                // Every tab needs children named selected_bg, back_bg and Label. FindChild returns
                // null for a missing child, and the gameObject access then throws.
                friendTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
                friendTab.transform.FindChild("back_bg").gameObject.SetActive(true);
                friendTab.transform.FindChild("Label").gameObject.SetActive(false);
            }
            if (currSelectTab != forbiddenTab)
            {
                forbiddenTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
                forbiddenTab.transform.FindChild("back_bg").gameObject.SetActive(true);
                forbiddenTab.transform.FindChild("Label").gameObject.SetActive(false);
            }
            if (currSelectTab != makingFriendTab)
            {
                makingFriendTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
                makingFriendTab.transform.FindChild("back_bg").gameObject.SetActive(true);
                makingFriendTab.transform.FindChild("Label").gameObject.SetActive(false);
            }
            
            // 签
            currSelectTab.transform.FindChild("selected_bg").gameObject.SetActive(true);
            currSelectTab.transform.FindChild("back_bg").gameObject.SetActive(false);
            currSelectTab.transform.FindChild("Label").gameObject.SetActive(true);
        }

        // Runs on every refresh, so the counters and the sp button update even when the tab is
        // unchanged.
        UpdateBottomData();

        // The rows are rebuilt, so the highlight from the old list is hidden until a row is
        // clicked again.
        itemSelectSp.enabled = false;

        List<HKFriendVo> voList = null;
        switch (this.tabStyle)
        {
            case HKFriendVo.Tab_Style.Friend:
                voList = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().GetFriendsList();
                // Each tab shows its own empty-list label only when its list has no entries.
                firendListEmptyLabel.enabled = voList.Count == 0;
                break;
            case HKFriendVo.Tab_Style.Forbidden:
                voList = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().GetFrobiddenList();
                forbiddenListEmptyLabel.enabled = voList.Count == 0;
                break;
            case HKFriendVo.Tab_Style.MakingFriends:
                voList = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().GetMakingFriends();
                makingFriendListEmptyLabel.enabled = voList.Count == 0;
                break;
            default:
                break;
        }

        // Each OrderByDescending re-sorts the whole list and LINQ's ordering is stable, so the
        // last key applied is the primary one. Rows end up ordered by onLine, then last_time, then
        // player_level, then player_gs, all descending. Example: two online players with equal
        // last_time are ordered higher level first.
        voList = voList.OrderByDescending(l => l.player_gs).OrderByDescending(l => l.player_level).OrderByDescending(l => l.last_time).OrderByDescending(l => l.onLine).ToList();

        // Saved before setData replaces the rows, so a same-tab refresh can return to it.
        int oldIndex = scrollContent.index;

        // 装载数据
        List<System.Object> datas = new List<System.Object>();
        for (int i = 0; i < voList.Count; i++)
        {
            // Each row's data object gets the current tab, so the row and the action menu know
            // which list it came from.
            voList[i].tabStyle = this.tabStyle;
            datas.Add(voList[i]);
        }
        scrollContent.setData(datas);




        // After a tab switch the saved index belongs to another list, so no restore is queued. On
        // a same-tab refresh, the onReady callback puts the list back at oldIndex.
        if (animEnd)
        {            
            scrollContent.onReady = null;
        }
        else
        {
            scrollContent.onReady = () =>
            {
                scrollContent.index = oldIndex;
            };
        }
    }
    
    /// <summary>
    /// Sets the title and counters for tabStyle and picks its bottom bar. The checks below hide
    /// every other bar, and if tabStyle matches no case all three bars end up hidden.
    /// </summary>
    public void UpdateBottomData()
    {
        GameObject bottom = null;

        switch (this.tabStyle)
        {
            case HKFriendVo.Tab_Style.Friend:
                titleLabel.text = "好友列表";
                bottom = bottom_friendsList;

                // The sp button is disabled while receive_sp is 0. The counter strings use NGUI
                // colour tags: [rrggbb] starts a colour and [-] closes the most recent one.
                getSpBtn.isEnabled = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().receive_sp != 0;
                spCountLabel.text = string.Format("[7eadb8]当前可领取:          [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]", HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().receive_sp,HKGameParam.social_sp_limit);
                friendCountLabel.text = string.Format("[7eadb8]好友数量: [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]", HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().friendsDict.Count, HKGameParam.social_friend_limit);
                break;
            case HKFriendVo.Tab_Style.Forbidden:
                titleLabel.text = "屏蔽列表";
                bottom = bottom_forbidden;

                forbiddenCountLabel.text = string.Format("[7eadb8]屏蔽数量: [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]", HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().forbiddenDict.Count, HKGameParam.social_blacklist_limit);
                break;
            case HKFriendVo.Tab_Style.MakingFriends:
                titleLabel.text = "好友申请";
                bottom = bottom_makingFriend;
                break;
            default:
                break;
        }

        // Hides bars one by one rather than all at once, so the chosen bar is never switched off
        // before being shown.
        if (bottom != bottom_forbidden)
        {
            bottom_forbidden.SetActive(false);
        }
        if (bottom != bottom_friendsList)
        {
            bottom_friendsList.SetActive(false);
        }
        if (bottom != bottom_makingFriend)
        {
            bottom_makingFriend.SetActive(false);
        }
        if (bottom != null)
        {
            bottom.SetActive(true);
        }
    }

    private void OnItemClick(BaseListItem _item)
    {
        if (currentItem != null)
        {
            itemSelectSp.enabled = false;
        }

        // The cast assumes every row in scrollContent is an HKFriendItem; any other row type
        // throws here.
        currentItem = (HKFriendItem)_item;

        HKDebug.Log("FriendItemClick:" + currentItem.voData.player_name + "_" + currentItem.voData.player_id, "g", "HKDEBUG");

        // The shared sprite copies the row's local position, so it lines up only while the sprite
        // and the rows share the same parent space.
        itemSelectSp.transform.localPosition = _item.transform.localPosition;
        itemSelectSp.enabled = true;

        HKLockTargetMenuWindow lockTargetMenuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKLockTargetMenuWindow>(HKUIDefine.WindowType.LockTargetMenuWindow);
        // If no menu window comes back, the row stays highlighted but no actions are offered.
        if (lockTargetMenuWindow != null)
        {
            List<LockTargetMenuAction> actionList = new List<LockTargetMenuAction>();

            switch (this.tabStyle)
            {
                case HKFriendVo.Tab_Style.Friend:
                    actionList.Add(LockTargetMenuAction.LookTarget);

                    // On the friends tab, the add-or-delete choice follows the data manager's
                    // current friend data for this player id, not the tab alone.
                    if (!HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(currentItem.voData.player_id))
                    {
                        actionList.Add(LockTargetMenuAction.MakingFriend);
                    }
                    else
                    {
                        actionList.Add(LockTargetMenuAction.DeleteFriend);
                    }
                    
                    actionList.Add(LockTargetMenuAction.SendMsg);

                    // 招募
                    if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit())
                    {
                        actionList.Add(LockTargetMenuAction.GuildInvite);
                    }

                    actionList.Add(LockTargetMenuAction.Forbidden);
                    break;
                case HKFriendVo.Tab_Style.Forbidden:
                    // A blocked player can only be viewed or sent a friend request from this menu.
                    actionList.Add(LockTargetMenuAction.LookTarget);
                    actionList.Add(LockTargetMenuAction.MakingFriend);
                    break;
                case HKFriendVo.Tab_Style.MakingFriends:
                    actionList.Add(LockTargetMenuAction.LookTarget);
                    actionList.Add(LockTargetMenuAction.SendMsg);

                    // 招募
                    if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit())
                    {
                        actionList.Add(LockTargetMenuAction.GuildInvite);
                    }

                    actionList.Add(LockTargetMenuAction.Forbidden);
                    break;
                default:
                    break;
            }


            // The menu receives this window's type in a close list together with the row data and
            // the chosen actions.
            List<HKUIDefine.WindowType> doCloseList = new List<HKUIDefine.WindowType>();
            doCloseList.Add(HKUIDefine.WindowType.FriendsListsWindow);

            lockTargetMenuWindow.SetData(lockTargetContainer,currentItem.voData, actionList, doCloseList);
        }
    }

    /// <summary>
    /// Forwards the recommended list to the filter dialog, which opens itself if it is hidden.
    /// </summary>
    public void SetAutoMakingFriendData(List<HKFriendVo> _dataList)
    {
        playerFilterDialog.SetData(_dataList);
    }

}
