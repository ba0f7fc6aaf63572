/*
 * Shows one team-invite notice row in a list. The row is bound through OnSetItemData and SetData,
 * and ChangeState chooses between the agree and reject buttons and a status label. Update can
 * expire the invite while the row is live, and both buttons share one handler that sends a team
 * invite reply.
 */
using UnityEngine;
using System;
/// <summary>
/// 组队邀请的通知
/// </summary>
public class HKTeamNoticeItem : BaseListItem {
    public UILabel titleLabel;
    public UILabel gsLabel;

    public UILabel subTitleLabel;
    public UILabel inviteTimeLabel;
    public UILabel timeOutLabel;
    public UIButton agreeBtn;
    public UIButton rejectBtn;
    [HideInInspector]
    public HKTeamInviteVo voData;

    public bool isBad = false;
    public bool enableState = false;
    private void Awake() {
        EventDelegate.Add(agreeBtn.onClick, OnBtnClick);
        EventDelegate.Add(rejectBtn.onClick, OnBtnClick);
    }

    void Update()
    {
        // Runs only while enableState is set, and then only on every fifth frame. Once Time.time
        // passes voData.validity, the invite is marked failed and the buttons give way to the
        // timeout text.
        if (enableState && (Time.frameCount % 5) == 0 && (Time.time > voData.validity))
        {
            voData.isFail = true;
            ChangeState();
        }
    }

    public override void OnSetItemData(int index, object obj) {
        base.OnSetItemData(index, obj);
        SetData(obj as HKTeamInviteVo);
    }

    public void SetData(HKTeamInviteVo _voData) {
        voData = _voData;
        // A null or wrongly typed entry leaves the labels as they were. With enableState set,
        // Update would still read voData.
        if (voData == null) {
            return;
        }
        ChangeState();

        titleLabel.text = "[c7e8ef]" + voData.leader_name + String.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-]", voData.leader_lv)+"[-]";
        subTitleLabel.text = "[7eadb8]" +  voData.subTitle + "[-]";
        gsLabel.text = voData.leader_gs + "";
    }

    void ChangeState() {

        // Failed or forbidden invites hide both buttons. The forbidden flag chooses the refusal
        // text over the timeout text.
        bool show = !voData.isFail && !voData.isForbidden;
        timeOutLabel.enabled = !show;
        agreeBtn.gameObject.SetActive(show);
        rejectBtn.gameObject.SetActive(show);
        if (timeOutLabel.enabled)
        {
            if (voData.isForbidden) {
                timeOutLabel.text = "您已拒绝组队请求";
            }
            else {
                timeOutLabel.text = "请求超时";
            }
        }
    }

    private void OnBtnClick() {

        UIButton _parsedBtn = UIButton.current;
        if (_parsedBtn == agreeBtn) {
            // Agree sends 1 as the first argument, along with the team id, team type and sender.
            // This is the reverse of the guild reply, where agree sends 0.
            HKRequestManager.getInstance().TeamSendInvite(1, voData.team_Id, voData.team_Type, voData.sender_id);
        }
        else if (_parsedBtn == rejectBtn) {
            // Reject marks the invite forbidden so the refusal text shows at once, then sends 0.
            voData.isForbidden = true;
            ChangeState();
            HKRequestManager.getInstance().TeamSendInvite(0, voData.team_Id, voData.team_Type, voData.sender_id);
        }
    }
}
