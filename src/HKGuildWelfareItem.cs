/*
 * List row that shows one guild member from a GuildManageItemModel: head icon by job, name, level,
 * VIP, fight power, contribution, position and reward totals. A null entry hides the row.
 */
using UnityEngine;

public class HKGuildWelfareItem : BaseListItem
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelVIP;
    public UILabel labelFightingNum;
    public UILabel labelGongxian;
    public UILabel labelPlace;
    public UILabel labelPlacePlus;
    public UILabel labelRewardAllNum;

    public override void OnSetItemData(int index, object obj)
    {
        gameObject.SetActive(obj != null);
        // Returns before calling base so a hidden row is not given data.
        if (obj == null)
        {
            return;
        }
        InitWityItem(obj as GuildManageItemModel);
        base.OnSetItemData(index, obj);
    }
    public void InitWityItem(GuildManageItemModel _model)
    {
        //头像
        string _resName = HKIconDefine.getHeadIconByOcc(_model.job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, _resName);
        labelName.text = _model.MemberName;
        labelGrade.text = _model.grade.ToString();

        // The VIP label appears only when vipGrade is greater than 0.
        labelVIP.gameObject.SetActive(_model.vipGrade > 0);
        if (_model.vipGrade > 0)
        {
            labelVIP.text = _model.vipGrade.ToString();
        }
        // Contribution goes through CommonTools.ItemValueFormat; the other numbers are shown as
        // plain ToString.
        labelGongxian.text = CommonTools.ItemValueFormat(_model.gongxian);
        labelFightingNum.text = _model.fightNum.ToString();
        // HKGuildNetData turns the position code into display text.
        labelPlace.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(_model.place);

        labelPlacePlus.text = _model.placePlus.ToString();
        labelRewardAllNum.text = _model.rewardAllNum.ToString();
    }
}
