/*
 * Reward icon that passes m_itemId to the m_itemInfo callback when its button is clicked, if a
 * callback is set.
 */
using UnityEngine;

public class HKInstanceQuickAttackRewardItem : MonoBehaviour {
    public UILabel m_numLabel;
    public UISprite m_itemIconSprite;
    public UISprite m_gradeSprite;
    public UIButton m_iconButton;

    public int m_itemId;
    public delegate void ShowItemInfo(int _itemId);
    public ShowItemInfo m_itemInfo;

    void Awake() {
        EventDelegate.Add(m_iconButton.onClick, ItemClick);
    }

    private void ItemClick() {
        if (m_itemInfo != null) {
            m_itemInfo(m_itemId);
        }
    }
}
