/*
 * Pages a guild list into a recycled scroll list. OpenWin resets state and requests page 1,
 * dragging to the bottom requests the next page, and the search button asks for either page 1 or a
 * keyword search. Responses arrive in SetData, which replaces or appends to list depending on the
 * list type and page number, rebinds the wrap and wires each row's join callback. m_wrapIndex
 * holds where the view should land, and OnReady applies it once the wrap is ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildApplicationWindow : MonoBehaviour
{
    public UIInput inputSearch;
    public UIButton btnSearch;

    public UIScrollView scrollView;
    public AdvenceListContent m_wrap;

    /// <summary>
    /// The index OnReady scrolls the wrap to: 0 after a reset, or the last loaded entry before a
    /// next-page request, so the view stays in place after the append.
    /// </summary>
    int m_wrapIndex = 0;

    public List<GuildApplicationItemModel> list = new List<GuildApplicationItemModel>();
    public int currPageCount = 0;
    public int currPageNum = 1;
    /// <summary>
    /// The kind of list currently loaded; a response of a different type replaces the list instead
    /// of appending to it.
    /// </summary>
    private int currType = 0;

    void Awake()
    {
        EventDelegate.Add(btnSearch.onClick, OnBtnClick);
        scrollView.onDragFinished += OnDragFinished;
    }

    void OnDragFinished()
    {
        // Passing bounds.min as both corners measures only how far the content's bottom edge must
        // move to fit the panel; a y of 1 or less counts as reaching the bottom.
        Vector3 restraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);

        if (restraint.y <= 1f)
        {
            // With the last page already loaded, for example currPageNum 3 of currPageCount 3, no
            // request is sent.
            if (currPageNum >= currPageCount)
            {
                return;
            }
            m_wrapIndex = list.Count - 1;
            scrollView.UpdateScrollbars(true);
            HKRequestManager.getInstance().GuildGetList(currPageNum + 1);
        }
    }

    public void OpenWin()
    {
        currPageCount = 0;
        currType = 0;
        list.Clear();
        m_wrapIndex = 0;
        currPageNum = 1;
        inputSearch.value = string.Empty;

        HKRequestManager.getInstance().GuildGetList(currPageNum);
    }

    void OnBtnClick()
    {
        UIButton click = UIButton.current;
        if (click == btnSearch)
        {
            SearchGuldName();
        }
    }

    void SearchGuldName()
    {
        string keyWord = inputSearch.value.Trim();
        if (keyWord.Length == 0)
        {
            HKRequestManager.getInstance().GuildGetList(1);
        }
        else
        {
            HKRequestManager.getInstance().GuildSearch(keyWord);
        }
    }

    public void SetData(List<GuildApplicationItemModel> _list, int _type, int _pageSize, int _pageCount, int _currPageNum)
    {
        if (currType != _type)
        {
            m_wrapIndex = 0;
            list.Clear();
            currType = _type;
        }
        else
        {
            if (_currPageNum == 1)
            {
                m_wrapIndex = 0;
                list.Clear();
            }
            else
            {
                // Pages that are repeated or late are dropped: with page 2 loaded, a second page-2
                // response returns without appending.
                if (currPageNum >= _currPageNum)
                    return;
            }
        }
        currPageNum = _currPageNum;
        currPageCount = _pageCount;

        list.AddRange(_list);

        m_wrap.setData(list.ConvertAll<object>(l => l));

        // OnReady is attached only when no handler is present, so repeated SetData calls do not
        // stack it.
        if (m_wrap.onReady == null)
        {
            m_wrap.onReady += OnReady;
        }

        // Every row the wrap holds is rewired on each call so its join clicks reach OnJoinClick.
        var items = m_wrap.getItemList();
        for (int i = 0, cnt = items.Count; i < cnt; i++)
        {
            var item = items[i] as HKGuildApplicationItem;
            item.OnJoinClick = OnJoinClick;
        }
    }

    void OnReady()
    {
        m_wrap.index = m_wrapIndex;
        m_wrap.PanelInvalidate();
    }

    void OnJoinClick(GuildApplicationItemModel model)
    {
        HKRequestManager.getInstance().GuildJoin(model.id);
    }

    public void ChangeListByApplication(int id)
    {
        // Searches the wrap's own data list; the local name hides the list field. Only the first
        // entry with a matching id is marked and redrawn.
        var list = m_wrap.GetDataList();
        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            var item = list[i] as GuildApplicationItemModel;
            if(item.id==id)
            {
                item.isApplication = true;
                m_wrap.RefReshItem(item);
                break;
            }
        }
    }
}
