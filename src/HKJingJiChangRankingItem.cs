/*
 * Fills one row of the arena ranking list from a RankingData entry. The row shows a medal sprite
 * for the top three places, the level, the name and a class head icon. It also shows the rank with
 * a movement icon against the previous rank, the points, and a coloured win, draw and loss line.
 * OnSetItemData is the list's entry point and ignores objects that are not RankingData.
 */
using UnityEngine;

public class HKJingJiChangRankingItem : BaseListItem
{
    public UISprite m_rankSort;
    public UISprite m_playerIconSprite;

    public UILabel m_sort;
    public UILabel m_FightCount;
    public UISprite m_sortState;
    public UILabel m_level;
    public UILabel m_playerName;
    public UILabel m_scoreLabel;

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        HKJingJiChang1V1Define.RankingData data = obj as HKJingJiChang1V1Define.RankingData;
        if (data!=null)
        {
            UpdateInfo(data);

        }
    }

    public void UpdateInfo(HKJingJiChang1V1Define.RankingData _data)
    {
        // Only ranks 1 to 3 show a medal; every other rank hides the sprite.
        switch (_data.RankingIndex)
        {
            case 1:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_01";
                break;
            case 2:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_02";
                break;
            case 3:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_03";
                break;
            default:
                m_rankSort.gameObject.SetActive(false);
                break;
        }

        m_level.text= _data.Level.ToString();
        m_playerName.text = _data.RoleName;
        string icon = HKIconDefine.getHeadIconByOcc((int)_data.occ);
        HKIconManager.SetImage(m_playerIconSprite, HKAtlasDefine.COMMON_ICON, icon, false);

        m_sort.text=_data.RankingIndex.ToString();
        // A smaller index is a better place, so moving from 5 to 3 shows the up icon, and an
        // unchanged index shows the level icon.
        if (_data.RankingIndex < _data.LastRankingIndex)
        {
            m_sortState.spriteName = "Icon_PowerUp";
        }else if(_data.RankingIndex > _data.LastRankingIndex)
        {
            m_sortState.spriteName = "Icon_PowerDown";
        }
        else
        {
            m_sortState.spriteName = "Icon_Peer";
        }

        m_scoreLabel.text = _data.CompetitivePoints.ToString();
        // The bracketed hex codes and [-] are NGUI colour tags; each of the three counts gets its
        // own colour.
        m_FightCount.text = string.Format("[C7E8EF][2FDCD6]{0}[-] 胜 [2FDCD6]{1}[-] 平 [2FDCD6]{2} [-]负", _data.VictoryTimes, _data.DrawTimes, _data.LostTimes);
    }
}
