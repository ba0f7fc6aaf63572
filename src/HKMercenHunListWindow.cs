/*
 * Window listing the mercenary souls the player owns, with one prefab row per item id kept in
 * items. OnOpen rebuilds every row from the network data. UpdateItem and DeleteItem then change
 * single rows as counts change. A click finds the row's id and either shows the soul in the open
 * mercenary window or sends it as a guild donation request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵之魂列表窗口：按 HKMercenNetData.m_mercenHunNetData 列出拥有的佣兵之魂，
/// 数量变化时更新单项，数量为 0 时删除单项；点击一项在佣兵详情中显示该魂，从公会佣兵捐献打开时请求捐献该魂
/// </summary>
public class HKMercenHunListWindow : HKUIWindowBase
{
    public UIGrid grid;
    //单项预设：子节点 Icon(UISprite)、Name(UILabel)、Num(UILabel)
    public GameObject itemPrefab;

    /// <summary>
    /// Maps an item id to its row GameObject; OnItemClick depends on this map to find which id was
    /// clicked.
    /// </summary>
    private Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();

    public override void OnOpen()
    {
        // Rows left from a previous opening are destroyed so the list matches the current data
        // exactly.
        foreach (GameObject item in items.Values)
        {
            Destroy(item);
        }
        items.Clear();
        foreach (int itemId in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.Keys)
        {
            UpdateItem(itemId);
        }
    }

    /// <summary>
    /// 新增或刷新一项
    /// </summary>
    public void UpdateItem(int _itemId)
    {
        MercenHunItemModel model;
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.TryGetValue(_itemId, out model))
        {
            // An id that is missing from the network data is ignored here. Rows are removed only
            // through DeleteItem.
            return;
        }
        GameObject item;
        if (!items.TryGetValue(_itemId, out item))
        {
            item = NGUITools.AddChild(grid.gameObject, itemPrefab);
            item.name = _itemId.ToString();
            item.SetActive(true);
            UIEventListener.Get(item).onClick = OnItemClick;
            items.Add(_itemId, item);
            // The grid is repositioned only when a row is added; refreshing an existing row does
            // not change the layout.
            grid.Reposition();
        }
        item.transform.Find("Icon").GetComponent<UISprite>().spriteName = model.icon;
        item.transform.Find("Name").GetComponent<UILabel>().text = model.itemName;
        // Shows the count as owned/needed, for example 3/10.
        item.transform.Find("Num").GetComponent<UILabel>().text = string.Format("{0}/{1}", model.currNum, model.needNum);
    }

    public void DeleteItem(int _itemId)
    {
        GameObject item;
        if (!items.TryGetValue(_itemId, out item))
        {
            return;
        }
        items.Remove(_itemId);
        Destroy(item);
        grid.Reposition();
    }

    private void OnItemClick(GameObject _go)
    {
        // The clicked object is matched against the stored rows, so clicks on objects not in items
        // do nothing.
        foreach (KeyValuePair<int, GameObject> pair in items)
        {
            if (pair.Value != _go)
            {
                continue;
            }
            MercenHunItemModel model;
            // The mercenary window takes priority. If it is closed, or the soul is no longer in
            // the data, the donation branch is tried next.
            if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.TryGetValue(pair.Key, out model)
                && HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
            {
                HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>();
                window.detailInfo.SetData(model);
            }
            else if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildMercenDonationWindow))
            {
                // When picking a soul for a donation request, the request is sent and this list
                // window closes.
                HKRequestManager.getInstance().SendGuildMercenHunMsg(pair.Key);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenHunListWindow);
            }
            return;
        }
    }
}
