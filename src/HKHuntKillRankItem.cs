/*
 * One row of the hunt-kill ranking list, filled through OnSetItemData by the list container. A
 * null entry hides the row and clears data. Otherwise the row shows the rank number, an optional
 * trophy, the head icon, the name, and the hunt-kill level, count and points.
 */
using UnityEngine;

public class HKHuntKillRankItem:BaseListItem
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

    public HKRankingListData data;

    public override void OnSetItemData(int index, object obj)
    {
        // Visibility is set before the null check, so empty entries leave no stale row on screen.
        base.gameObject.SetActive(obj != null);
        if (obj == null)
        {
            data = null;
            return;
        }
        this.InitWityItem(obj as HKRankingListData);
        // The base call runs only for non-null entries, after the labels are filled.
        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(HKRankingListData item)
    {
        this.rankLabel.text = item.ranking.ToString();
        string resourceStr = string.Empty;
        // 奖杯资源加载
        bool isRank = CommonTools.GetRankingIco(item.ranking, out resourceStr);
        this.rankIco.gameObject.SetActive(isRank);
        if (isRank)
        {
            HKIconManager.SetImage(this.rankIco, HKAtlasDefine.CITY_ICON, resourceStr);
        }

        HKIconManager.SetImage(this.headIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(item.job));
        this.labelName.text = item.name;
        this.labelLevel.text = item.huntKillLevel.ToString();
        this.labelKillNum.text = item.huntKillNum.ToString();
        this.labelHuntIntegral.text=      item.huntIntegral.ToString();
    }
}
