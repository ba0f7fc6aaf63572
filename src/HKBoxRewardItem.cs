/*
 * Shows one reward chest button that can stand for either a LiveNessBoxModel or an
 * InstanceStarsBox, chosen by m_boxType. InitWithLayer stores the model and reads its id, icon and
 * required value. It then asks the matching net-data singleton whether the chest can be claimed,
 * and sets the icon, label, particle effects and button animation from that answer. A click hands
 * the stored model to m_showBoxRewardLayer, and ShowRewardEffect switches the button to its opened
 * look and plays a sound. ShowReward and ShowRewardEffect both read m_boxModel and m_boxType, so
 * InitWithLayer must run before either is used.
 */
using UnityEngine;

/// <summary>
/// id 达到多少奖品组合
/// </summary>
public class HKBoxRewardItem : MonoBehaviour
{
    /// <summary>
    /// Takes object rather than a typed model, so the receiver has to cast it according to the box
    /// type.
    /// </summary>
    public delegate void ShowBoxRewardLayer(object _boxModel);
    /// <summary>
    /// 获取奖励按钮
    /// </summary>
    public UISprite m_getRewardButton;
    /// <summary>
    /// 对应需要的宝箱值
    /// </summary>
    public UILabel m_requireValueLabel;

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

    /// <summary>
    /// Holds either a LiveNessBoxModel or an InstanceStarsBox, and m_boxType decides which cast is
    /// used. It is assigned at runtime, which is why it is hidden in the inspector.
    /// </summary>
    [HideInInspector]
    public object m_boxModel;

    public int m_id;

    /// <summary>
    /// In InitWithLayer and ShowRewardEffect, 1 takes the LiveNessBoxModel path and every other
    /// value takes the InstanceStarsBox path.
    /// </summary>
    public int m_boxType;//1活跃度宝箱 2铜雀台宝箱

    void Start()
    {
        // Registered in Start, but the handler only works once InitWithLayer has stored a model.
        UIEventListener.Get(m_getRewardButton.gameObject).onClick += ShowReward;
    }
    /// <summary>
    /// 通过宝箱来更新
    /// </summary>
    public void InitWithLayer(object _boxModel, int _boxType)
    {
        this.m_boxModel = _boxModel;
        this.m_boxType = _boxType;
        int _id; string _box_icon; int _value;
        // The cast throws InvalidCastException if the model passed in does not match _boxType.
        if (m_boxType == 1)
        {
            LiveNessBoxModel model = (LiveNessBoxModel)m_boxModel;
            _id = model.id;
            _box_icon = model.box_icon;
            _value = model.activity;
            m_id = model.id;
        }
        else
        {
            InstanceStarsBox model = (InstanceStarsBox)m_boxModel;
            _id = model.id;
            _box_icon = model.box_icon;
            _value = model.need_stars;
            m_id = model.id;
        }

        // NGUI colour markup wraps the required value, so a value of 30 is shown as
        // "[C7E8EF]30[-]".
        m_requireValueLabel.text = string.Format("[C7E8EF]{0}[-]", _value);
        HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _box_icon);

        // Both status queries overwrite -2. If either returned a value other than a positive
        // number, 0 or -1, no branch below would run, and the icon set above would stay with no
        // can-get effects.
        int result = -2;
        if (m_boxType == 1)
        {
            result = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().WhetherGetRewardById(_id);
        }
        else
        {
            result = HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>.GetInstance().WhetherGetRewardById(_id);
        }

        //特效
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_getRewardEffect);
        Animation _anim = m_getRewardButton.GetComponent<Animation>();
        // A positive result means claimable, and the closed icon is kept while both can-get
        // effects are played with true.
        if (result > 0)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2, true);
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _box_icon);
        }
        else if (result == 0)
        {
            // 0 means already claimed, so the icon gets the "_Open" suffix; for example "box1"
            // becomes "box1_Open".
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2);
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _box_icon + "_Open");
        }
        else if (result == -1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2);
            HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _box_icon);
        }

        if (_anim != null)
        {
            // The button animation runs only while the chest is claimable.
            _anim.enabled = result > 0 ? true : false;
        }
    }
    /// <summary>
    /// 显示领取奖励回调
    /// </summary>
    private void ShowReward(GameObject _gameObject)
    {
        HKDebug.Log("领取奖励");
        // Clicks do nothing before InitWithLayer, without a listener, or for a box type other than
        // 1 or 2.
        if (m_boxModel != null)
        {
            if (m_showBoxRewardLayer != null)
            {
                if (m_boxType == 1)
                {
                    LiveNessBoxModel model = (LiveNessBoxModel)m_boxModel;
                    m_showBoxRewardLayer(model);
                }
                else if (m_boxType == 2)
                {
                    InstanceStarsBox model = (InstanceStarsBox)m_boxModel;
                    m_showBoxRewardLayer(model);
                }
            }
        }
    }

    /// <summary>
    /// Runs after a claim and does not re-query the status. m_boxModel must already be set, because
    /// box_icon is read from it.
    /// </summary>
    public void ShowRewardEffect()
    {
        string _box_icon;
        if (m_boxType == 1)
        {
            LiveNessBoxModel model = (LiveNessBoxModel)m_boxModel;

            _box_icon = model.box_icon;
        }
        else
        {
            InstanceStarsBox model = (InstanceStarsBox)m_boxModel;
            _box_icon = model.box_icon;
        }
        HKIconManager.SetImage(m_getRewardButton, HKAtlasDefine.COMMON_ICON, _box_icon + "_Open");
        //特效
        Animation _anim = m_getRewardButton.GetComponent<Animation>();
        if (_anim != null)
        {
            _anim.enabled = false;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect1, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_canGetEffect2, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_getRewardEffect, true);

        // Plays the chest-opening sound after the effects have been switched.
        HKAudio.Play("Sound_at_SceneTrap_BaoXiang");
    }
}
