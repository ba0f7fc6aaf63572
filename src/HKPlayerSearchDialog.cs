/*
 * Single-name dialog that sends a friend request or blocks a player, depending on the mode set by
 * Open. Open records actType and shows only the matching button. OnBtnClick first rejects an empty
 * name with a mode-specific tip, then checks the data manager for duplicates and limits before
 * sending a request by name. Only a request sent without confirmation clears the input and hides
 * the dialog; every early return leaves it open with the name kept.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 搜索玩家对话框
/// </summary>
public class HKPlayerSearchDialog : MonoBehaviour
{
    public enum SearchPlayerType
    {
        MakingFriend,
        Forbidden
    }

    public UILabel titleLabel;
    public UIInput targetNameLabel;
    public UIButton makingFriendBtn;
    public UIButton forbiddenBtn;
	public GameObject bgMask;

    /// <summary>
    /// Set by Open. It picks which empty-name message OnBtnClick shows.
    /// </summary>
    public SearchPlayerType actType;
    
    private void Awake()
    {
        EventDelegate.Add(makingFriendBtn.onClick, OnBtnClick);
        EventDelegate.Add(forbiddenBtn.onClick, OnBtnClick);

        // Clicking the mask hides the dialog without clearing the typed name.
        UIEventListener.Get(bgMask.gameObject).onClick += OnMaskClick;
    }

    private void OnMaskClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;

        // Validation depends on the mode from Open, not on which button was pressed.
        switch (actType)
        {
            case SearchPlayerType.MakingFriend:
                // Only a truly empty string is rejected; a name made only of spaces passes this
                // check.
                if (targetNameLabel.value == string.Empty)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请输入需要添加的玩家名称。");
                    return;
                }
                break;
            case SearchPlayerType.Forbidden:
                if (targetNameLabel.value == string.Empty)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请输入需要屏蔽的玩家名称。");
                    return;
                }
                break;
            default:
                break;
        }

        if (btn == makingFriendBtn)
        {
            HKDebug.Log("好友申请" + targetNameLabel.value, "g", "HKDEBUG");

            // Here the friend check is made by name, unlike the id-based check in the friends
            // window.
            if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(targetNameLabel.value))
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("该玩家已存在于您的好友列表中，无需重复添加。");
                return;
            }

            // The limit is inclusive: with a limit of 50 and 50 friends, no request is sent.
            if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().friendsDict.Count >= HKGameParam.social_friend_limit)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您的好友数量已达上限，无法继续添加");
                return;
            }

            List<string> nameList = new List<string>();
            nameList.Add(targetNameLabel.value);

            // Exist_Forbidden gives -1 when the name is not blocked; otherwise its result is used
            // as the id to unblock.
            int pId = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(targetNameLabel.value);
            if (pId != -1)
            {
                // On confirm, the player is unblocked by id and then the request is sent by name;
                // on cancel nothing is sent. Either way the dialog stays open, because of the
                // return below.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((result, obj) =>
                {
                    if (result)
                    {
                        HKRequestManager.getInstance().ReqDeleteForbiddenById(pId);
                        HKRequestManager.getInstance().ReqMakingFriendByName(nameList);
                    }
                }, "该玩家已存在于您的屏蔽列表中，是否取消屏蔽并发送好友申请？", null, "取   消", "确   认");
                return;
            }

            HKRequestManager.getInstance().ReqMakingFriendByName(nameList);
        }
        else if (btn == forbiddenBtn)
        {
            HKDebug.Log("指定屏蔽" + targetNameLabel.value, "g", "HKDEBUG");

            // A name already in the blocked data is refused with a tip, and the dialog stays open.
            if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(targetNameLabel.value) != -1)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("该玩家已存在于您的屏蔽列表中，无需重复屏蔽。");
                return;
            }

            // Same inclusive limit as for friends, using the blacklist limit and the blocked
            // count.
            if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().forbiddenDict.Count >= HKGameParam.social_blacklist_limit)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("屏蔽数量已达上限，无法继续屏蔽");
                return;
            }

            List<string> nameList = new List<string>();
            nameList.Add(targetNameLabel.value);
            HKRequestManager.getInstance().ReqForbiddenByName(nameList);
        }

        // Reached only after a request was sent, so the next Open starts with an empty field.
        targetNameLabel.value = string.Empty;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be called before any button is used, since it sets actType and shows only the button
    /// for that mode.
    /// </summary>
    public void Open(SearchPlayerType _actType)
    {
        gameObject.SetActive(true);

        actType = _actType;

        switch (actType)
        {
            case SearchPlayerType.MakingFriend:
                titleLabel.text = "好友申请";
                makingFriendBtn.gameObject.SetActive(true);
                forbiddenBtn.gameObject.SetActive(false);
                break;
            case SearchPlayerType.Forbidden:
                titleLabel.text = "指定屏蔽";
                forbiddenBtn.gameObject.SetActive(true);
                makingFriendBtn.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
}
