/*
 * Sets up a row of HKTreaSureItem resource slots under a UIGrid. It forwards each slot's add-icon
 * and icon clicks as global events carrying the slot type, and refreshes all slot values whenever
 * the object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKPlayerTreaSure : MonoBehaviour
{
    public UIGrid m_table;
    [HideInInspector]
    public List<HKTreaSureItem> itemList = new List<HKTreaSureItem>();

    #region Public Func
    /// <summary>
    /// Must run before clicks are forwarded. It subscribes to the items found in the children at
    /// the time of the call, so calling it again adds the handlers a second time.
    /// </summary>
    public void Init()
    {
        m_table.onReposition = OnReposition;
        itemList = NGUITools.FindInChildren<HKTreaSureItem>(gameObject);
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].onAddIconClick += OnItemClick;
            itemList[i].onItemIconClick += OnBgClick;
        }
    }

    #endregion

    #region Private Func
    private void OnItemClick(HKTreaSureItem _item)
    {
        // Add-icon clicks broadcast event 1097 with the slot's type. Icon clicks broadcast 1098.
        HKEventSystem.getInstance().broadcastEvent(1097, _item.type);
    }

    private void OnBgClick(HKTreaSureItem _item)
    {
        HKEventSystem.getInstance().broadcastEvent(1098, _item.type);
    }
    /// <summary>
    /// 显示初始化数据
    /// </summary>
    void OnEnable()
    {
        RefreshShow();
    }
   public void RefreshShow()
   {
       for (int i = 0; i < itemList.Count; i++)
       {
           itemList[i].RefreshData();
       }
   }

    private void OnReposition()
    {
        // After the grid repositions, every widget under it is invalidated so it redraws at its
        // new place.
        List<UIWidget> _uiWidgetList = NGUITools.FindInChildren<UIWidget>(m_table.gameObject);
        for (int i = 0; i < _uiWidgetList.Count; i++)
        {
            _uiWidgetList[i].Invalidate(true);
        }
    }
    #endregion
}
