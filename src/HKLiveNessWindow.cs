/*
 * A window showing activity points. Every OnOpen fills the scroll list with LiveNessModel entries,
 * lays out a box reward item for each box model along a slider track, sets the slider fill and
 * shows the current points. Box items are created once per box id and kept in
 * m_liveNessRewardItemDic, so later opens only re-initialise them. A click on a list row opens the
 * description layer, and a click on a box opens m_boxRewardLayer.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKLiveNessWindow : HKUIWindowBase
{
    //活跃度列表主容器
    public AdvenceListContent m_advenceListContent;

    public GameObject m_livenNessRewardItemParent;
    public GameObject m_liveNessRewardItem;
    //活跃点描述界面
    public GameObject m_activeDesLayer;
    public HKLiveNessBoxRewardLayer m_boxRewardLayer;

    public UIButton m_closeLayer;
    public UIButton m_closeActiveDesLayerButton;
    public UILabel m_currentLiveNessValueLabel;
    public UILabel m_activeDesLabel;

    public Dictionary<int, HKBoxRewardItem> m_liveNessRewardItemDic = new Dictionary<int, HKBoxRewardItem>();

    public override void OnOpen()
    {
        base.OnOpen();
        // The list, boxes and points label are rebuilt on every open, not only the first.
        InitWithLayer();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void Start()
    {
        EventDelegate.Add(m_closeLayer.onClick, CloseWindow);
        EventDelegate.Add(m_closeActiveDesLayerButton.onClick, CloseActiveDesWindow);

        // Start runs once, so the button and list handlers are registered a single time.
        m_advenceListContent.onItemClick += ShowActiveDes;
    }

    void ShowActiveDes(BaseListItem _baseListItem)
    {
        // The row is cast with "as", so only HKLiveNessScrollItem rows are expected here.
        var _liveNessScrollItem = _baseListItem as HKLiveNessScrollItem;
        m_activeDesLayer.SetActive(true);
        m_activeDesLabel.text = _liveNessScrollItem.m_livenNessModel.play_des_i18n;
    }

    void InitWithLayer()
    {
        var _itemList = new List<object>();
        // The models are copied into a List<object> because setData takes untyped items.
        var _liveNessModelList = HKSingletonMonoBehaviour<HKLiveNessDataManager>.GetInstance().GetLiveNewwModelList();

        for (var i = 0; i < _liveNessModelList.Count; i++)
        {
            _itemList.Add(_liveNessModelList[i]);
        }

        m_advenceListContent.setData(_itemList);

        InitWithBoxReward();
        m_currentLiveNessValueLabel.text = string.Format("[7eadb8]当前活跃度   [C7E8EF]{0}[-][-]", HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentLiveNessValue);
    }

    void InitWithBoxReward()
    {
        //本场活动一共需要的活跃度
        float _maxActivityValue = HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().GetMaxLiveNessValue();

        var _activeBoxModelCollection = HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().activeBoxModels.Values;
        foreach (var _activeBoxModel in _activeBoxModelCollection)
        {
            HKBoxRewardItem _boxReward;
            // An id already in the dictionary reuses its existing item, and only unseen ids create
            // a new one.
            bool _hasKey = m_liveNessRewardItemDic.TryGetValue(_activeBoxModel.id, out _boxReward);
            if (_hasKey)
            {
                //宝箱已经存在
            }
            else
            {
                GameObject _go = Instantiate(m_liveNessRewardItem);
                _go.transform.parent = m_livenNessRewardItemParent.transform;
                _go.transform.localScale = Vector3.one;
                // The x position is 1427 * activity / max. For example, activity 50 with max 200
                // gives 356.75, and y is fixed. The position is set only when the item is created.
                _go.transform.localPosition = new Vector3(1427.0f * (_activeBoxModel.activity / _maxActivityValue), 100.03f, 0.0f);
                _go.SetActive(true);

                _boxReward = _go.GetComponent<HKBoxRewardItem>();
                _boxReward.m_showBoxRewardLayer += ShowBoxRewardLayer;
                m_liveNessRewardItemDic.Add(_activeBoxModel.id, _boxReward);
            }
            if (_boxReward != null)
            {
                // Every box is re-initialised on each open, whether it was just created or reused.
                _boxReward.InitWithLayer(_activeBoxModel, 1);
            }
        }

        var _bossSlider = m_livenNessRewardItemParent.GetComponent<UISlider>();
        if (_bossSlider != null)
        {
            var _tempValue = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentLiveNessValue / _maxActivityValue;
            // The fill is current / max, capped at 1. For example, 250 / 200 gives 1.25, which
            // becomes 1.0.
            var _useValue = _tempValue > 1.0f ? 1.0f : _tempValue;
            _bossSlider.value = _useValue;
        }
    }

    void ShowBoxRewardLayer(object _boxModel)
    {
        // The event payload is cast to LiveNessBoxModel before the reward layer is shown.
        var _realBoxModel = (LiveNessBoxModel)_boxModel;
        m_boxRewardLayer.gameObject.SetActive(true);
        m_boxRewardLayer.InitWithLayer(_realBoxModel);
    }

    void CloseActiveDesWindow()
    {
        m_activeDesLayer.SetActive(false);
    }

    void CloseWindow()
    {
        // Closes this window through the UI manager by its window type.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LiveNessWindow, true);
    }
}
