/*
 * Shows one guild-invite notice row in a list. OnSetItemData passes the row's HKGuildInviteVo to
 * SetData, which fills the labels. ChangeState then shows either the agree and reject buttons or a
 * status label. Both buttons share one click handler, which tells them apart through
 * UIButton.current and sends a guild reply request.
 */
using UnityEngine;
using System;
/// <summary>
/// 邀请加入公会的通知
/// </summary>
public class HKGuildNoticeItem : BaseListItem
{
    public UILabel titleLabel;
    public UILabel gsLabel;

    public UILabel subTitleLabel;
    public UILabel inviteTimeLabel;
    public UILabel timeOutLabel;
    public UIButton agreeBtn;
    public UIButton rejectBtn;
    [HideInInspector]
    public HKGuildInviteVo voData;

    public bool isBad = false;

    void Awake()
    {
        // Both buttons go to the same OnBtnClick, which reads UIButton.current to find out which
        // one was pressed.
        EventDelegate.Add(agreeBtn.onClick, OnBtnClick);
        EventDelegate.Add(rejectBtn.onClick, OnBtnClick);
    }

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        SetData(obj as HKGuildInviteVo);
    }

    public void SetData(HKGuildInviteVo _voData)
    {
        voData = _voData;
        // A null entry leaves the labels as they were. The cast above also yields null for an
        // object of any other type.
        if (voData == null)
        {
            return;
        }
        ChangeState();

        titleLabel.text = "[c7e8ef]" + voData.sendInviteHeroName + String.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-]", voData.sendInviteHeroLv) + "[-]";
        subTitleLabel.text = "[7eadb8]" + voData.subTitle + "[-]";
        gsLabel.text = voData.sendInviteHeroGs + "";
        // Re-enabled on every bind because an agree click disables this button.
        agreeBtn.isEnabled = true;
    }

    void ChangeState()
    {
        // A failed or forbidden invite hides both buttons and shows the status label instead. When
        // both flags are set, the refusal text wins over the timeout text.
        bool show = !voData.isFail && !voData.isForbidden;
        timeOutLabel.enabled = !show;
        agreeBtn.gameObject.SetActive(show);
        rejectBtn.gameObject.SetActive(show);
        if (timeOutLabel.enabled)
        {
            if (voData.isForbidden)
            {
                timeOutLabel.text = "您已拒绝入会请求";
            }
            else
            {
                timeOutLabel.text = "请求超时";
            }
        }
    }

    private void OnBtnClick()
    {
        if (voData.isForbidden || voData.isFail)
        {
            ChangeState();
        }

        UIButton _parsedBtn = UIButton.current;
        if (_parsedBtn == agreeBtn)
        {
            agreeBtn.isEnabled = false;
            // Agree sends reply code 0. The button stays disabled until SetData runs again, so the
            // request cannot be sent twice.
            HKRequestManager.getInstance().GuildReplyInvite(voData.guildId, voData.sender_id, 0);
        }
        else if (_parsedBtn == rejectBtn)
        {
            // Reject marks the invite forbidden before sending reply code 1, so the row switches
            // to the refusal text at once.
            voData.isForbidden = true;
            ChangeState();
            HKRequestManager.getInstance().GuildReplyInvite(voData.guildId, voData.sender_id, 1);
        }
    }

}
