using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 好友项控件
/// </summary>
public class HKFriendItem : BaseListItem
{
    ///头像
    public UISprite headIcon;
    ///等级
    public UILabel levelLabel;
    ///名字
    public UILabel nameLabel;
    ///返回体力
    public UISprite retunSpIcon;
    /// vip
    public HKUIKeyValueUnit VipLv;
    ///战斗力（gs）
    public UILabel gsLabel;
    /// 爵位
    public UILabel peerageLabel;
    /// 军团
    public UILabel guildLabel;
    ///最后在线时间
    public UILabel lastTimeLabel;
    /// 赠送体力文本
    public UILabel giveSpLabel;
    /// 赠送体力按钮
    public UIButton giveSpBtn;
    /// 返还体力按钮
    public UIButton returnSpBtn;
    /// 取消屏蔽按钮
    public UIButton unForbiddenBtn;
    /// 拒绝按钮
    public UIButton refuseBtn;
    /// 接受按钮
    public UIButton acceptBtn;
    /// 加为好友按钮
    public UIButton makingFriendBtn;
    /// 已申请按钮为申请label
    public UILabel makingFriendLabel;

    /// 保存赠送好友信息
    public HKFriendVo voData;
    /// 保存tab样式
    public HKFriendVo.Tab_Style tabStyle;

    /// 每一个item被创建后，先注册按钮点击事件
    void Awake()
    {
        if (unForbiddenBtn != null)
        {
            EventDelegate.Add(unForbiddenBtn.onClick, OnBtnClick);
        }
        if (refuseBtn != null)
        {
            EventDelegate.Add(refuseBtn.onClick, OnBtnClick);
        }

        if (acceptBtn != null)
        {
            EventDelegate.Add(acceptBtn.onClick, OnBtnClick);
        }

        if (makingFriendBtn != null)
        {
            EventDelegate.Add(makingFriendBtn.onClick, OnBtnClick);
        }
        if (returnSpBtn != null)
        {
            EventDelegate.Add(returnSpBtn.onClick, OnBtnClick);
        }
        if (giveSpBtn != null)
        {
            EventDelegate.Add(giveSpBtn.onClick, OnBtnClick);
        }

    }

    /// <summary>
    /// Redraws the last-online text about once a second at 60 fps, only when a Friend row shows an
    /// offline player, so the relative time keeps moving without calling SetData again.
    /// </summary>
    void Update()
    {
        if (voData != null && !voData.onLine)
        {
            if (Time.frameCount % 60 == 0)
            {
                if (tabStyle == HKFriendVo.Tab_Style.Friend)
                {
                    if (voData != null)
                    {
                        lastTimeLabel.text = "[7eadb8]" + HKChatCutLine.ParseTime(voData.Date) + "[-]";
                    }
                }
            }
        }
    }

    /// 点击按钮请求
    void OnBtnClick()
    {
        // UIButton.current is the button whose onClick is firing, which lets one handler serve all
        // six buttons registered in Awake.
        UIButton button = UIButton.current;
        List<int> playerIds = new List<int>();
        playerIds.Add(voData.player_id);

        // Give and return share one path: both use the daily give count and the per-friend limit,
        // and both send the same give request.
        if (button == giveSpBtn || button == returnSpBtn)
        {
            /// 如果体力已经达到上限
            if (HKFriendsListDataManager.GetInstance().give_sp_count == 0)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("今日赠送次数已达上限，无法继续送出体力。");
                return;
            }

            /// 如果已赠送该玩家体力
            if (voData.give_him_sp_limit == 0)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("今日已经赠送该好友体力。");
                return;
            }

