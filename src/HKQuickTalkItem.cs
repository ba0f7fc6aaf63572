/*
 * One quick-chat row that reports itself to its owner: NGUI's OnClick message on the row raises
 * onItemClick, and the edit button's click raises onItemEdit.
 */
using UnityEngine;

/// <summary>
/// 快捷聊天的一条：点击文字发送，点击编辑按钮编辑
/// </summary>
public class HKQuickTalkItem : MonoBehaviour
{
    public delegate void OnQuickTalkDelegate(HKQuickTalkItem _item);

    public UILabel msgLabel;
    public GameObject editBtn;

    public OnQuickTalkDelegate onItemClick;
    public OnQuickTalkDelegate onItemEdit;

    void Awake()
    {
        if (editBtn != null)
        {
            // Hooked once in Awake; rows without an edit button simply never raise onItemEdit.
            UIEventListener.Get(editBtn).onClick += OnEditClick;
        }
    }

    void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    private void OnEditClick(GameObject _go)
    {
        if (onItemEdit != null)
        {
            onItemEdit(this);
        }
    }
}
