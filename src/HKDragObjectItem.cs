/*
 * Component on each grid cell holding its zero based grid indices and room id, which the drag
 * manager fills in and reads; GetHKDungeonModelBaseData uses these to fetch the cell's model data.
 */
using UnityEngine;
/// <summary>
/// 可拖拽的网格对象数据
/// </summary>
public class HKDragObjectItem : MonoBehaviour
{
    public int m_cellItemIndex_H;//当前网格对象在网格数据中的行索引
    public int m_cellItemIndex_V;//当前网格对象在网格数据中的列索引
    public int m_RoomId;//房间的Id
    public DragModelState m_dragModelState;


    /// <summary>
    /// DragMoveModel rejects a drop onto a cell where this is false.
    /// </summary>
    public bool m_canDrag = true;//是否被占用

    public enum DragModelState
    {
        NoDrag                  = 0,//不可拖拽
        SelectModel             = 1,//选中模型
        Dragging                = 2,//拖拽中
        Operation               = 3,//布置
        CheckModelInfo          = 4,//查看信息
    }

    public HKDungeonModelBaseData GetHKDungeonModelBaseData()
    {
        return HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(m_RoomId, m_cellItemIndex_H, m_cellItemIndex_V);
    }
}
