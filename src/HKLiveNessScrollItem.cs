/*
 * A list row for one LiveNessModel, filled by the BaseListItem list through OnSetItemData.
 * InitWithItem shows the rewards, icon, name and time, the done count against the limit, and the
 * activity points. It then chooses between the join button and a status label with a mask. The
 * description button reports the row through onItemClick. The join button broadcasts a
 * BEGIN_ACTIVE event for the row's activity.
 */
using System;
using UnityEngine;

public class HKLiveNessScrollItem : BaseListItem
{
    public UISprite m_liveNessIconSprite;
    public UISprite m_maskSprite;

    public UIButton m_liveNessDesButton;
    public UIButton m_joinLiveNessButton;

    public UILabel m_liveNessNameAndTimeLabel;
    public UILabel m_otherLabel;
    public UILabel m_doneNumLabel;
    public UILabel m_liveNessValueLabel;

    [NonSerialized]
    public LiveNessModel m_livenNessModel;

    public HKLiveNessRewardLayer m_rewardLayer;

    void Start()
    {
        EventDelegate.Add(m_liveNessDesButton.onClick, ShowLiveNessDes);
        EventDelegate.Add(m_joinLiveNessButton.onClick, JoinActive);
    }

    void ShowLiveNessDes()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    void JoinActive()
    {
        var _playFinish = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherFinishActive(m_livenNessModel.id);
        // The event payload is an int array in the order 1, open_interface, npc_id, id.
        var _args = new[] { 1, m_livenNessModel.open_interface, m_livenNessModel.npc_id, m_livenNessModel.id };
        HKEventSystem.getInstance().broadcastEvent((int)EventDefine.BEGIN_ACTIVE, _args);
    }

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);

        // obj must be a LiveNessModel; the cast throws for any other type.
        m_livenNessModel = (LiveNessModel)obj;

        InitWithItem();
    }

    void InitWithItem()
    {
        m_rewardLayer.InitWithLayer(m_livenNessModel.rewardItemList);

        // The row's GameObject is renamed to its order_id, so order 3 becomes "3".
        name = m_livenNessModel.order_id.ToString();

        HKIconManager.SetImage(m_liveNessIconSprite, HKAtlasDefine.CITY_ICON, m_livenNessModel.icon);
        m_liveNessNameAndTimeLabel.text = "[7eadb8]" + m_livenNessModel.name_i18n + "[-]\n[2FDCD6]" + m_livenNessModel.time_des_i18n + "[-]";
        var _doneCount = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().GetActiveDoneCountById(m_livenNessModel.id);
        // Shows done over limit; for example, 2 done of 5 renders as "2/5" with colour codes.
        m_doneNumLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]/[-]{1}[-]", _doneCount, m_livenNessModel.done_count);
        m_liveNessValueLabel.text = m_livenNessModel.add_activity.ToString();

        var _whetherFinish = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherFinishActive(m_livenNessModel.id);
        // A finished activity hides the join button and shows "已完成" with the mask, whatever its
        // id.
        if (_whetherFinish)
        {
            //完成
            m_otherLabel.gameObject.SetActive(true);
            m_otherLabel.text = "已完成";
            m_joinLiveNessButton.gameObject.SetActive(false);
            m_maskSprite.gameObject.SetActive(true);
        }
        else
        {
            // Ids 8 and 10 can be joined only while their manager's start flag is set, and they
            // show "未开启" with the mask otherwise. Every other unfinished id is always joinable.
            switch (m_livenNessModel.id)
            {
                case 8:
                    if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillIsStart)
                    {
                        m_otherLabel.gameObject.SetActive(false);
                        m_joinLiveNessButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_otherLabel.gameObject.SetActive(true);
                        m_joinLiveNessButton.gameObject.SetActive(false);
                        m_otherLabel.text = "未开启";
                    }

                    m_maskSprite.gameObject.SetActive(!HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillIsStart);
                    break;
                case 10:
                    if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart)
                    {
                        m_otherLabel.gameObject.SetActive(false);
                        m_joinLiveNessButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_otherLabel.gameObject.SetActive(true);
                        m_joinLiveNessButton.gameObject.SetActive(false);
                        m_otherLabel.text = "未开启";
                    }

                    m_maskSprite.gameObject.SetActive(!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart);
                    break;
                default:
                    m_otherLabel.gameObject.SetActive(false);
                    m_joinLiveNessButton.gameObject.SetActive(true);
                    m_maskSprite.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
