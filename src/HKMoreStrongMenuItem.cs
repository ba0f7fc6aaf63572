/*
 * This is a first-level menu entry: a click flips its flag and hands the entry to the event
 * system.
 */
using UnityEngine;

/// <summary>
/// 我要变强的一级菜单: 子菜单(HKMoreStrongChildMenuItem)排在 m_grid 中
/// </summary>
public class HKMoreStrongMenuItem : MonoBehaviour
{
    public UIGrid m_grid;

    public GuideFunctionModel m_guideFunctionModel;

    //是否选中
    public bool m_selectFalg;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += delegate { m_selectFalg = !m_selectFalg; HKEventSystem.getInstance().ShowFunctionDetailsItem(this); };
    }

    /// <summary>
    /// 选中的子菜单, 没有则返回null
    /// </summary>
    public HKMoreStrongChildMenuItem GetSelectChildMenuItem()
    {
        // Passing true includes inactive children. A child counts as selected when its selection
        // sprite is active, and the first one in hierarchy order wins.
        HKMoreStrongChildMenuItem[] childs = m_grid.GetComponentsInChildren<HKMoreStrongChildMenuItem>(true);
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].m_selectSprite.gameObject.activeSelf)
            {
                return childs[i];
            }
        }
        return null;
    }
}