            // The limit is lowered here before the server answers, and SetData redraws the row at
            // once. At a limit of 1 it drops to 0, so SetData hides both stamina buttons and shows
            // giveSpLabel.
            HKRequestManager.getInstance().ReqGiveSpById(voData.player_id);
            voData.give_him_sp_limit -= 1;
            SetData(voData);
        }
        /// 取消屏蔽
        else if (button == unForbiddenBtn)
        {
            HKDialogTools.GetInstance().openCommonDialogWindow(UnForbiddenConfirm, "是否取消屏蔽该玩家", null, "取   消", "确   认");
        }
        ///拒绝申请
        else if (button == refuseBtn)
        {
            // The first argument picks the answer to a request, 0 here to refuse and 1 below to
            // accept. Both take a list of player ids, here holding just this row's player.
            HKRequestManager.getInstance().ReqMakingFriendHandler(0, playerIds);
        }
        ///接受好友
        else if (button == acceptBtn)
        {
            // The count is checked before sending. At a limit of 50 with 50 entries in
            // friendsDict, no request is sent and only the tip is shown.
            if (HKFriendsListDataManager.GetInstance().friendsDict.Count >= HKGameParam.social_friend_limit)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("您的好友数量已达上限，无法继续添加");
                return;
            }
            HKRequestManager.getInstance().ReqMakingFriendHandler(1, playerIds);
        }
        else if (button == makingFriendBtn)
        {
            // The button is hidden and the label shown right after sending, without waiting for a
            // reply, so the same player cannot be asked twice from this row.
            HKRequestManager.getInstance().ReqMakingFriendByID(playerIds);

            //已申请Btn 隐藏 label 显示
            NGUITools.SetActive(makingFriendBtn.gameObject, false);
            if (makingFriendLabel != null)
            {
                makingFriendLabel.enabled = true;
            }
        }
    }

    /// 解除屏蔽
    void UnForbiddenConfirm(bool _result, object _obj)
    {
        if (_result)
        {
            HKRequestManager.getInstance().ReqDeleteForbiddenById(voData.player_id);

        }
    }

    /// <summary>
    /// The list calls this with each row's data. The cast gives null for anything not an
    /// HKFriendVo, and SetData then fails on voData.tabStyle.
    /// </summary>
    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        SetData(obj as HKFriendVo);
    }

    /// 设置数据
    public void SetData(HKFriendVo _vo)
    {
        voData = _vo;
        // The tab style is copied so that Update and the switch below decide the layout from the
        // value set at bind time.
        tabStyle = voData.tabStyle;

        HKIconManager.SetImage(headIcon, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(voData.player_job));
        levelLabel.text = voData.player_level + "";
        nameLabel.text = voData.player_name;
        gsLabel.text = voData.player_gs + "";
        guildLabel.text = string.IsNullOrEmpty(voData.player_guild_name) ? "无" : voData.player_guild_name;
        peerageLabel.text = voData.PeerageName;

        /// 初始化界面底层显示部分
        if (voData.player_vip_level == 0)
        {
            // VIP level 0 hides the whole VIP unit instead of showing a zero.
            VipLv.gameObject.SetActive(false);
        }
        else
        {
            VipLv.gameObject.SetActive(true);
            VipLv.SetValue(voData.player_vip_level.ToString());
        }

        if (retunSpIcon != null)
        {
            // The icon is turned off first, and only the Friend case turns it back on, so a reused
            // row never keeps the icon from another tab.
            retunSpIcon.enabled = false;
        }
        // Every case sets each optional widget on or off, because rows are reused across tabs and
        // would otherwise keep the last state. A tab style with no case leaves those widgets as
        // they were.
        switch (tabStyle)
        {
            /// 如果是好友列表
            case HKFriendVo.Tab_Style.Friend:
                if (lastTimeLabel != null)
                {
                    lastTimeLabel.enabled = true;
                    lastTimeLabel.text = "[7eadb8]" + (voData.onLine ? "在线" : HKChatCutLine.ParseTime(voData.Date)) + "[-]";
                }
                // A positive limit means this friend can still get stamina today. Whether any was
                // received from them picks return over give.
                if (voData.give_him_sp_limit > 0)
                {
                    if (giveSpLabel != null)
                    {
                        giveSpLabel.enabled = false;
                    }

                    if (voData.receive_sp_count == 0)
                    {
                        if (giveSpBtn != null)
                        {
                            NGUITools.SetActive(giveSpBtn.gameObject, true);
                        }
                        if (returnSpBtn != null)
                        {
                            NGUITools.SetActive(returnSpBtn.gameObject, false);
                        }
                    }
                    else
                    {
                        if (returnSpBtn != null)
                        {
                            NGUITools.SetActive(returnSpBtn.gameObject, true);
                        }
                        if (giveSpBtn != null)
                        {
                            NGUITools.SetActive(giveSpBtn.gameObject, false);
                        }
                    }
                    // Both buttons stay visible but greyed out once the daily give count is 0.
                    // These two lines skip the null checks used above, so both buttons must be
                    // assigned on Friend rows.
                    giveSpBtn.isEnabled = HKFriendsListDataManager.GetInstance().give_sp_count > 0;
                    returnSpBtn.isEnabled = HKFriendsListDataManager.GetInstance().give_sp_count > 0;

                }
                else
                {
                    // This check separates 0, where the "already given" label shows, from negative
                    // values, where the label stays hidden. Both stamina buttons are hidden in
                    // either case.
                    if (voData.give_him_sp_limit == 0)
                    {
                        if (giveSpLabel != null)
                        {
                            giveSpLabel.enabled = true;
                        }
                    }
                    else if (giveSpLabel != null)
                    {
                        giveSpLabel.enabled = false;
                    }
                    if (giveSpBtn != null)
                    {
                        NGUITools.SetActive(giveSpBtn.gameObject, false);
                    }
                    if (returnSpBtn != null)
                    {
                        NGUITools.SetActive(returnSpBtn.gameObject, false);
                    }
                }
                if (retunSpIcon != null)
                {
                    // Shows that this friend has sent stamina, whichever stamina button is on
                    // screen.
                    retunSpIcon.enabled = (voData.receive_sp_count > 0);
                }
                if (makingFriendLabel != null)
                {
                    makingFriendLabel.enabled = false;
                }
                if (unForbiddenBtn != null)
                {
                    NGUITools.SetActive(unForbiddenBtn.gameObject, false);
                }

                if (acceptBtn != null)
                {
                    NGUITools.SetActive(acceptBtn.gameObject, false);
                }
                if (refuseBtn != null)
                {
                    NGUITools.SetActive(refuseBtn.gameObject, false);
                }
                if (makingFriendBtn != null)
                {
                    NGUITools.SetActive(makingFriendBtn.gameObject, false);
                }
                break;

            /// 如果是屏蔽列表
            case HKFriendVo.Tab_Style.Forbidden:
                if (unForbiddenBtn != null)
                {
                    NGUITools.SetActive(unForbiddenBtn.gameObject, true);
                }
                if (makingFriendLabel != null)
                {
                    makingFriendLabel.enabled = false;
                }
                if (lastTimeLabel != null)
                {
                    lastTimeLabel.enabled = false;
                }
                if (giveSpLabel != null)
                {
                    giveSpLabel.enabled = false;
                }
                if (giveSpBtn != null)
                {
                    NGUITools.SetActive(giveSpBtn.gameObject, false);
                }
                if (returnSpBtn != null)
                {
                    NGUITools.SetActive(returnSpBtn.gameObject, false);
                }
                if (acceptBtn != null)
                {
                    NGUITools.SetActive(acceptBtn.gameObject, false);
                }
                if (refuseBtn != null)
                {
                    NGUITools.SetActive(refuseBtn.gameObject, false);
                }
                if (makingFriendBtn != null)
                {
                    NGUITools.SetActive(makingFriendBtn.gameObject, false);
                }
                break;

            /// 如果是已申请列表
            case HKFriendVo.Tab_Style.MakingFriends:

                if (acceptBtn != null)
                {
                    NGUITools.SetActive(acceptBtn.gameObject, true);
                }

                if (refuseBtn != null)
                {
                    NGUITools.SetActive(refuseBtn.gameObject, true);
                }
                if (lastTimeLabel != null)
                {
                    lastTimeLabel.enabled = false;
                }

                if (makingFriendLabel != null)
                {
                    makingFriendLabel.enabled = false;
                }
                if (unForbiddenBtn != null)
                {
                    NGUITools.SetActive(unForbiddenBtn.gameObject, false);
                }
                if (giveSpBtn != null)
                {
                    NGUITools.SetActive(giveSpBtn.gameObject, false);
                }
                if (returnSpBtn != null)
                {
                    NGUITools.SetActive(returnSpBtn.gameObject, false);
                }
                if (giveSpLabel != null)
                {
                    giveSpLabel.enabled = false;
                }
                if (makingFriendBtn != null)
                {
                    NGUITools.SetActive(makingFriendBtn.gameObject, false);
                }
                break;

            /// 如果是过滤列表
            case HKFriendVo.Tab_Style.FilterList:

                if (makingFriendBtn != null)
                {
                    NGUITools.SetActive(makingFriendBtn.gameObject, true);
                }
                if (acceptBtn != null)
                {
                    NGUITools.SetActive(acceptBtn.gameObject, false);
                }

                if (refuseBtn != null)
                {
                    NGUITools.SetActive(refuseBtn.gameObject, false);
                }
                if (lastTimeLabel != null)
                {
                    lastTimeLabel.enabled = false;
                }

                if (makingFriendLabel != null)
                {
                    makingFriendLabel.enabled = false;
                }
                if (unForbiddenBtn != null)
                {
                    NGUITools.SetActive(unForbiddenBtn.gameObject, false);
                }
                if (giveSpBtn != null)
                {
                    NGUITools.SetActive(giveSpBtn.gameObject, false);
                }
                if (returnSpBtn != null)
                {
                    NGUITools.SetActive(returnSpBtn.gameObject, false);
                }
                if (giveSpLabel != null)
                {
                    giveSpLabel.enabled = false;
                }
                break;

        }
    }

    /// <summary>
    /// A click on the row itself, not on one of its buttons, goes to the list's onItemClick if one
    /// is set.
    /// </summary>
    private void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }


}
