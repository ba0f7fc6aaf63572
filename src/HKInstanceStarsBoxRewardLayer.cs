/*
 * Popup for a star chest. InitWithLayer stores the box, shows its name and rewards, and labels the
 * main button according to the claim status. The main button either just closes the popup or sends
 * a claim for an unclaimed box and then closes; the other button only closes.
 */
using UnityEngine;

public class HKInstanceStarsBoxRewardLayer : MonoBehaviour {

    public UILabel m_boxName;
    public UIButton m_getRewardButton;
    public UIButton m_closeLayerButton;
    public HKLiveNessRewardLayer m_rewardLayer;

    private InstanceStarsBox m_instanceStarsBox;

    void Start() {
        EventDelegate.Add(m_getRewardButton.onClick, GetReward);
        EventDelegate.Add(m_closeLayerButton.onClick, CloseLayer);
    }

    private void GetReward() {
        UILabel tempLabel = m_getRewardButton.GetComponentInChildren<UILabel>();
        // The label text set by InitWithLayer doubles as the state: the close literal only hides
        // the layer.
        if (tempLabel.text == "关闭") {
            gameObject.SetActive(false);
            return;
        }
        bool isGetReward = HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>
            .GetInstance()
            .HasGetReward(m_instanceStarsBox.id);

        // HasGetReward is checked again so a box already claimed sends no request; the layer hides
        // either way.
        if (!isGetReward) {
            HKRequestManager.getInstance().GetInstanceStarsBox(m_instanceStarsBox.id);
        }
        gameObject.SetActive(false);
    }

    private void CloseLayer() {
        gameObject.SetActive(false);
    }

    public void InitWithLayer(InstanceStarsBox _boxModel) {
        m_instanceStarsBox = _boxModel;
        m_boxName.text = m_instanceStarsBox.box_name_i18n;
        m_rewardLayer.InitWithLayer(m_instanceStarsBox.rewardItemList);

        int tempStatus = HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>
            .GetInstance()
            .WhetherGetRewardById(m_instanceStarsBox.id);

        UILabel tempLabel = m_getRewardButton.GetComponentInChildren<UILabel>();
        // A positive status shows the claim label; zero or below shows the close label that
        // GetReward tests for.
        if (tempStatus > 0) {
            tempLabel.text = "领取";
        }
        else {
            tempLabel.text = "关闭";
        }
    }
}
