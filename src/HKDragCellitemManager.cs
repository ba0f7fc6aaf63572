/*
 * Keeps, for each dungeon room, a 9 by 9 grid of cell components read from that room's parent
 * transform, plus a matching grid of path marker objects, and runs touch dragging of a placed
 * model between cells. Start registers rooms 1 to 5 and hides them, then builds the markers a
 * second later unless the player is attacking. During a drag, Touching records the first and
 * latest hit cells, and CanDragObject latches the drag once it began on the selected cell.
 * DragMoveModel then moves the flag and model to the latest cell and refreshes the markers.
 * ClearTouchObject ends one touch, while ClearSelectedObject also drops the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class HKDragCellitemManager : HKSingletonMonoBehaviour<HKDragCellitemManager>
{
    /// <summary>
    /// Indexed by room id minus one, so room 1 uses entry 0; Start needs at least five entries.
    /// </summary>
    public List<Transform> m_cubeParents = null;

    /// <summary>
    /// Marker shown above the selected or dragged model; every placement puts it on a cell and then
    /// raises it 78.8 along its parent's local y.
    /// </summary>
    [HideInInspector]
    public GameObject m_dragFlagObject;

    /// <summary>
    /// Parent under which CreateDragPath instantiates the path markers.
    /// </summary>
    public GameObject m_dragPathParent;

    /// <summary>
    /// Prefab copied once per cell by CreateDragPath.
    /// </summary>
    public GameObject m_dragPathFlag;

    /// <summary>
    /// Cell hit first in the current touch; it is set only while null, so it keeps the drag's
    /// origin until ClearTouchObject or ClearSelectedObject.
    /// </summary>
    public GameObject m_startHitObject;

    /// <summary>
    /// Cell hit most recently in the current touch; DragMoveModel treats it as the drop target.
    /// </summary>
    public GameObject m_endHitObject;

    /// <summary>
    /// Cell the dragged model currently sits on; DragMoveModel advances it to the drop target after
    /// each accepted move.
    /// </summary>
    public GameObject m_selectedObject;

    /// <summary>
    /// Scene object moved with the drag; HaveSelectedObject reports true exactly when it is set.
    /// </summary>
    public GameObject m_dragModelObject;


    /// <summary>
    /// Latched true by CanDragObject and reset by both clear methods.
    /// </summary>
    public bool m_dragging;

    /// <summary>
    /// Cell read by AddDragFlag, so it must be set before that call.
    /// </summary>
    [HideInInspector]
    public HKDragObjectItem m_dragOjbectItem;

    private int m_cellNum_H = 9;//水平方向格子数量 行
    private int m_cellNum_V = 9;//垂直方向格子数量 列

    private float m_cellWidth = 2.3f;//格子宽度(水平方向) 设计因素, 格子节点为球体, 适当增加格子宽度 方便触碰
    private float m_cellHeight = 2.3f;//格子宽度(垂直方向) 设计因素, 格子节点为球体, 适当增加格子宽度 方便触碰

    /// <summary>
    /// Cells are 2.3 wide at a 2.6 spacing, so neighbouring cubes from ShowCubeCell leave a 0.3
    /// gap.
    /// </summary>
    private float m_cellDistance_H = 2.6f;//格子间距离(水平方向)
    private float m_cellDistance_V = 2.6f;//格子间距离(垂直方向)

    /// <summary>
    /// 网格数据字典 key 房间id
    /// </summary>
    public Dictionary<int, HKDragObjectItem[,]> m_cellItemDic = new Dictionary<int, HKDragObjectItem[,]>();

    /// <summary>
    /// 路径网格数据字典 key 房间id
    /// </summary>
    public Dictionary<int, GameObject[,]> m_dragPathItemDic = new Dictionary<int, GameObject[,]>();

    /// <summary>
    /// Each pass registers one room and then hides the renderers and parent objects of every room
    /// registered so far; path markers are built only outside attack mode, one second later through
    /// DelayExecute.
    /// </summary>
    void Start()
    {

        bool temp_isAttackDungeon = HKDungeonNetData.GetInstance().m_attackDungeon;

        //初始化格子数据网格
        for (int roomId = 1; roomId <= 5; roomId++)
        {
            InitCellItemDic(roomId);
            //隐藏所有渲染体
            HideAllCellRender();
            //隐藏所有节点
            ShowOrHideAllRoomCellObject(false);
        }

        if (!temp_isAttackDungeon)
        {
            //添加地宫中全局可选位置标识
            HKToolsUtil.GetInstance().DelayExecute(1f, () =>
            {
                CreateDragPath();
            });
        }
    }

   


    //每个房间内部的网格
    public void ShowCubeCell(int _RoomId)
    {
        Vector3 temp_base = Vector3.zero;

        GameObject temp_cubeCell = null;

        // Integer division gives (5, 5) for a 9 by 9 grid, so the cube with i = 5, j = 5 sits at
        // the local origin.
        Vector2 temp_centerPos = new Vector2(((m_cellNum_H + 1) / 2), ((m_cellNum_V + 1) / 2));

        for (int i = 1; i <= m_cellNum_H; i++)
        {
            for (int j = 1; j <= m_cellNum_V; j++)
            {
                temp_cubeCell = GameObject.CreatePrimitive(PrimitiveType.Cube);
                temp_cubeCell.isStatic = true;
                // Every cube goes under the first room parent whatever _RoomId is passed; the room
                // id is only stored on the component.
                temp_cubeCell.transform.parent = m_cubeParents[0];
                temp_cubeCell.layer = LayerMask.NameToLayer("HKSpriteLayer");

                temp_cubeCell.transform.localScale = new Vector3(m_cellWidth, 0.2f, m_cellHeight);//设置网格cell大小
                // Example: i = 1, j = 1 gives (-4 * 2.6, 0, -4 * 2.6) = (-10.4, 0, -10.4), and i =
                // 9 gives 10.4, so the grid spans about 20.8 units each way.
                Vector3 temp_cellPos = new Vector3((i - temp_centerPos.x) * m_cellDistance_H, 0, (j - temp_centerPos.y) * m_cellDistance_V);
                temp_cellPos = temp_cellPos + temp_base;
                // The cube is 0.2 tall, so a y of 0.1 rests its base on the parent's plane.
                temp_cubeCell.transform.localPosition = new Vector3(temp_cellPos.x, 0.1f, temp_cellPos.z);

                HKDragObjectItem temp_dragItem = temp_cubeCell.AddComponent<HKDragObjectItem>();
                // Stored indices are zero based while i and j start at 1, so cube i = 1, j = 1
                // becomes grid slot (0, 0); the name uses the one based pair.
                temp_dragItem.m_cellItemIndex_H = i - 1;
                temp_dragItem.m_cellItemIndex_V = j - 1;
                temp_dragItem.m_RoomId = _RoomId;
                temp_cubeCell.name = "DragCell_" + i + "" + j + "_CanDrag";
            }
        }
    }

    /// <summary>
    /// 建立网格数据对象
    /// </summary>
    public void InitCellItemDic(int _RoomId)
    {
        // An already registered room is left as it is, so repeated calls never rescan its
        // children.
        if (m_cellItemDic.ContainsKey(_RoomId))
        {
            return;
        }
        Transform temp_cubeParent = m_cubeParents[_RoomId - 1];
        // Collects the components on the room parent and its descendants; by default
        // GetComponentsInChildren skips inactive objects.
        HKDragObjectItem[] temp_objectItems = temp_cubeParent.GetComponentsInChildren<HKDragObjectItem>();

        HKDragObjectItem[,] temp_dragDataGrid;
        if (!m_cellItemDic.TryGetValue(_RoomId, out temp_dragDataGrid))
        {
            temp_dragDataGrid = new HKDragObjectItem[m_cellNum_H, m_cellNum_V];
            m_cellItemDic.Add(_RoomId, temp_dragDataGrid);
        }
        else
        {
            temp_dragDataGrid = m_cellItemDic[_RoomId];
        }

        for (int i = 0; i < temp_objectItems.Length; i++)
        {
            var temp_objItem = temp_objectItems[i];
            // The room id is overwritten from the parent's place in m_cubeParents, not taken from
            // the component.
            temp_objItem.m_RoomId = _RoomId;
            // Each cell lands in the slot named by its own stored indices, which must lie in 0 to
            // 8 or the assignment throws IndexOutOfRangeException; slots no child claims stay
            // null.
            temp_dragDataGrid[temp_objItem.m_cellItemIndex_H, temp_objItem.m_cellItemIndex_V] = temp_objItem;
        }

    }

    //-------------------格子节点操作

    /// <summary>
    /// 通过房间id 显示或隐藏地宫网格模型
    /// </summary>
    public void ShowOrHideCellObjectByRoomId(int _roomId, bool _show)
    {
        // Toggling the parent activates or deactivates every cell under it at once.
        m_cubeParents[_roomId - 1].gameObject.SetActive(_show);
    }

    /// <summary>
    /// 显示或者隐藏所有房间的网格数据
    /// </summary>
    /// <param name="_showOrHide"></param>
    public void ShowOrHideAllRoomCellObject(bool _showOrHide)
    {
        // Only rooms already passed to InitCellItemDic are affected.
        foreach (int temp_roomId in m_cellItemDic.Keys)
        {
            ShowOrHideCellObjectByRoomId(temp_roomId, _showOrHide);
        }
    }
    /// <summary>
    /// 隐藏所有节点的渲染体
    /// </summary>
    private void HideAllCellRender()
    {
        int temp_horLength;//水平长度
        int temp_virLength;//垂直长度

        HKDragObjectItem[,] temp_cellGrid;
        HKDragObjectItem temp_cellObjectItem;
        foreach (int temp_roomId in m_cellItemDic.Keys)
        {

            if (m_cellItemDic.TryGetValue(temp_roomId, out temp_cellGrid))
            {
                temp_horLength = temp_cellGrid.GetLength(0);
                temp_virLength = temp_cellGrid.GetLength(1);
                for (int i = 0; i < temp_horLength; i++)
                {
                    for (int j = 0; j < temp_virLength; j++)
                    {
                        temp_cellObjectItem = temp_cellGrid[i, j];
                        // Only the renderer is switched off; the cell's GameObject stays active.
                        temp_cellObjectItem.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将地宫模型数据中的佣兵模型数据加入到 地宫对象中
    /// </summary>
    public void AddModelInDungeon(int _RoomId)
    {
        // The room's model data is keyed by the (H, V) cell pair; null means nothing has been
        // placed in that room yet.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> temp_temp_modelBaseDataDic = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetRoomModelBaseDataDic(_RoomId);
        if (temp_temp_modelBaseDataDic == null)
        {
            HKDebug.Log("房间尚未布置佣兵 RoomId = " + _RoomId);
            return;
        }
        foreach (var item in temp_temp_modelBaseDataDic)
        {
            HKDungeonModelBaseData temp_data = item.Value;
            HKDragObjectItem temp_target = GetCellItem(temp_data.m_roomId, temp_data.m_indexH, temp_data.m_indexV);
            if (temp_target == null)
            {
                HKDebug.Log("找不到目标位置 cellIndex = " + temp_data.m_roomId + " " + temp_data.m_indexH + " " + temp_data.m_indexV);
                // A missing cell stops the whole loop, so entries after it are not placed.
                return;
            }
            int temp_type = temp_data.m_modelType;
            GameObject temp_modelObject = null;
            // Mercenaries are built from the config id of their base data, traps from their trap
            // type.
            if (temp_type == (int)HKDungeonModelData.ModelType.Mercen)
            {
                HKMercenBaseData temp_mercenBase = HKMercenNetData.GetInstance().GetMercenBaseDataById(temp_data.m_modelId);
                temp_modelObject = HKDungeonNetData.GetInstance().CreateMercenModelObject(temp_mercenBase.configId);
            }
            if (temp_type == (int)HKDungeonModelData.ModelType.Trap)
            {
                temp_modelObject = HKDungeonNetData.GetInstance().CreateTrapModelObject(temp_data.m_trapType);
            }

            temp_modelObject.SetActive(true);

            // The created object is stored on the data entry, which AddDragFlag later checks
            // through HKDragObjectItem.GetHKDungeonModelBaseData.
            temp_data.m_modelObject = temp_modelObject;

            // The world position is copied, so the model stands on the cell whatever its own
            // parent is.
            temp_data.m_modelObject.transform.position = temp_target.transform.position;
        }
    }

    /// <summary>
    /// 随机获取未被占用的网格对象
    /// </summary>
    public HKDragObjectItem GetCellItemUnoccupiedObject(int _roomId, int _modelType, HKDungeonNetData.TrapType _trapType = HKDungeonNetData.TrapType.None)
    {

        // Indexing the dictionary throws KeyNotFoundException for a room InitCellItemDic never
        // registered.
        var temp_cellGrid = m_cellItemDic[_roomId];
        int temp_extend = 1;//当前搜索范围
        // The centre is slot (5, 5) of the 0 to 8 range, so dx runs from -5 to 3 and the largest
        // ring holding any cell is 10, at slot (0, 0).
        int temp_centerX = (m_cellNum_H + 1) / 2;
        int temp_centerY = (m_cellNum_V + 1) / 2;
        HKDragObjectItem temp_dragObject = null;
        // The loop returns a cell that the model data accepts for this trap type, or ends once the
        // ring has grown past the whole grid; the centre is tried last, then null.
        while (temp_extend <= m_cellNum_H + m_cellNum_V)
        {
            for (int x = 0; x < m_cellNum_H; x++)
            {
                for (int y = 0; y < m_cellNum_V; y++)
                {
                    var temp_dx = x - temp_centerX;
                    var temp_dy = y - temp_centerY;
                    // Visits the ring where |dx| + |dy| = extend; for extend 1 that is (6,5), (5,6),
                    // (4,5) and (5,4).
                    if (Mathf.Abs(temp_dx) + Mathf.Abs(temp_dy) == temp_extend)
                    {
                        // Within a ring cells are tried in x then y order and the first one the
                        // model data accepts wins, so equal calls on unchanged data return the
                        // same cell.
                        temp_dragObject = temp_cellGrid[x, y];
                        bool temp_deploy = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.CanDeployModelObjectInCell(_roomId, temp_dragObject.m_cellItemIndex_H, temp_dragObject.m_cellItemIndex_V, _trapType);
                        if (temp_deploy)
                        {
                            return temp_dragObject;
                        }
                    }
                }
            }

            temp_extend++;
        }
        temp_dragObject = temp_cellGrid[temp_centerX, temp_centerY];
        if (HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.CanDeployModelObjectInCell(_roomId, temp_dragObject.m_cellItemIndex_H, temp_dragObject.m_cellItemIndex_V, _trapType))
        {
            return temp_dragObject;
        }
        return null;
    }

    /// <summary>
    /// 获取对应房间的中心位置对象
    /// </summary>
    public HKDragObjectItem GetRoomCenterByRoomId(int _roomId)
    {
        // Same centre as the search: slot (5, 5) for a 9 by 9 grid; an unregistered room throws
        // KeyNotFoundException.
        int temp_centerX = (m_cellNum_H + 1) / 2;
        int temp_centerY = (m_cellNum_V + 1) / 2;
        var temp_grid = m_cellItemDic[_roomId];
        return temp_grid[temp_centerX, temp_centerY];
    }

    public HKDragObjectItem GetCellItem(int _roomId, int _cellItemIndex_H, int _cellItemIndex_V)
    {

        HKDragObjectItem[,] temp_dragItem;
        HKDragObjectItem temp_result = null;

        // An unregistered room yields null and logs, while indices outside 0 to 8 throw instead of
        // returning null.
        if (m_cellItemDic.TryGetValue(_roomId, out temp_dragItem))
        {
            temp_result = temp_dragItem[_cellItemIndex_H, _cellItemIndex_V];
        }
        if (temp_result == null)
        {
            HKDebug.Log("房间id = " + _roomId);
            // The two indices are joined without a separator, so (3, 5) logs as 35.
            HKDebug.Log(" 坐标 " + _cellItemIndex_H + "" + _cellItemIndex_V);
        }

        return temp_result;

    }


    //-------------------拖拽控制器部分----------------------
    //-----------------------触碰/长按------------

    /// <summary>
    /// 添加可拖拽标识
    /// </summary>
    public void AddDragFlag()
    {
        HKDungeonModelBaseData temp_modelBaseData = m_dragOjbectItem.GetHKDungeonModelBaseData();

        // The flag is shown only when the cell's model data already holds a created scene object.
        if (temp_modelBaseData.m_modelObject != null)
        {
            m_dragFlagObject.SetActive(true);
            m_dragFlagObject.transform.position = m_dragOjbectItem.transform.position;
            Vector3 temp_localPosition = m_dragFlagObject.transform.localPosition;
            // The world position puts the flag on the cell first; the 78.8 lift is then added in
            // the parent's local space, as in every other flag placement.
            m_dragFlagObject.transform.localPosition = new Vector3(temp_localPosition.x, temp_localPosition.y + 78.8f, temp_localPosition.z);
            HKDebug.Log("添加可拖拽标识");

        }
        else
        {
            HKDebug.Log("没有找到添加拖住奥标识的gameobject " +m_dragOjbectItem.name);
        }

    }

    /// <summary>
    /// 拖拽模型
    /// </summary>
    public void DragMoveModel(HKDungeonNetData.TrapType _trapType)
    {
        if (m_selectedObject == null)
        {
            HKDebug.Log("没有可拖拽模型");
            return;
        }
        // Dropping on the cell the model already occupies changes nothing.
        if (m_endHitObject == m_selectedObject) return;
        HKDragObjectItem currentDragItem = m_selectedObject.GetComponent<HKDragObjectItem>();
        HKDragObjectItem currentHitItemn = m_endHitObject.GetComponent<HKDragObjectItem>();
        // Both hits must be grid cells and a model must be held before anything moves.
        if (currentDragItem == null || currentHitItemn == null || m_dragModelObject == null) return;

        // A cell whose m_canDrag is false never accepts a drop.
        if (!currentHitItemn.m_canDrag) return;

        //原位置索引
        int OldRoomId = currentDragItem.m_RoomId;
        int OldCellItemIndex_H = currentDragItem.m_cellItemIndex_H;
        int OldCellItemIndex_V = currentDragItem.m_cellItemIndex_V;
        //新位置索引
        int NewRoomId = currentHitItemn.m_RoomId;
        int NewCellItemIndex_H = currentHitItemn.m_cellItemIndex_H;
        int NewCellItemIndex_V = currentHitItemn.m_cellItemIndex_V;
        // Model data is read at the selected cell, and a coin trap found there can never be moved.
        HKDungeonModelBaseData tempData = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(OldRoomId, OldCellItemIndex_H, OldCellItemIndex_V);
        if (tempData != null)
        {
            if (tempData.m_trapType == HKDungeonNetData.TrapType.Coin)
            {
                HKDebug.LogMagenta("选中宝藏，没法拖拽");
                return;
            }
        }

        HKDragObjectItem startHit = m_startHitObject.GetComponent<HKDragObjectItem>();

        int temp_startHitRoomId = startHit.m_RoomId;
        int temp_startHitCellItemIndex_H = startHit.m_cellItemIndex_H;
        int temp_startHitCellItemIndex_V = startHit.m_cellItemIndex_V;
        // Legality is judged from the cell where the touch began to the target's indices; only the
        // start cell's room id is passed, not the target's.
        bool temp_isCanDrag = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.CanDragModelObjectInCell(temp_startHitRoomId, temp_startHitCellItemIndex_H, temp_startHitCellItemIndex_V, NewCellItemIndex_H, NewCellItemIndex_V,_trapType);
        if (!temp_isCanDrag)
        {
            return;
        }

        //将标识体移动到新位置
        Vector3 targetPositon = m_endHitObject.transform.position;
        m_dragFlagObject.transform.position = targetPositon;
        Vector3 temp_localPosition = m_dragFlagObject.transform.localPosition;
        m_dragFlagObject.transform.localPosition = new Vector3(temp_localPosition.x, temp_localPosition.y + 78.8f, temp_localPosition.z);
        m_dragModelObject.transform.position = m_endHitObject.transform.position;
        // Advancing the selection lets the next call compare against the new cell, while
        // m_startHitObject keeps the origin for the legality check.
        m_selectedObject = m_endHitObject;

        // These pairs are used only for the log line below.
        KeyValuePair<int, int> oldIndex = new KeyValuePair<int, int>(currentDragItem.m_cellItemIndex_H, currentDragItem.m_cellItemIndex_V);
        KeyValuePair<int, int> newIndex = new KeyValuePair<int, int>(currentHitItemn.m_cellItemIndex_H, currentHitItemn.m_cellItemIndex_V);

        HKDebug.Log("原坐标 " + oldIndex.Key + " " + oldIndex.Value + " 现坐标 " + newIndex.Key + " " + newIndex.Value);

        // Markers are refreshed from the start cell after each accepted move.
        ShowDragPath();
    }

    /// <summary>
    /// 触控拖住对象
    /// </summary>
    public void Touching(GameObject _hitObject)
    {
        if (_hitObject != null)
        {
            // Only the first non-null hit of a touch becomes the start; null hits change nothing.
            if (m_startHitObject == null)
            {
                m_startHitObject = _hitObject;
            }
            m_endHitObject = _hitObject;
        }
    }

    /// <summary>
    /// 是否选择拖拽控制器
    /// </summary>
    /// <returns></returns>
    public bool HaveSelectedObject()
    {
        if (m_dragModelObject != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否可拖拽
    /// </summary>
    /// <returns></returns>
    public bool CanDragObject()
    {
        if (m_dragging)
        {
            return true;
        }
        //必须选中同一个模型，准备开始拖住
        if (m_startHitObject == m_selectedObject)
        {
            m_dragging = true;

            return true;
        }
        return false;

    }

    public void AddCanDragFlag()
    {
        // Same placement as AddDragFlag but at m_selectedObject and with no model check, so
        // m_selectedObject must be set.
        m_dragFlagObject.SetActive(true);
        m_dragFlagObject.transform.position = m_selectedObject.transform.position;
        Vector3 temp_localPosition = m_dragFlagObject.transform.localPosition;
        m_dragFlagObject.transform.localPosition = new Vector3(temp_localPosition.x, temp_localPosition.y + 78.8f, temp_localPosition.z);
    }

    /// <summary>
    /// 制空所有选择的对象数据
    /// </summary>
    public void ClearSelectedObject()
    {
        // Also hides the flag and drops the held model, ending the whole selection.
        m_selectedObject = null;
        m_dragFlagObject.SetActive(false);
        m_startHitObject = null;
        m_endHitObject = null;
        m_dragModelObject = null;
        m_dragging = false;
    }

    /// <summary>
    /// Resets only the touch, keeping the selection, model and flag so a new touch can drag the
    /// same model again.
    /// </summary>
    public void ClearTouchObject()
    {
        m_startHitObject = null;
        m_endHitObject = null;
        m_dragging = false;
    }

    /// <summary>
    /// 创建拖拽路径提示
    /// </summary>
    public void CreateDragPath()
    {
        // The dungeon level picks the model table row whose open_room_count limits which rooms get
        // markers.
        HKDungeonBaseData temp_dungeonBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData;
        Table_DungeonModel temp_dungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(temp_dungeonBase.m_dungeonLevel);

        HKDragObjectItem[,] temp_sourceGrid;
        GameObject m_dragPathObject = null;
        GameObject[,] temp_dragPathGrid;

        for (int roomId = 1; roomId <= temp_dungeonModel.open_room_count; roomId++)
        {
            // Rooms not registered by InitCellItemDic are skipped.
            if (m_cellItemDic.TryGetValue(roomId, out temp_sourceGrid))
            {
                // An existing grid is reused and its slots are replaced by the new instances.
                if (!m_dragPathItemDic.TryGetValue(roomId, out temp_dragPathGrid))
                {
                    temp_dragPathGrid = new GameObject[m_cellNum_H,m_cellNum_V];
                    m_dragPathItemDic.Add(roomId, temp_dragPathGrid);
                }

                for (int x = 0; x < m_cellNum_H; x++)
                {
                    for (int y = 0; y < m_cellNum_V; y++)
                    {
                        m_dragPathObject = Instantiate(m_dragPathFlag) as GameObject;
                        m_dragPathObject.name = "Item_" + x + "" + y;
                        m_dragPathObject.transform.parent = m_dragPathParent.transform;
                        m_dragPathObject.transform.localScale = new Vector3(3.5f, 1, 3.5f);
                        // The parent is set before placing, so the world position copies the cell
                        // and the 78.8 lift below is in the parent's local space, matching the
                        // flag.
                        m_dragPathObject.transform.position = temp_sourceGrid[x, y].transform.position;
                        m_dragPathObject.transform.localPosition = m_dragPathObject.transform.localPosition + new Vector3(0, 78.8f, 0);

                        temp_dragPathGrid[x,y] = m_dragPathObject;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示拖拽路径提示: 拖拽起点所在房间里, 起点上的模型可以拖到的格子显示标识, 其余格子隐藏
    /// </summary>
    public void ShowDragPath()
    {
        // With no start cell, or before CreateDragPath has built that room, the markers are left
        // as they are.
        if (m_startHitObject == null) return;
        HKDragObjectItem startHit = m_startHitObject.GetComponent<HKDragObjectItem>();
        GameObject[,] temp_dragPathGrid;
        if (startHit == null || !m_dragPathItemDic.TryGetValue(startHit.m_RoomId, out temp_dragPathGrid)) return;

        HKDungeonModelData temp_modelData = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
        for (int x = 0, xLen = temp_dragPathGrid.GetLength(0); x < xLen; x++)
        {
            for (int y = 0, yLen = temp_dragPathGrid.GetLength(1); y < yLen; y++)
            {
                // This overload gets no trap type, unlike the check inside DragMoveModel.
                temp_dragPathGrid[x, y].SetActive(temp_modelData.CanDragModelObjectInCell(startHit.m_RoomId, startHit.m_cellItemIndex_H, startHit.m_cellItemIndex_V, x, y));
            }
        }
    }

    /// <summary>
    /// 显示或者隐藏指定房间的路径提示
    /// </summary>
    /// <param name="_showOrHide"></param>
    public void ShowOrHideDragPathByRoomId(int _roomId, bool _showOrHide = false)
    {
        // Rooms without markers are ignored; with the default argument every marker of the room is
        // hidden.
        if (!m_dragPathItemDic.ContainsKey(_roomId)) return;

        var temp_dragPathItems = m_dragPathItemDic[_roomId];
        GameObject temp_obj;
        GameObject[,] temp_ObjectGrid = temp_dragPathItems;
        for (int x = 0, xLen = temp_ObjectGrid.GetLength(0); x < xLen; x++)
        {
            for (int y = 0, yLen = temp_ObjectGrid.GetLength(1); y < yLen; y++)
            {
                temp_obj = temp_ObjectGrid[x, y];
                temp_obj.SetActive(_showOrHide);
            }
        }
    }

}
