/*
 * Keeps the left menu table and clears the selection of every first-level entry except the clicked
 * one.
 */
using UnityEngine;

/// <summary>
/// 我要变强左侧菜单: 一级菜单排在 m_table 中, 选中的菜单下挂 m_selectFlagSprite
/// </summary>
public class HKMoreStrongMenuLayer : MonoBehaviour
{
    public UISprite m_selectFlagSprite;

    public UITable m_table;

    /// <summary>
    /// 只保留当前选中的一级菜单, 其他菜单取消选中并收起子菜单
    /// </summary>
    public void ResetSelectState(HKMoreStrongMenuItem _selectItem)
    {
        HKMoreStrongMenuItem[] items = m_table.GetComponentsInChildren<HKMoreStrongMenuItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            // The chosen entry is left as the click set it. Every other entry loses its flag and
            // has its child grid hidden.
            if (items[i] != _selectItem)
            {
                items[i].m_selectFalg = false;
                items[i].m_grid.gameObject.SetActive(false);
            }
        }
    }
}
