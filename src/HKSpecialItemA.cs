/*
 * Shows one campaign row as a dedicated panel: its validity text, description, a progress line, a
 * get or pay button and up to rewardItemList.Count reward slots. SetData picks the button state
 * from the row and fills the fixed slots. The get button hands the row to onGetReward, while the
 * pay button requests recharge info and closes the activity window.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpecialItemA : MonoBehaviour {
    public UILabel validityLabel;
    public UILabel descLabel;
    public UILabel progressLabel;
    public UIButton getBtn;
    public UIButton payBtn;

    public HKWelfareData dataVo;
    public List<HKRewardItem> rewardItemList = new List<HKRewardItem>();

    /// <summary>
    /// Assigned by the owning window; while it is null the get button does nothing.
    /// </summary>
    public OnGetRewardDelegate onGetReward;

    private void Awake() {
        EventDelegate.Add(getBtn.onClick, OnBtnClick);
        EventDelegate.Add(payBtn.onClick, OnBtnClick);
    }

    private void OnBtnClick() {
        UIButton btn = UIButton.current as UIButton;
        if (btn == getBtn) {
            if (onGetReward != null) {
                onGetReward(dataVo);
            }
        } else if (btn == payBtn) {
            HKRequestManager.getInstance().reqRechargeInfo();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ActivityWindow);
        }
    }

    public void SetData(HKWelfareData vo) {
        dataVo = vo;

        validityLabel.text = dataVo.show_time;
        descLabel.text = dataVo.activity_desc;

        // Three states: a completed row hides both buttons and leaves progressLabel as it was, a
        // claimable row shows the get button and the target value, and otherwise the pay button
        // shows Progress against value. The bracketed hex codes are NGUI colour tags closed by
        // [-].
        if (dataVo.isComplete) {
            if (payBtn.gameObject.activeSelf) {
                payBtn.gameObject.SetActive(false);
            }
            if (getBtn.gameObject.activeSelf) {
                getBtn.gameObject.SetActive(false);
            }
        } else if (dataVo.canGetReward()) {
            if (payBtn.gameObject.activeSelf) {
                payBtn.gameObject.SetActive(false);
            }
            if (!getBtn.gameObject.activeSelf) {
                getBtn.gameObject.SetActive(true);
            }

            progressLabel.text = string.Format("[7eadb8]您已累计充值 [c7e8ef]{0}[-] 元,点击领取奖励[-]", dataVo.value);
        } else {
            progressLabel.text = string.Format("[7eadb8]您已经累计充值 [c7e8ef]{0}[2fdcd6] / [-]{1}[-] 元,点击立即充值[-]", dataVo.Progress, dataVo.value);

            if (!payBtn.gameObject.activeSelf) {
                payBtn.gameObject.SetActive(true);
            }
            if (getBtn.gameObject.activeSelf) {
                getBtn.gameObject.SetActive(false);
            }
        }


        Dictionary<int, List<KeyValuePair<int, int>>> local_add_goods = dataVo.local_add_goods;

        List<KeyValuePair<int, int>> _item = new List<KeyValuePair<int, int>>();
        List<KeyValuePair<int, int>> tmpList;
        int occup = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        // Occupation-specific goods come before the shared -1 list here, so they fill the slots
        // first.
        int[] occups = new int[] { occup, -1 };
        foreach (int value in occups) {
            if (local_add_goods.TryGetValue(value, out tmpList)) {
                foreach (var kv in tmpList) {
                    _item.Add(new KeyValuePair<int, int>(kv.Key, kv.Value));
                }
            }
        }

        if (dataVo.add_gold != 0) {
            _item.Add(new KeyValuePair<int, int>(102, dataVo.add_gold));
        }
        if (dataVo.add_diamond != 0) {
            _item.Add(new KeyValuePair<int, int>(104, dataVo.add_diamond));
        }

        CreateRewardList(_item);
    }

    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData) {
        // Slots are fixed and never instantiated: with 3 slots and 5 pairs the last 2 pairs are
        // not shown, and with 3 slots and 2 pairs the third slot is hidden.
        for (int i=0; i<rewardItemList.Count; i++) {
            HKRewardItem item = rewardItemList[i];
            if (i < _itemListData.Count) {
                KeyValuePair<int, int> kv = _itemListData[i];
                item.SetShowInfo(kv.Key, kv.Value, false);
                item.gameObject.SetActive(true);
            } else {
                item.gameObject.SetActive(false);
            }
        }
    }

    public delegate void OnGetRewardDelegate(HKWelfareData _item);
}
