/*
 * HKHeroItemModel holds one player's data for an invite list, and HKHeroItem displays it. The row
 * shows either the send-invite or the invited button. Both buttons raise the same onItemClick with
 * the row itself. ChangeInviteState marks the model invited and swaps the buttons.
 */
using UnityEngine;
public class HKHeroItemModel
{
    public int heroId;
    public string heroName;
    public int vipGrade;
    public int job;
    public int grade;
    public int power;
    public bool haveInvited = false;//是否已经被邀请
}
public class HKHeroItem : BaseListItem
{
    public UISprite spriteHeadIco;
    public UILabel labelLevel;
    public UILabel labelVIP;
    public UILabel labelName;
    public UILabel labelPower;
    public UIButton btnSendInvite;
    public UIButton btnHaveInvited;
    /// <summary>
    /// Set only from code, in InitWityItem, or cleared when the row gets a null entry.
    /// </summary>
    [HideInInspector]
    public HKHeroItemModel model;

    public void Awake()
    {
        EventDelegate.Add(btnSendInvite.onClick, OnBtnClick);
        // Both buttons forward to one callback, so the listener reads model.haveInvited to tell
        // the states apart.
        EventDelegate.Add(btnHaveInvited.onClick, OnBtnClick);
    }

    void OnBtnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        gameObject.SetActive(obj != null);
        if (obj == null)
        {
            // Clears the model so a hidden row holds no earlier player's data.
            this.model = null;
            return;
        }
        InitWityItem(obj as HKHeroItemModel);
        base.OnSetItemData(index, obj);
    }
    public void InitWityItem(HKHeroItemModel _baseData)
    {
        model = _baseData;
        HKIconManager.SetImage(spriteHeadIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(_baseData.job));
        labelName.text = _baseData.heroName;
        labelLevel.text = _baseData.grade.ToString();
        labelPower.text = _baseData.power.ToString();
        labelVIP.gameObject.SetActive(_baseData.vipGrade > 0);
        if (_baseData.vipGrade > 0)
        {
            labelVIP.text = _baseData.vipGrade.ToString();
        }
        ChangeInviteBtn();
    }
    /// <summary>
    /// Needs a bound model. It changes the shared model object, so binding the same model again
    /// later still shows it as invited.
    /// </summary>
    public void ChangeInviteState()
    {
        model.haveInvited = true;
        ChangeInviteBtn();
    }
    void ChangeInviteBtn()
    {
        // Exactly one of the two buttons is visible at a time.
        btnSendInvite.gameObject.SetActive(!model.haveInvited);
        btnHaveInvited.gameObject.SetActive(model.haveInvited);
    }
}
