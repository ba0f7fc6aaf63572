/*
 * Builds children from a prefab for the entries of a data list, lays them out in a column or a
 * row, and calls onReady in the next LateUpdate after data is set. setData grows a pool of
 * children that never shrinks, hides the ones beyond the data, gives each used child its position
 * and entry, and then calls PanelInvalidate to place every child relative to index. Clicks from
 * any child pass through OnItemClicked to whatever onItemClick holds at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 列表容器：按数据列表由 itemPrefab 生成子项(BaseListItem)并依次排列
/// setData 同步生成并刷新子项，排列完成后的下一帧执行 onReady；index + PanelInvalidate 把第 index 项滚动到首位
/// </summary>
public class AdvenceListContent : MonoBehaviour
{
    public delegate void OnItemClickDelegate(BaseListItem _item);

    /// <summary>
    /// 子项模板
    /// </summary>
    public GameObject itemPrefab;
    /// <summary>
    /// 子项间距
    /// </summary>
    public float cellSize = 100f;
    /// <summary>
    /// 竖向排列(否则横向)
    /// </summary>
    public bool isVertical = true;

    /// <summary>
    /// 显示在首位的数据位置
    /// </summary>
    public int index;

    public OnItemClickDelegate onItemClick;
    public Action onReady;

    private List<object> dataList = new List<object>();
    private readonly List<BaseListItem> itemList = new List<BaseListItem>();
    private bool isWaitReady;

    public void setData(List<object> _dataList)
    {
        // A null list counts as empty, which hides every pooled child.
        dataList = _dataList ?? new List<object>();
        while (itemList.Count < dataList.Count)
        {
            BaseListItem item = CreateItem();
            // If CreateItem fails, the pool can stay shorter than the data, so the later loops use
            // itemList.Count and do not assume one child per entry.
            if (item == null)
            {
                break;
            }
            itemList.Add(item);
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            bool used = i < dataList.Count;
            // Children beyond the data stay inactive in the pool and are reused when a longer list
            // comes.
            itemList[i].gameObject.SetActive(used);
            if (used)
            {
                itemList[i].OnSetItemData(i, dataList[i]);
            }
        }
        PanelInvalidate();
        isWaitReady = true;
    }

    public List<object> GetDataList()
    {
        return dataList;
    }

    public int GetDataLength()
    {
        return dataList.Count;
    }

    /// <summary>
    /// 正在使用的子项
    /// </summary>
    public List<BaseListItem> getItemList()
    {
        return itemList.GetRange(0, Mathf.Min(itemList.Count, dataList.Count));
    }

    public BaseListItem GetItem(int _index)
    {
        // This also covers the case where there are more data entries than children because item
        // creation failed.
        if (_index < 0 || _index >= dataList.Count || _index >= itemList.Count)
        {
            return null;
        }
        return itemList[_index];
    }

    /// <summary>
    /// 数据所在位置，没有返回-1
    /// </summary>
    public int GetIndex(object _data)
    {
        return dataList.IndexOf(_data);
    }

    /// <summary>
    /// 刷新显示该数据的子项
    /// </summary>
    public void RefReshItem(object _data)
    {
        BaseListItem item = GetItem(GetIndex(_data));
        if (item != null)
        {
            // IndexOf matches the first equal entry, so a duplicate entry refreshes only its first
            // child.
            item.OnSetItemData(GetIndex(_data), _data);
        }
    }

    /// <summary>
    /// 按 index 重新排列子项
    /// </summary>
    public void PanelInvalidate()
    {
        // index is clamped to the data, and to 0 when the list is empty. For example, with index
        // 5, three entries and a cellSize of 100 in a column, first is 2, so child 0 sits at y 200
        // and child 2 sits at y 0.
        int first = Mathf.Clamp(index, 0, Mathf.Max(0, dataList.Count - 1));
        for (int i = 0; i < itemList.Count; i++)
        {
            float offset = (i - first) * cellSize;
            itemList[i].transform.localPosition = isVertical ? new Vector3(0, -offset, 0) : new Vector3(offset, 0, 0);
        }
    }

    void LateUpdate()
    {
        if (!isWaitReady)
        {
            return;
        }
        // Clearing the flag first makes onReady run once for each setData; if onReady calls
        // setData again, it runs once more in the following LateUpdate.
        isWaitReady = false;
        if (onReady != null)
        {
            onReady();
        }
    }

    private BaseListItem CreateItem()
    {
        if (itemPrefab == null)
        {
            HKDebug.Error("列表没有设置子项模板:" + name, "UI");
            return null;
        }
        GameObject go = Instantiate(itemPrefab);
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        // Count before the add is the new child's position in the pool.
        go.name = itemList.Count.ToString();
        BaseListItem item = go.GetComponent<BaseListItem>();
        if (item == null)
        {
            HKDebug.Error("列表子项模板没有 BaseListItem:" + name, "UI");
            // The instance has no BaseListItem, so it is removed instead of being left under the
            // list.
            Destroy(go);
            return null;
        }
        // Routing through OnItemClicked lets onItemClick be set or replaced after the children
        // already exist.
        item.onItemClick = OnItemClicked;
        return item;
    }

    private void OnItemClicked(BaseListItem _item)
    {
        if (onItemClick != null)
        {
            onItemClick(_item);
        }
    }
}
