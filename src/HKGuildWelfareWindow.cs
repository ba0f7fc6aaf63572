/*
 * Window listing guild members. OnOpen requests the member list, and SetData passes it to the
 * AdvenceListContent, which fills its row items.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildWelfareWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    //表格
    public AdvenceListContent m_wrap;
    public UISlider m_slider;
    public HKGuildWelfareWindow()
        : base() { }

    void Start()
    {
        EventDelegate.Add(m_backButton.onClick, closeWindow);
    }

    public override void OnOpen()
    {
        HKRequestManager.getInstance().GuildGetMemberList();
    }
    public void closeWindow()
    {
        UIButton clickedButton = UIButton.current;
        if (clickedButton == m_backButton)
        {
            // Closing goes through HKGuildNetData as a second-level window.
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseTwoLevelWin(HKUIDefine.WindowType.GuildWelfareWindow);
        }
    }

    public void SetData(List<GuildManageItemModel> _list)
    {
        // ConvertAll<object> copies the typed list into an object list, the form setData takes.
        m_wrap.setData(_list.ConvertAll<object>(l => l));
        List<BaseListItem> list = m_wrap.getItemList();
    }
}
