using UnityEngine;

/// <summary>
/// AdvenceListContent 列表中的一项，子类在 OnSetItemData 中按数据刷新显示
/// </summary>
public class BaseListItem : MonoBehaviour
{
    /// <summary>
    /// 点击回调，由列表设置，子类在自己的点击事件中调用
    /// </summary>
    public AdvenceListContent.OnItemClickDelegate onItemClick;

    /// <summary>
    /// 设置数据 index:数据在列表中的位置 obj:数据(可能为null，表示空位)
    /// </summary>
    public virtual void OnSetItemData(int index, object obj)
    {
    }
}
