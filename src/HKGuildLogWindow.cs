/*
 * Requests guild log data and, once SetData is called with it, fills a UITable with one item per
 * log group, newest key first. Items are pooled by index across calls. Missing items are created
 * from a prefab, and surplus ones are hidden rather than destroyed, so itemList only grows.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class HKGuildLogWindow : MonoBehaviour {
    public UITable table;
    public UISlider m_slider;
    public UILabel Label_NoLog;

    private List<HKGuildLogItem> itemList = new List<HKGuildLogItem>();

    void Start () {

    }

    public void OpenWin()
    {
        // Only sends the request; the table is filled later, when SetData is called with the
        // grouped log data.
        HKRequestManager.getInstance().GuildGetLog();
    }

    public void ShowState(bool hasLog)
    {
        table.gameObject.SetActive(hasLog);
        Label_NoLog.gameObject.SetActive(!hasLog);
    }

    public void SetData(Dictionary<string, List<GuildLogItemModel>> dic)
    {
        ShowState(dic.Count>0);
        if (dic.Count>0)
        {
            // Keys are compared as strings, so descending order puts "9" before "10".
            dic= dic.OrderByDescending(l => l.Key).ToDictionary(l => l.Key, l => l.Value);
        }
        int index = 0;
        foreach (var item in dic)
        {
            
            HKGuildLogItem newItem;
            // A pooled item at this index is reactivated and reused; past the end of the pool, a
            // new item is loaded and parented under the table at zero position and unit scale.
            if (itemList.Count > index)
            {
                newItem = itemList[index];
                newItem.gameObject.SetActive(true);
            }
            else
            {
                GameObject itemObject = HKResLoad.GetInstance().Load("GuildLogItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Guild") as GameObject;
                newItem = itemObject.GetComponent<HKGuildLogItem>();
                newItem.transform.parent = this.table.transform;
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                itemList.Add(newItem);
            }
            newItem.name = index.ToString();
            newItem.SetData(item.Key,item.Value);

            index++;
        }

        // Hides pooled items left over from larger earlier calls; with 5 pooled items and 3
        // groups, indices 3 and 4 are hidden.
        if (itemList.Count>dic.Count)
        {
            for (int a = dic.Count,max= itemList.Count; a < max; a++)
            {
                itemList[a].gameObject.SetActive(false);
            }
        }

        table.Reposition();
        m_slider.value = 0;

    }
}
