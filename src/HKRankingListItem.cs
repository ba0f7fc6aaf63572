/*
 * Fills one row of a ranking list from an HKRankingListData entry. The list calls OnSetItemData
 * with the row's object, which is cast and passed to SetData. SetData writes the rank number and a
 * top-three medal, hides all three info panels, then turns one back on by rankType: the mercenary
 * panel, the guild panel, or the player panel for all other types. Star sprites for the mercenary
 * panel are created on demand and kept in a list, so later uses of the row reuse them. A click
 * forwards the row to the onItemClick callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKRankingListItem : BaseListItem
{
    public UILabel rankLabel;
    public UISprite topIco;

    public GameObject guildInfo;
    public UISprite guildIconSp;
    public UILabel guildNameLabel;
    public UILabel guildLevelLabel;
    public UILabel guildLeaderNameLabel;

    public GameObject playerInfo;
    public UILabel playerNameLabel;
    public UISprite headIconSp;
    public UILabel lvLabel;
    public UILabel playerLevelLabelValue;
    public UILabel playerGsValueLabe;
    public UILabel shilianValueLabel;

    public GameObject mercenRankGo;
    public UISprite mercenHeadIco;
    public UILabel mercenNameLabel;
    public UILabel mercenLevelLabel;
    public UILabel mercenOwnerNameLabel;
    public UILabel mercenGsLabel;
    /// <summary>
    /// Star sprites created so far under mercenStartContainer. The list only grows, to the largest
    /// mercenStar this row has shown, so extra stars are hidden rather than removed.
    /// </summary>
    List<UISprite> MercenStartList;
    public UISprite mercenQualitySp;
    public UISprite mercenQualitySp2;
    public HKRankingListData data;
    public Transform mercenStartContainer;

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        // A null obj passes the cast, and SetData then returns early.
        data = (HKRankingListData)obj;
        SetData(data);
    }

    void SetMercenRankInfo()
    {
        mercenRankGo.SetActive(true);
        // Every star left from an earlier use of this row is hidden first, so a row showing fewer
        // stars than before does not keep the extra ones.
        if (MercenStartList != null)
        {
            for (int i = 0; i < MercenStartList.Count; i++)
            {
                MercenStartList[i].enabled = false;
            }
        }
        // The model is looked up by both the mercenary ID and its star count.
        HKMercenModel mercenModel = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(data.mercenID, data.mercenStar);

        mercenNameLabel.text = "[5e7479]" + mercenModel.m_name_i18n + "[-]";
        mercenLevelLabel.text = " [5e7479]Lv.[-][c7e8ef]" + data.mercenLevel + "[-]";
        mercenOwnerNameLabel.text = data.name;
        mercenGsLabel.text = data.mercenFightValue.ToString();
        HKIconManager.SetImage(mercenHeadIco, HKAtlasDefine.MERCEN_ICON, mercenModel.icon, false);

        HKIconManager.SetImage(mercenQualitySp, HKAtlasDefine.COMMON_ICON, HKItemDefine.getGradeImg((byte)mercenModel.grade), false);
        HKIconManager.SetImage(mercenQualitySp2, HKAtlasDefine.COMMON_ICON, HKItemDefine.GetMercenGradeIcon((byte)mercenModel.grade), false);

        if (MercenStartList == null)
        {
            MercenStartList = new List<UISprite>();
        }

        UISprite sp;
        // Existing star sprites are reused by index and only the missing ones are created. For
        // example, with 3 stored and mercenStar 5, indices 0 to 2 are reused, 3 and 4 are added,
        // and all five are enabled.
        for (int i = 0; i < data.mercenStar; i++)
        {
            if (i < MercenStartList.Count)
            {
                sp = MercenStartList[i];
            }
            else
            {
                sp = NGUITools.AddWidget<UISprite>(mercenStartContainer.gameObject);
                HKIconManager.SetImage(sp, HKAtlasDefine.COMMON_ICON, "UI_Victory_Star", false);
                sp.depth = 3;
                sp.width = 60;
                sp.height = 60;
                MercenStartList.Add(sp);
            }
            if (sp.enabled == false)
            {
                sp.enabled = true;
            }
            // Stars are laid out 40 units apart from the container origin, so index 2 sits at x =
            // 80. At width 60, neighbouring stars overlap.
            sp.transform.localPosition = new Vector3(i * 40, 0, 0);
        }
    }

    void SetLevelRankInfo()
    {
        playerInfo.gameObject.SetActive(true);
        HKIconManager.SetImage(headIconSp, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(data.job), false);
        // Offline players get a black-tinted head icon.
        headIconSp.color = data.onLine ? Color.white : Color.black;
        playerNameLabel.text = data.name;
        lvLabel.text = data.rankingValue.ToString();


        // Three value labels share one spot and only one is shown: the level label for the Level
        // type, the shilian label when isShiLian is set, and otherwise the GS label. Each of them
        // shows rankingValue.
        if (data.rankType == HKRankingListDefine.Type.Level)
        {
            shilianValueLabel.gameObject.SetActive(false);
            playerGsValueLabe.gameObject.SetActive(false);
            playerLevelLabelValue.gameObject.SetActive(true);
            playerLevelLabelValue.text = data.rankingValue.ToString();
        }
        else if (data.isShiLian)
        {
            playerLevelLabelValue.gameObject.SetActive(false);
            playerGsValueLabe.gameObject.SetActive(false);
            shilianValueLabel.gameObject.SetActive(true);
            shilianValueLabel.text = data.rankingValue.ToString();
        }
        else
        {
            shilianValueLabel.gameObject.SetActive(false);
            playerLevelLabelValue.gameObject.SetActive(false);
            playerGsValueLabe.gameObject.SetActive(true);
            playerGsValueLabe.text = data.rankingValue.ToString();
        }
    }

    void SetGuildInfo()
    {
        guildInfo.SetActive(true);

        // The icon name comes from the guild network singleton, looked up by iconID.
        HKIconManager.SetImage(guildIconSp, HKAtlasDefine.COMMON_ICON, HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildIcon(data.iconID), false);
        guildNameLabel.text = data.groupName;
        guildLevelLabel.text = data.groupLevel.ToString();
        // In guild rows, data.name fills the leader label.
        guildLeaderNameLabel.text = data.name;
    }

    public void SetData(HKRankingListData _data)
    {
        data = _data;

        // A null entry leaves the row exactly as it was, including the previous labels and panels.
        if (data == null)
        {
            return;
        }

        rankLabel.text = data.ranking.ToString();
        //排名
        if (data.ranking <= 3)
        {
            // Ranks 1, 2 and 3 each pick their own medal sprite name. Ranks above 3 hide the
            // medal.
            topIco.enabled = true;
            if (data.ranking == 1)
            {
                topIco.spriteName = "UI_Ranking_01";
            }
            else if (data.ranking == 2)
            {
                topIco.spriteName = "UI_Ranking_02";
            }
            else if (data.ranking == 3)
            {
                topIco.spriteName = "UI_Ranking_03";
            }

        }
        else
        {
            topIco.enabled = false;
        }

        //先关闭不能用的列表
        playerInfo.SetActive(false);
        // A recycled row may still show the panel of its previous type, so all panels are hidden
        // before one is chosen.
        mercenRankGo.SetActive(false);
        guildInfo.SetActive(false);

        if (data.rankType == HKRankingListDefine.Type.Mercen)
        {
            SetMercenRankInfo();
            return;
        }

        if (data.rankType == HKRankingListDefine.Type.Group)
        {
            SetGuildInfo();
            return;
        }

        // Every type other than Mercen and Group, including the fight-value and shilian types,
        // uses the player panel.
        SetLevelRankInfo();
    }

    void OnClick()
    {
        // Nothing happens when no handler is attached.
        if (onItemClick != null)
            onItemClick(this);
    }
}
