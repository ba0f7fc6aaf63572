/*
 * One applicant row in a recyclable list of join requests, with agree and refuse buttons.
 * OnSetItemData either binds a model or, for a null entry, hides the row and clears currModel.
 * InitWityItem fills the head icon, name, grade, VIP, rank title, power and apply time. Both
 * buttons share one handler, which passes currModel to the callback the owner assigned for that
 * button.
 */
using UnityEngine;

public class HKGuildCheckItem : BaseListItem
{
    public delegate void OnAgreeClickDelegate(GuildManageItemModel model);
    public delegate void OnRefuseClickDelegate(GuildManageItemModel model);

    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelVIP;
    public UILabel labelFightingNum;
    public UILabel labelJuewei;
    public UILabel labelTime;
    public UIButton btnAgree;
    public UIButton btnRefuse;

    [HideInInspector]
    public GuildManageItemModel currModel;

    public OnAgreeClickDelegate OnAgreeClick;
    public OnRefuseClickDelegate OnRefuseClick;

    // Use this for initialization
    void Start()
    {
        // Both buttons use one handler, which tells them apart by UIButton.current.
        EventDelegate.Add(btnAgree.onClick, OnBtnClick);
        EventDelegate.Add(btnRefuse.onClick, OnBtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnBtnClick()
    {
        UIButton click = UIButton.current;
        if (click == btnAgree)
        {
            OnAgreeClick(currModel);
        }
        else if (click == btnRefuse)
        {
            OnRefuseClick(currModel);
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        this.gameObject.SetActive(obj != null);
        if (obj == null)
        {
            // Clearing the model means a hidden row holds no old applicant.
            currModel = null;
            return;
        }

        InitWityItem(obj as GuildManageItemModel);

        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(GuildManageItemModel _model)
    {
        currModel = _model;

        //头icon
        string spriteName = HKIconDefine.getHeadIconByOcc(currModel.job);
        // The head icon is chosen by the member's job, not by a personal avatar.
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, spriteName, false);

        //名字
        labelName.text = currModel.MemberName;

        //等阶
        labelGrade.text = currModel.grade.ToString();

        //vip
        labelVIP.gameObject.SetActive(currModel.vipGrade > 0);
        // The VIP label is hidden at grade 0, and its text is only updated when it is shown.
        if (currModel.vipGrade > 0)
        {
            labelVIP.text = currModel.vipGrade.ToString();
        }

        //爵位
        labelJuewei.text = HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().GetPeerageNameByLevel(currModel.jueweiLevel);

        //战斗力
        labelFightingNum.text = CommonTools.ItemValueFormat(currModel.fightNum);

        //时间
        labelTime.text = HKChatCutLine.ParseTime(currModel.applyTime, false);
    }
}
