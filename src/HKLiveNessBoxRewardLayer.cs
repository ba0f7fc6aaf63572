/*
 * Popup for a single activity chest that shows its name and reward list. InitWithLayer stores the
 * model and sets the green button's text from the claim status. GetReward re-checks that status
 * and sends a claim request only when the chest is claimable, while the close button only hides
 * the layer.
 */
using UnityEngine;

/// <summary>
/// 奖励显示相关
/// </summary>
public class HKLiveNessBoxRewardLayer : MonoBehaviour
{
    /// <summary>
    /// 奖励盒子名称
    /// </summary>
    public UILabel m_boxName;

    /// <summary>
    /// 获得奖励按钮(绿色按钮)
    /// </summary>
    public UIButton m_getRewardButton;

    /// <summary>
    /// 关闭Layer按钮
    /// </summary>
    public UIButton m_closeLayerButton;
    /// <summary>
    /// 一个奖励列表
    /// </summary>
    public HKLiveNessRewardLayer m_rewardLayer;

    /// <summary>
    /// Set only by InitWithLayer, and GetReward needs it to be set.
    /// </summary>
    private LiveNessBoxModel m_liveNessBoxModel;

    void Start()
    {
        EventDelegate.Add(m_getRewardButton.onClick, GetReward);
        EventDelegate.Add(m_closeLayerButton.onClick, CloseLayer);
    }

    private void GetReward()
    {
        // The status is re-read at click time, so any change since InitWithLayer is taken into
        // account.
        int result = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherGetRewardById(m_liveNessBoxModel.id);
        if (result > 0)
        {
            HKRequestManager.getInstance().LiveNessGetReward(m_liveNessBoxModel.id);
        }

        // The layer hides straight away in every case, without waiting for the server's reply to
        // the request.
        this.gameObject.SetActive(false);

    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseLayer()
    {
        this.gameObject.SetActive(false);
    }
    public void InitWithLayer(LiveNessBoxModel _boxModel)
    {
        m_liveNessBoxModel = _boxModel;
        m_boxName.text = m_liveNessBoxModel.box_name_i18n;

        m_rewardLayer.InitWithLayer(m_liveNessBoxModel.rewardItemList);
        int result = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherGetRewardById(m_liveNessBoxModel.id);
        UILabel rewardButtonLabel = m_getRewardButton.GetComponentInChildren<UILabel>();
        // A positive result shows "领取". Both 0 (claimed) and -1 (unavailable) show "关闭", and
        // clicking the button then only closes the layer.
        if (result > 0)
        {
            rewardButtonLabel.text = "领取";

        }
        else
        {
            rewardButtonLabel.text = "关闭";

        }

    }

}
