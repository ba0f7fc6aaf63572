/*
 * Panel where the guild leader picks and confirms a boss-progress reset. SetData queries the
 * server, applies rank-based controls, clears the selection and refreshes the labels. Clicking the
 * left or right option toggles a Normal or Super selection through SetSelect, and the yes button
 * hands that selection to HKGuildNetData.RequestResetLevel. The server reply comes back through
 * HKGuildNetData.GuildBossResetLevelBack, which calls ResetLevelBack to refresh the status text
 * and the button.
 */
using UnityEngine;
using DG.Tweening;

public class HKGuildResetLevelTips : MonoBehaviour
{
    public GameObject tipsClose;
    public GameObject left;
    public GameObject right;
    public UILabel label_leftDesc;
    public UILabel label_reghtDesc;

    public UILabel labelGuildExp;
    public UILabel labelDaimond;
    public UIToggle toggle_Left;
    public UIToggle toggle_Right;
    public UISprite sprite_Select;
    public UILabel label_MaxLevel;
    public UILabel label_ResetType;
    public UIButton btnYes;
    public UILabel labelNoChange;

    public CommonTools.GuildBossResetLevelType currSelectType;
    void Start()
    {
        // The close object and both options share one handler, which tells them apart by the
        // GameObject that was clicked.
        EventDelegate.Add(btnYes.onClick, OnBtnClick);
        UIEventListener.Get(tipsClose).onClick += OnObjClose;
        UIEventListener.Get(left).onClick += OnObjClose;
        UIEventListener.Get(right).onClick += OnObjClose;

    }

    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        // UIButton.current is compared with btnYes so the handler acts only for this button.
        if (btnYes == btn)
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().RequestResetLevel(currSelectType);
        }
    }


    private void OnObjClose(GameObject go)
    {
        if (tipsClose == go)
        {
            this.gameObject.SetActive(false);

            // CMD_CLOSE_UI with argument 1 is broadcast when the panel hides.
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
        }
        else if (left == go)
        {
            SetSelect(CommonTools.GuildBossResetLevelType.Normal);
        }
        else if (right == go)
        {
            SetSelect(CommonTools.GuildBossResetLevelType.Super);
        }
    }
    /// <summary>
    /// 显示 label_leftDesc/label_reghtDesc/label_MaxLevel
    /// 根据当前状态显示 当前左/右侧ui ok btn
    /// 
    /// 点击不同时如果取消选择
    /// </summary>
    public void SetData()
    {
        // Asks the server for the current reset state with arguments (1, 0); the reply updates
        // currGuildBossLevelType through GuildBossResetLevelBack.
        HKRequestManager.getInstance().GuildBossResetTeamLevel(1, 0);
        // Must run before SetSelect: this call sets btnYes and the option colliders from rank.
        ChangeStateByRoot();
        // Passing None always clears the selection, the toggles and the marker, whatever was
        // selected before.
        SetSelect(CommonTools.GuildBossResetLevelType.None);
        SetResetType();
        int guildHistoryMaxLevel = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildHistoryMaxLevel;
        label_MaxLevel.text = string.Format("[7eadb8]历史最高进度 : 第 [2fdcd6]{0}[-] 关", guildHistoryMaxLevel);
        label_leftDesc.text = string.Format("[7eadb8]每日 [2fdcd6]{0}[-] 重置后可挑战\n历史最高进度关卡的前一关", HKGameParam.guild_boss_reset_time);
        label_reghtDesc.text = string.Format("[7eadb8]每日 [2fdcd6]{0}[-] 重置后可挑战\n历史最高进度关卡的前三关", HKGameParam.guild_boss_reset_time);
    }
    public void SetResetType()
    {
        SetCoin();

        // The status text is empty when no reset has happened, and otherwise names the type
        // already used.
        string result = string.Empty;
        switch (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currGuildBossLevelType)
        {
            case CommonTools.GuildBossResetLevelType.None:
                result = string.Empty;
                break;
            case CommonTools.GuildBossResetLevelType.Normal:
                result = "已正常重置";
                break;
            case CommonTools.GuildBossResetLevelType.Super:
                result = "已超级重置";
                break;
        }
        label_ResetType.text = result;
    }

    /// <summary>
    /// 根据自己的状态改显示状态
    /// </summary>
    void ChangeStateByRoot()
    {
        // Only rank 0 gets the yes button and clickable options; other ranks see labelNoChange,
        // and the disabled colliders block selection.
        bool isGuildResetTeamLevel = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildResetTeamLevel();
        btnYes.gameObject.SetActive(isGuildResetTeamLevel);
        labelNoChange.gameObject.SetActive(!isGuildResetTeamLevel);
        left.GetComponent<BoxCollider2D>().enabled = isGuildResetTeamLevel;
        right.GetComponent<BoxCollider2D>().enabled = isGuildResetTeamLevel;
    }
    /// <summary>
    /// 写两个toggle 1是按钮组显示效果  2是设置当前是选中哪一个
    /// 当按下YES时比对这个字段
    /// </summary>
    /// <param name="_selectType"></param>
    void SetSelect(CommonTools.GuildBossResetLevelType _selectType)
    {
        // Clicking the selected option again deselects it; for example, with Normal selected,
        // clicking left clears the selection.
        if (_selectType == CommonTools.GuildBossResetLevelType.None ||
      (currSelectType != CommonTools.GuildBossResetLevelType.None && currSelectType == _selectType))
        {
            currSelectType = CommonTools.GuildBossResetLevelType.None;
            toggle_Left.value = false;
            toggle_Right.value = false;
            sprite_Select.gameObject.SetActive(false);
            return;
        }
        // If the history level is too low, the previous selection stays unchanged;
        // VerifyHistoryMaxLevel shows no tip here, so only its own messages appear.
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyHistoryMaxLevel(_selectType))//判断该关卡是否可重置
        {
            return;
        }
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildResetTeamLevel())
        {
            // For rank 0, the yes button is shown only when the chosen type has not already been
            // used.
            btnYes.gameObject.SetActive(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyCurrResetType(_selectType));//判断该关卡是否已经重置
        }

        sprite_Select.gameObject.SetActive(true);
        currSelectType = _selectType;
        toggle_Left.value = currSelectType == CommonTools.GuildBossResetLevelType.Normal;
        toggle_Right.value = currSelectType == CommonTools.GuildBossResetLevelType.Super;
        // The marker is re-parented under the chosen option and placed at local position (0, 6,
        // 0).
        sprite_Select.transform.parent = currSelectType == CommonTools.GuildBossResetLevelType.Normal ? left.transform : right.transform;
        sprite_Select.transform.localPosition = new Vector3(0, 6, 0);
    }


    public void SetCoin()
    {
        // Each cost label uses the first color when it can be afforded and the second color when
        // it cannot.
        labelGuildExp.text = string.Format("[{0}]{1}", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyLeftGuildExp() ? "c7e8ef" : "aa1236", HKGameParam.guild_boss_comm_reset);
        labelDaimond.text = string.Format("[{0}]{1}", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyRightDiamond() ? "c7e8ef" : "aa1236", HKGameParam.guild_boss_super_reset);
    }
    public void ResetLevelBack()
    {

        bool isGuildResetTeamLevel = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildResetTeamLevel();
        // Players below rank 0 only lose the yes button; the status text is not refreshed for
        // them.
        if (!isGuildResetTeamLevel)
        {
            btnYes.gameObject.SetActive(false);
            return;
        }
        SetResetType();
        var currResetType = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currGuildBossLevelType;
        if (currResetType == CommonTools.GuildBossResetLevelType.None)
        {
            btnYes.gameObject.SetActive(true);
        }
        else
        {
            btnYes.gameObject.SetActive(currSelectType == currResetType);
        }

        // This switch runs last, so it sets the final button state: shown after no reset, shown
        // after Normal unless Normal is selected, and hidden after Super.
        switch (currResetType)
        {
            case CommonTools.GuildBossResetLevelType.None:
                btnYes.gameObject.SetActive(true);
                break;
            case CommonTools.GuildBossResetLevelType.Normal:
                btnYes.gameObject.SetActive(currSelectType != currResetType);//如果相等则是已经设置 ||如果不相等则可以设置
                break;
            case CommonTools.GuildBossResetLevelType.Super:
                btnYes.gameObject.SetActive(false);
                break;
        }
    }

}
