/*
 * List row for a guild boss challenge record: OnSetItemData hides the row for null data, and
 * otherwise fills it through InitWityItem with the head icon for the job, rank, name, level,
 * damage and fight count.
 */
using UnityEngine;

public class HKGuildTeamRecordItem : BaseListItem {
    public UISprite headIco;
    public UISprite rankIco;
    public UILabel rankLabel;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelFightNum;
    public UILabel labelHurt;

    public override void OnSetItemData(int index, object obj)
    {
        this.gameObject.SetActive(obj != null);
        if (obj == null) return;
        InitWityItem(obj as GuildTeamRecordItem);
        base.OnSetItemData(index, obj);
    }

    /// <summary>
    /// 刷新Item的信息
    /// </summary>
    /// <param name="item"></param>
    public void InitWityItem(GuildTeamRecordItem item)
    {
        HKIconManager.SetImage(headIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(item.job));
        string icoString = string.Empty;
        // The rank icon shows only when GetRankingIco returns true; the numeric rank is always
        // written.
        bool isShowIco = CommonTools.GetRankingIco(item.ranking, out icoString);
        rankIco.gameObject.SetActive(isShowIco);
        if (isShowIco)
        {
            HKIconManager.SetImage(rankIco, HKAtlasDefine.CITY_ICON, icoString);
        }
        rankLabel.text = item.ranking.ToString();
        labelName.text = item.name;
        labelLevel.text = item.level.ToString();
        labelHurt.text = item.hurt.ToString();
        labelFightNum.text = item.fightNum.ToString();

    }





}
