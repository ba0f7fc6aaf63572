/*
 * Fills one icon cell: writes the count and the integer name into labels as numbers, then sets the
 * sprite from the item-icon atlas.
 */
using UnityEngine;

public class HKIconItem : MonoBehaviour
{
    public UISprite m_itemIcon;
    public UILabel m_itemNum;
    public UILabel m_itemName;

    public void RefreshItem(string _itemIconStr, int _itemNum, int _itemNameStr)
    {
        HKUILableNumberUtil.IntToLabel(_itemNum, m_itemNum);

        HKUILableNumberUtil.IntToLabel(_itemNameStr, m_itemName);
        HKIconManager.SetImage(m_itemIcon,HKAtlasDefine.ITEM_ICON,_itemIconStr);
    }
}
