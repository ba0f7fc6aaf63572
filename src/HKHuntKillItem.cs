/*
 * One row of a ranking list that shows a player's rank, head icon, name, level, kill count and
 * scores.
 */
using UnityEngine;

public class HKHuntKillItem : BaseListItem
{
    public UISprite rankIco;
    public UILabel rankLabel;
    public UISprite headIco;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelKillNum;
    public UILabel labelHuntIntegral;
    public UILabel labelHonor;
    public UILabel labelIntegral;
    public HKHuntKillItemModel data;
    /// <summary>
    /// A null entry hides the row and clears its data. Otherwise the row is filled before the base
    /// class handles the item.
    /// </summary>
    public override void OnSetItemData(int index, object obj)
    {
        base.gameObject.SetActive(!(obj == null));
        if (obj == null)
        {
            this.data = null;
            return;
        }
        this.InitWityItem(obj as HKHuntKillItemModel);
        base.OnSetItemData(index, obj);
    }
    public void InitWityItem(HKHuntKillItemModel item)
    {
        this.rankLabel.text = item.ranking.ToString();
        string assetName = string.Empty;
        // The rank icon is shown only when GetRankingIco returns true, and then its asset name is
        // used.
        bool hasRankIcon = CommonTools.GetRankingIco(item.ranking, out assetName);
        this.rankIco.gameObject.SetActive(hasRankIcon);
        if (hasRankIcon)
        {
            HKIconManager.SetImage(this.rankIco, HKAtlasDefine.CITY_ICON, assetName, false);
        }
        HKIconManager.SetImage(this.headIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(item.job), false);
        this.labelName.text = item.name;
        this.labelLevel.text = item.level.ToString();
        this.labelKillNum.text = item.killNum.ToString();
        this.labelHuntIntegral.text = item.huntIntegral.ToString();
        // Honor and integral labels are written only for type 2 entries.
        if (item.type == 2)
        {
            this.labelHonor.text = item.honor.ToString();
            this.labelIntegral.text = item.integral.ToString();
        }
    }
}
