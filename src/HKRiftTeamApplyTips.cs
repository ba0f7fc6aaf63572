/*
 * Manages the list of requests to join a rift defence team. RequestShow sends the list request and
 * shows the panel. SetData fills the list, shows the "no message" label when the list is empty,
 * and wires each row's refuse and agree callbacks to HKRiftNetData.RiftHandleApplyDefense with the
 * request id. SetListForManage drops one handled request by id and reloads the list. The clear
 * button asks the server to empty the whole list.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKRiftTeamApplyItem : BaseListItem
{
    public HKPlayerItem playerItem;
    public UIButton btnRefuse;
    public UIButton btnAgree;

    [HideInInspector]
    public RiftTeamApplyItemModel currModel;

    public OnRefuseClickDelegate OnRefuseClick;
    public delegate void OnRefuseClickDelegate(RiftTeamApplyItemModel model);

    public OnAgreeClickDelegate OnAgreeClick;
    public delegate void OnAgreeClickDelegate(RiftTeamApplyItemModel model);

    void Start()
    {
        EventDelegate.Add(btnRefuse.onClick, OnBtnClick);
        EventDelegate.Add(btnAgree.onClick, OnBtnClick);
    }

    public void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        // UIButton.current tells apart the two buttons that share this handler.
        if (btn == btnRefuse)
        {
            OnRefuseClick(currModel);
        }
        else if (btn == btnAgree)
        {
            OnAgreeClick(currModel);
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        this.gameObject.SetActive(obj != null);
        if (obj == null)
        {
            currModel = null;
            return;
        }
        // Non-null data is cast to RiftTeamApplyItemModel and pushed to the embedded player item
        // before the base class stores the index and data.
        InitWityItem(obj as RiftTeamApplyItemModel);
        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(RiftTeamApplyItemModel _model)
    {
        currModel = _model;

        playerItem.SetData(_model.playerItemModel);
    }
}
public class HKRiftTeamApplyTips : MonoBehaviour {
    public AdvenceListContent m_wrap;
    public UILabel labelNoMess;
    public GameObject closeBGObj;
    public UIButton btnClear;

	void  Start ()
	{
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
        EventDelegate.Add(btnClear.onClick, OnBtnClick);
	}
    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
        //打开摇杆
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
    }
    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == btnClear)
        {
            //一键清空申请列表
            HKRequestManager.getInstance().RiftClearTeamApplyList();
        }
    }
    public void RequestShow() 
    {
        // The request is sent before the panel is shown. The list itself is filled later through
        // SetData.
        HKRequestManager.getInstance().RiftTeamApplyList();
        gameObject.SetActive(true);
    }

    public void SetData(List<RiftTeamApplyItemModel> _list)
    {
        // The empty-state label is visible exactly when the list has no entries.
        labelNoMess.gameObject.SetActive(_list.Count == 0);
        m_wrap.setData(_list.ConvertAll<object>(l => l));

        List<BaseListItem> itemList = m_wrap.getItemList();
        for (int i = 0, count = itemList.Count; i < count; i++)
        {
            // Each row gets this panel's handlers, and assignment replaces any earlier ones.
            HKRiftTeamApplyItem item = itemList[i] as HKRiftTeamApplyItem;
            item.OnRefuseClick = OnRefuseClick;
            item.OnAgreeClick = OnAgreeClick;
        }
    }
    //拒绝入队申请
    private void OnRefuseClick(RiftTeamApplyItemModel model)
    {
        // The second argument is 1 for refuse and 0 for agree, and both pass the request's id.
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftHandleApplyDefense(model.id, 1);
    }
    //处理入队申请
    private void OnAgreeClick(RiftTeamApplyItemModel model)
    {
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftHandleApplyDefense(model.id,0);
    }
    /// <summary>
    /// 处理申请后移除
    /// </summary>
    /// <param name="id"></param>
    public void SetListForManage(int id)
    {
            // The list is searched linearly for the first entry with a matching id. An id that is
            // not found leaves the list and the label untouched.
            List<object> _list = m_wrap.GetDataList();
            RiftTeamApplyItemModel model = null;
            for (int i = 0, count = _list.Count; i < count; ++i)
            {
                RiftTeamApplyItemModel item = _list[i] as RiftTeamApplyItemModel;
                if (item != null && item.id == id)
                {
                    model = item;
                    break;
                }
        }
            if (model != null)
            {
                _list.Remove(model);
                labelNoMess.gameObject.SetActive(_list.Count == 0);
                // The shortened list is passed straight back to setData, and the empty-state label
                // is updated first, so it appears once the last request is handled.
                m_wrap.setData(_list);
            }
    }
}
public class RiftTeamApplyItemModel
{
    public int id;
    public PlayerItemModel playerItemModel;
}
