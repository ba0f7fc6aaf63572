/*
 * Record page: date tabs on the left and, on the right, the records for the selected date, found
 * by tab id in a dictionary from the server. SetData fills the tabs and shows the first date's
 * records. Clicking a tab recolours the old and new tabs, moves the select sprite under the new
 * one and refills the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIHuntKillRecordWindow : MonoBehaviour
{
    public UILabel labelNoData;
    public UISprite spriteDateSelect;
    public HKHuntKillRecordDateItem[] dateItem;
    public AdvenceListContent m_wrap;
    
    /// <summary>
    /// Id of the date shown on the right; clicks on a tab with this id are ignored.
    /// </summary>
    private int currDateItemId = 0;
    private HKHuntKillRecordDateItem currItem = null;
    private Dictionary<int, List<HKHuntKillItemModel>> dic = new Dictionary<int, List<HKHuntKillItemModel>>();

    private void Awake()
    {
        for (int i = 0; i < dateItem.Length; i++)
        {
            UIEventListener.Get(dateItem[i].gameObject).onClick += this.OnDateItemClick;
        }
    }

    private void OnDateItemClick(GameObject go)
    {
        HKHuntKillRecordDateItem component = go.GetComponent<HKHuntKillRecordDateItem>();
        if (component.id == this.currDateItemId)
        {
            return;
        }
        if (null!=this.currItem)
        {
            this.currItem.SetDateLabel(false);
        }
        this.currItem = component;
        this.currItem.SetDateLabel(true);
        // Every tab id must be a key in dic, or the indexer throws.
        this.SetRightData(dic[component.id],component.id);
    }

    public void SetData(List<HKHuntKillRecordDateItemModel> _list,Dictionary<int,List<HKHuntKillItemModel>> _dic)
    {
        this.currDateItemId = 0;
        this.labelNoData.gameObject.SetActive(_list.Count<=0);
        this.spriteDateSelect.gameObject.SetActive(_list.Count > 0);
        this.SetLeftData(_list);
        // The dictionary is replaced before the default lookup, so the first date is read from the
        // new data.
        this.dic = _dic;
        if (_list.Count==0)
        {
            return;
        }
        int defaultID = _list[0].id;
        this.SetRightData(dic[defaultID], defaultID);
    }

    public void SetRightData(List<HKHuntKillItemModel> _list,int dateItemId)
    {
        this.currDateItemId = dateItemId;
        foreach(HKHuntKillRecordDateItem item in this.dateItem)
        {
            // Hidden tabs are skipped, because they can still hold ids from an earlier data set.
            if (item.gameObject.activeInHierarchy && item.id == dateItemId)
            {
                this.spriteDateSelect.transform.parent = item.transform;
                // Reparents the select sprite under the chosen tab, 45 units below its centre.
                this.spriteDateSelect.transform.localPosition = new Vector3(0f, -45f, 0);
            }
        }
        m_wrap.setData(_list.ConvertAll<object>(l => l));
    }

    public void SetLeftData(List<HKHuntKillRecordDateItemModel> _list)
    {
        for (int i = 0; i < this.dateItem.Length; i++)
        {
            HKHuntKillRecordDateItem item = this.dateItem[i];
            // For example, with 2 dates and 4 tabs, tabs 0 and 1 are shown and filled, and tabs 2
            // and 3 are hidden with their old data.
            item.gameObject.SetActive(_list.Count > i);
            if (_list.Count > i)
            {
                item.SetData(_list[i]);
            }
        }
    }
}
