/*
 * Renders one guild row in a recyclable list: the list calls OnSetItemData with a model, which
 * fills the labels and icons and decides the join button's text and enabled state. InitWityItem
 * writes the button text into the model before calling SetBtnJoinType, which reads it back, so
 * that order must be kept. A click on the join button hands the current model to the OnJoinClick
 * callback the owner assigned.
 */
using UnityEngine;


public class HKGuildApplicationItem : BaseListItem
{
    public delegate void OnJoinClickDelegate(GuildApplicationItemModel model);

    public UILabel labelRanking;
    public UISprite labelIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelManagerName;
    public UISprite headIco;
    public UILabel labelLevel;
    public UILabel labelNum;
    public UILabel labelJoinLimit;
    public UIButton btnJoin;
    public UILabel label_BtnJoinText;

    /// <summary>
    /// Set by InitWityItem and passed to OnJoinClick on a click; it is runtime state, so it is
    /// hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public GuildApplicationItemModel currModel;

    public OnJoinClickDelegate OnJoinClick;

    void Awake()
    {
        // Subscribing in Awake means the handler exists before any data is bound; a row with no
        // join button simply gets no click handling.
        if (null != btnJoin)
            EventDelegate.Add(btnJoin.onClick, OnBtnClick);
    }

    public override void OnSetItemData(int index, object obj)
    {
        // A null entry hides the row and returns before binding, so currModel keeps whatever model
        // was bound last.
        this.gameObject.SetActive(obj != null);
        if (obj == null) return;

        InitWityItem(obj as GuildApplicationItemModel);

        base.OnSetItemData(index, obj);
    }

    void OnBtnClick()
    {
        UIButton click = UIButton.current;
        // UIButton.current tells which button fired the shared click handler.
        if (click == btnJoin)
        {
            OnJoinClick(currModel);
        }
    }

    public void InitWityItem(GuildApplicationItemModel _model)
    {
        currModel = _model;

        //排名
        labelRanking.text = _model.ranking.ToString();

        string ico;
        bool display = CommonTools.GetRankingIco(_model.ranking, out ico);

        //Icon
        var spriteName = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildIcon(_model.icon);
        // The guild icon id is first mapped to a sprite name through the guild data, then set from
        // the common atlas.
        HKIconManager.SetImage(labelIcon, HKAtlasDefine.COMMON_ICON, spriteName, false);

        //公会名
        labelName.text = currModel.name;

        //公会等级
        labelGrade.text = CommonTools.GetLevelStrForUI(currModel.grade);

        //会长名
        labelManagerName.text = currModel.managerName;

        //会长icon
        HKIconManager.SetImage(headIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(currModel.managerOccupation), false);

        //会长等级
        labelLevel.text = currModel.managerLevel.ToString();

        //人数
        labelNum.text = string.Format("[{0}]{1}[7eadb8]/{2}", currModel.currNum >= currModel.maxNum ? "FF0000" : "7eadb8", currModel.currNum, currModel.maxNum);

        //加入限制 1（自由加入） 2（拒绝加入）3（需要申请）
        SetJoinGuildLimit(currModel.joinType, currModel.joinGradeLimit);

        // The checks run in a fixed order: already applied, then join type 2, then a full roster,
        // then the grade limit, and only the last branch can enable the button. Example: a guild
        // with currNum 30 and maxNum 30 that the player has not applied to gets the full text and
        // a disabled button.
        if (_model.isApplication)
        {
            _model.btnText = "已申请";
            SetBtnJoinType(false);
        }
        else//按钮状态
        {
            if (currModel.joinType == 2)
            {
                _model.btnText = "拒绝";
                SetBtnJoinType(false);
            }
            else
            {
                //满人状态
                if (currModel.currNum >= currModel.maxNum)
                {
                    _model.btnText = "已满";
                    SetBtnJoinType(false);
                }
                else
                {
                    _model.btnText = "加入";
                    // A limit of 0 means no grade requirement. Otherwise the limit id is turned
                    // into a required level and compared with the hero's level: a required 40 with
                    // hero level 35 disables the button.
                    if (currModel.joinGradeLimit == 0)
                    {
                        SetBtnJoinType(true);
                    }
                    else
                    {
                        int level = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildJoinLimitGrade(currModel.joinGradeLimit);
                        if ((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level) < level)
                            SetBtnJoinType(false);
                        else
                            SetBtnJoinType(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the join-limit label. Type 2 shows only the type name and returns. Other types put a
    /// level text before the type name: a no-limit text when joinGrade is 0, or the required level,
    /// drawn with the red-level formatter when the hero is below it.
    /// </summary>
    private void SetJoinGuildLimit(int joinType, int joinGrade)
    {
        if (joinType == 2)
        {
            labelJoinLimit.text = string.Format("[7eadb8]{0}[-]", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildJoinLimitType(joinType));
            return;
        }

        string levelText = string.Empty;
        if (joinGrade == 0)
        {
            levelText = string.Format("[7eadb8]{0}[-]", "无限制");
        }
        else
        {
            int level = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildJoinLimitGrade(joinGrade);
            if ((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level) >= level)
            {
                levelText = CommonTools.GetLevelStrForUI(level);
            }
            else
            {
                levelText = CommonTools.GetRedLevelStrForUI(level);
            }
        }
        labelJoinLimit.text = string.Format("{0}[7eadb8]{1}[-]", levelText, HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildJoinLimitType(joinType));
    }

    public void SetBtnJoinType(bool canJoin)
    {
        // A row with no join button skips both the label update and the state update.
        if (null == btnJoin)
            return;

        // Texts longer than two characters get no letter spacing and shorter ones get 29, so
        // two-character texts still fill the button. This reads currModel.btnText, so the caller
        // must set it first.
        label_BtnJoinText.spacingX = (currModel.btnText.Length > 2) ? 0 : 29;
        label_BtnJoinText.text = currModel.btnText;

        CommonTools.SetBtnState(btnJoin, canJoin);
    }
}
