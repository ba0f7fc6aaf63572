/*
 * Lays out reward icons for a list of (item id, count) pairs in a UITable, pooling
 * HKLiveNessRewardModelItem views in m_rewardModelItems. Each call hides the views beyond the list
 * length, reuses or creates views by index and fills them from HKItemDataManager. It hides any
 * view whose item id is unknown, then repositions the table. Clicking an icon calls
 * ShowItemModelInfo, which opens the item information window for every known id except four.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKLiveNessRewardLayer : MonoBehaviour
{
    public UITable m_table;
    public GameObject m_rewardModelItem;

    public List<HKLiveNessRewardModelItem> m_rewardModelItems = new List<HKLiveNessRewardModelItem>();

    public void InitWithLayer(List<KeyValuePair<int, int>> _itemModelList)
    {
        int _currentItemCount = m_rewardModelItems.Count;
        List<KeyValuePair<int, int>> _newItemList = _itemModelList;

        // Surplus pooled views are hidden first, so a shorter list leaves no stale icons visible.
        if (_currentItemCount > _newItemList.Count)
        {
            for (var i = _newItemList.Count; i < _currentItemCount; i++)
            {
                var _young = m_rewardModelItems[i];
                _young.gameObject.SetActive(false);
            }
        }

        for (var i = 0; i < _newItemList.Count; i++)
        {
            HKLiveNessRewardModelItem _item = null;
            var _rewardModel = _newItemList[i];
            // Reuse pooled views where one exists at this index; otherwise instantiate, so the
            // pool grows only to the list length.
            if (i < m_rewardModelItems.Count)
            {
                _item = m_rewardModelItems[i];
            }
            else
            {
                GameObject _go = Instantiate(m_rewardModelItem);
                _go.transform.parent = m_table.transform;
                _go.transform.localScale = Vector3.one;
                _item = _go.GetComponent<HKLiveNessRewardModelItem>();
                m_rewardModelItems.Add(_item);
            }

            _item.gameObject.SetActive(true);
            // A count of 0 gives an empty label, and 5 gives "*5".
            _item.m_numLabel.text = _rewardModel.Value == 0 ? string.Empty : "*" + _rewardModel.Value.ToString();
            _item.m_itemId = _rewardModel.Key;

            var _itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_rewardModel.Key);

            if (_itemData != null)
            {
                string _gradeImg;
                // Stone items take their grade frame from getStoneGradeImg; all other kinds use
                // getGradeImg.
                if (_itemData.kind == (byte)HKItemDefine.ItemKind.Stone)
                {
                    _gradeImg = HKItemDefine.getStoneGradeImg((byte)_itemData.grade);
                }
                else
                {
                    _gradeImg = HKItemDefine.getGradeImg((byte)_itemData.grade);
                }
                HKIconManager.SetImage(_item.m_itemIconSprite, HKAtlasDefine.ITEM_ICON, _itemData.icon);
                HKIconManager.SetImage(_item.m_gradeSprite, HKAtlasDefine.COMMON_ICON, _gradeImg);
                _item.m_iconButton.normalSprite = _itemData.icon;
                _item.m_showItemInfo = ShowItemModelInfo;
            }
            else
            {
                // A view for an unknown id is hidden but keeps its pool slot, so later indexes
                // still line up.
                _item.gameObject.SetActive(false);
                HKDebug.LogMagenta("找不到物品id = " + _rewardModel.Key, "HKDEBUG");
            }
        }

        m_table.Reposition();
    }

    /// <summary>
    /// Returns without doing anything for unknown ids and for ids 101 to 104. For any other id it
    /// opens ItemInfomationWindow and initialises it with that id.
    /// </summary>
    public void ShowItemModelInfo(int _itemModelId)
    {
        var _itemModelData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemModelId);
        if (_itemModelData == null)
        {
            return;
        }

        if (_itemModelId == 103 || _itemModelId == 102 ||
            _itemModelId == 101 || _itemModelId == 104)
        {
            return;
        }

        var _itemInfoWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
        var _infomationWindow = _itemInfoWindow.GetComponent<HKUIItemInfomationWindow>();

        _infomationWindow.Init(_itemModelId);
    }


}
