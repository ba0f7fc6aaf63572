/*
 * Button for one activity chest, typed only to LiveNessBoxModel. InitWithLayer shows the required
 * activity and sets the icon. It then queries HKLiveNessNetData for the claim status and sets the
 * effects, icon and animation from it. A click forwards the stored model to m_showBoxRewardLayer,
 * and ShowRewardEffect switches the button to its opened state.
 */
using UnityEngine;

/// <summary>
/// 每一个盒子
/// </summary>
public class HKLiveNessRewardItem : MonoBehaviour
{
    public delegate void ShowBoxRewardLayer(LiveNessBoxModel _boxModel);
    /// <summary>
    /// 获取奖励按钮
    /// </summary>
    public UISprite m_getRewardButton;
    /// <summary>
    /// 对应需要的活跃度值(坐标偏下一点)
    /// </summary>
    public UILabel m_liveNessValueLabel;

    /// <summary>
    /// 领取奖励按钮特效
    /// </summary>
    public ParticleSystem m_getRewardEffect;

    /// <summary>
    /// 可开宝箱特效1
    /// </summary>
    public ParticleSystem m_canGetEffect1;

    /// <summary>
    /// 可开宝箱特效2
    /// </summary>
    public ParticleSystem m_canGetEffect2;

    /// <summary>
    /// 显示奖励层
    /// </summary>
    public ShowBoxRewardLayer m_showBoxRewardLayer;

    [HideInInspector]
    public LiveNessBoxModel m_liveNessBoxModel;

    void Start()
    {
        UIEventListener.Get(m_getRewardButton.gameObject).onClick += ShowReward;
    }
    public void InitWithLayer(LiveNessBoxModel _liveNeeNessBoxModel)
    {
        this.m_liveNessBoxModel = _liveNeeNessBoxModel;
        // Shows the plain number, with no colour markup.
        m_liveNessValueLabel.text = _liveNeeNessBoxModel.activity.ToString();
        HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _liveNeeNessBoxModel.box_icon);

        // A positive result means claimable, 0 means claimed, and -1 means not available.
        int result = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherGetRewardById(m_liveNessBoxModel.id);

        //特效
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_getRewardEffect);
        Animation _anim = m_getRewardButton.GetComponent<Animation>();
        if (result > 0)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2, true);
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, m_liveNessBoxModel.box_icon);
        }
        else if (result == 0)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2);
            // Claimed chests use the icon name with "_Open" appended, for example "box1" becomes
            // "box1_Open".
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, m_liveNessBoxModel.box_icon + "_Open");
        }
        else if (result == -1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2);
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, m_liveNessBoxModel.box_icon);
        }

        if (_anim != null)
        {
            // Animates only while the chest is claimable.
            _anim.enabled = result > 0;
        }
    }
    /// <summary>
    /// 显示领取奖励回调
    /// </summary>
    /// <param name="_gameObject"></param>
    private void ShowReward(GameObject _gameObject)
    {
        HKDebug.Log("领取奖励");
        // Does nothing before InitWithLayer has run or when no listener is assigned.
        if (m_liveNessBoxModel != null)
        {
            if (m_showBoxRewardLayer != null)
            {
                m_showBoxRewardLayer(m_liveNessBoxModel);
            }
        }
    }

    /// <summary>
    /// 展示领取后的动画(由网络回调调用)
    /// </summary>
    public void ShowRewardEffect()
    {
        // Changes only the visuals and does not itself update the claimed list in
        // HKLiveNessNetData.
        HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, m_liveNessBoxModel.box_icon + "_Open");
        //特效
        Animation _anim = m_getRewardButton.GetComponent<Animation>();
        if (_anim != null)
        {
            _anim.enabled = false;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_getRewardEffect, true);
    }
}
