/*
 * Left-hand rift list. RequestList asks the server, and the reply arrives through SetData. SetData
 * reuses pooled rows, instantiates new ones from itemPrefab only when the reply is longer than the
 * pool, and hides the surplus. Clicking a row opens the details popup with that row's model, and
 * UpdateItem refreshes the rows matching one rift id. The refresh button calls RequestList, and
 * the team button asks HKRiftNetData to open the team list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKRiftListWindow : MonoBehaviour
{
    public HKRiftDetailsTips riftDetailsTips;

    public UITable table;
    public UIScrollView scrollView;

    /////////////////////////
    //      左侧排版的数据显示
    /////////////////////////
    public GameObject itemPrefab;
    private List<HKRiftListItem> itemList = new List<HKRiftListItem>();
    public UIButton btnTeam;
    public UIButton btnRefresh;
    // Use this for initialization
    void Start()
    {
        //点击事件
        EventDelegate.Add(btnTeam.onClick, OnBtnClick);
        EventDelegate.Add(btnRefresh.onClick, OnBtnClick);
    }
    void OnBtnClick()
    {
        UIButton currBtn = UIButton.current;
        if (currBtn == btnTeam)
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().OpenTeamListWin();
        }
        else if (currBtn == btnRefresh)
        {
            RequestList();//刷新
        }

    }
    //请求 玩家入侵 请求
    public void RequestList()
    {
        HKRequestManager.getInstance().RiftGetList();
    }

    //从服务器返回
    public void SetData(List<RiftListItemModel> list)
    {
        for (int i = 0, len = list.Count; i < len; i++)
        {
            GameObject item;
            HKRiftListItem riftItem;
            // Rows are reused by position; a new one is created only past the end of the pool.
            if (itemList.Count > i)
            {
                riftItem = itemList[i];
            }
            else
            {
                item = GameObject.Instantiate(itemPrefab);
                riftItem = item.GetComponent<HKRiftListItem>();

                // New rows are parented under the table with zero local position and unit scale,
                // so that Reposition lays them out.
                riftItem.transform.parent = this.table.transform;
                riftItem.transform.localPosition = Vector3.zero;
                riftItem.transform.localScale = Vector3.one;
                // The click handler is attached only when a row is created, so reusing a row never
                // stacks handlers.
                UIEventListener.Get(item).onClick += OnItemClick;
                itemList.Add(riftItem);
            }

            riftItem.gameObject.SetActive(true);
            riftItem.name = i.ToString();
            riftItem.SetData(list[i]);
        }
        // Example: with 5 pooled rows and a 3-item reply, rows 3 and 4 are hidden but kept for
        // later replies.
        if (itemList.Count > list.Count)
        {
            for (int i = list.Count, len = itemList.Count; i < len; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        //排列
        table.Reposition();
        // After the relayout, the scroll bar and the view are reset to their starting position.
        scrollView.verticalScrollBar.value = 0f;
        scrollView.ResetPosition();
    }

    //入侵队列点击-右上角队伍信息
    void OnItemClick(GameObject go)
    {
        HKRiftListItem item = go.GetComponent<HKRiftListItem>();

        //设置
        riftDetailsTips.SetData(item.GetCurrModel());
    }

    //单个副本刷新
    public void UpdateItem(RiftListItemModel _model)
    {
        HKRiftListItem item;
        for (int i = 0; i < itemList.Count; i++)
        {
            item = itemList[i];
            // Matches by id across all pooled rows, hidden ones included.
            if (item.currModel.id == _model.id)
            {
                item.SetData(_model);
            }
        }
    }
}
