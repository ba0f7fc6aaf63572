/*
 * A reward icon that stores an item id and, when its button is clicked, passes the id to the
 * m_showItemInfo callback set by its owning layer.
 */
using System;
using UnityEngine;

public class HKLiveNessRewardModelItem : MonoBehaviour
{
    public UILabel m_numLabel;
    public UISprite m_itemIconSprite;
    public UISprite m_gradeSprite;
    public UIButton m_iconButton;

    public int m_itemId;
    public Action<int> m_showItemInfo;

    void Start()
    {
        EventDelegate.Add(m_iconButton.onClick, ItemClick);
    }

    void ItemClick()
    {
        if (m_showItemInfo != null)
        {
            m_showItemInfo(m_itemId);
        }
    }
}
