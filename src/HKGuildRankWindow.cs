/*
 * Shows a paged list of guilds with a name search. Opening resets paging and requests page 1.
 * Dragging to the bottom of the scroll view requests the next page until the known page count is
 * reached. SetData appends each page to the accumulated list, or starts over on a new result type
 * or on page 1, and restores the scroll position once the widget is ready.
 */
using UnityEngine;

public class HKGuildRankWindow : MonoBehaviour
{
    public UIInput inputSearch;
    public UIButton btnSearch;
    public UIScrollView scrollView;
    public AdvenceListContent m_wrap;
    public int currPageNum = 1;//第几页
    private int m_wrapIndex;
    public int currPageCount;

    private int currType;


    public System.Collections.Generic.List<GuildApplicationItemModel> list = new System.Collections.Generic.List<GuildApplicationItemModel>();

    void Awake()
    {
        EventDelegate.Add(btnSearch.onClick, OnBtnClick);

        scrollView.onDragFinished += OnDragFinished;
    }

    void OnDragFinished()
    {
        // A vertical constrain offset of at most 1 is treated as the view resting at its bottom
        // edge.
        Vector3 vec = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);
        if (vec.y <= 1f)
        {
            //下拉
            if (currPageNum >= currPageCount)
            {
                return;
            }
            // The index of the last current row is kept so OnReady can scroll back to it after the
            // next page is appended.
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
        UIButton btn = UIButton.current;

        if (btn == btnSearch)
        {
            //搜索
            SearchGuldName();
        }
    }

    void SearchGuldName()
    {
        string valueStr = inputSearch.value.Trim();
        if (valueStr.Length == 0)
        {
            //返回全部列表
            HKRequestManager.getInstance().GuildGetList(1);
        }
        else
        {
            //返回搜索列表
            HKRequestManager.getInstance().GuildSearch(valueStr);
        }
    }


    public void SetData(System.Collections.Generic.List<GuildApplicationItemModel> _list, int _type, int _pageSize, int _pageCount, int _currPageNum)
    {
        if (currType != _type)
        {
            m_wrapIndex = 0;
            list.Clear();
            currType = _type;
        }
        else if (_currPageNum == 1)
        {
            m_wrapIndex = 0;
            list.Clear();
        }
        else if (currPageNum >= _currPageNum)
        {
            return;
        }

        currPageNum = _currPageNum;
        currPageCount = _pageCount;
        list.AddRange(_list);

        m_wrap.setData(list.ConvertAll(l => (System.Object)l));

        // OnReady is subscribed only while no handler is attached, which avoids one extra
        // subscription per page.
        if (m_wrap.onReady == null)
            m_wrap.onReady += OnReady;
    }

    void OnReady()
    {
        m_wrap.index = m_wrapIndex;
        m_wrap.PanelInvalidate();
    }
}
