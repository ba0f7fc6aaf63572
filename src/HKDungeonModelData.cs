/*
 * Keeps the dungeon's placed models for each room, keyed by room id and then by each model's
 * anchor cell (m_indexH, m_indexV), and answers placement questions against that map.
 * UpdateHKDungeonModelBaseData adds or removes entries, MoveDungeonModel rekeys an entry within
 * its room, and the lookups scan either one room or every room. The placement checks expand each
 * stored anchor into the cells it covers through GetModelOccupyCellList. They then test the cells
 * a new or dragged model would need against that set. The placement checks and ModelMaxNum also
 * read singleton managers for cell items, the player's dungeon level and the per-level limits
 * table.
 */
using System.Collections.Generic;

/// <summary>
/// Every lookup relies on each stored entry's m_roomId, m_indexH and m_indexV matching the keys it
/// is filed under; MoveDungeonModel changes the fields and the key together to keep that true.
/// </summary>
public class HKDungeonModelData
{
    /// <summary>
    /// 房间中放置的模型类型(m_modelType)
    /// </summary>
    public enum ModelType
    {
        /// <summary>
        /// These values are what the int _modelType parameters below compare against; ModelMaxNum
        /// treats 0 as Mercen and any other value as Trap.
        /// </summary>
        Mercen = 0, //佣兵
        Trap = 1,   //陷阱
    }

    //房间Id --- 第几行--第几列--数据
    public Dictionary<int, Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData>> m_dungeonModeDic = new Dictionary<int, Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData>>();

    public HKDungeonModelData()
    {

    }

    /// <summary>
    /// Adds _baseData when its cell is empty, creating the room's inner map on first use. When an
    /// entry already sits at that cell and UpdateOrRemove is true, nothing changes, so the stored
    /// instance is kept rather than replaced. When it is false, the stored entry's scene object is
    /// destroyed and the entry is removed.
    /// </summary>
    public void UpdateHKDungeonModelBaseData(HKDungeonModelBaseData _baseData, bool UpdateOrRemove = true)
    {
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseDic;

        HKDungeonModelBaseData tempBase = null;

        if (m_dungeonModeDic.TryGetValue(_baseData.m_roomId, out tempModelBaseDic))
        {

        }
        else
        {
            tempModelBaseDic = new Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData>();
            m_dungeonModeDic.Add(_baseData.m_roomId, tempModelBaseDic);
        }

        KeyValuePair<int, int> tempKey = new KeyValuePair<int, int>(_baseData.m_indexH, _baseData.m_indexV);

        if (tempModelBaseDic.TryGetValue(tempKey, out tempBase))
        {
            //需要删除模型设置还原为0
            if (!UpdateOrRemove)
            {
                if (tempBase.m_modelObject != null)
                {
                    // Destroys the scene object held by the stored entry, which may be a different
                    // instance from _baseData.
                    UnityEngine.Object.Destroy(tempBase.m_modelObject);
                }

                // Leaves the removed entry with no scene object in case something else still holds
                // a reference to it.
                tempBase.m_modelObject = null;

                tempModelBaseDic.Remove(tempKey);
                return;
            }
        }
        else
        {
            HKDebug.Log("m_roomId = " + _baseData.m_roomId + " " + _baseData.m_modelId + "  " + _baseData.m_modelType, "g", "HKDEBUG");
            // The caller's instance itself is stored, so later changes to its fields show up in
            // this map.
            tempModelBaseDic.Add(tempKey, _baseData);
        }

    }
    //根据 modelType modelId 移动物体
    public HKDungeonModelBaseData MoveDungeonModel(int _modelType, int _modelId, int _endPositionX, int _endPositionY)
    {
        // Finds the first entry with a matching type and id in any room, sets its indices to the
        // end cell and rekeys it in the same room; the room never changes. Returns that entry, or
        // null when nothing matches.
        foreach (Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData in m_dungeonModeDic.Values)
        {
            foreach (KeyValuePair<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBase in tempModelBaseData)
            {
                HKDungeonModelBaseData tempData = tempModelBase.Value;
                if (tempData.m_modelType == _modelType && tempData.m_modelId == _modelId)
                {
                    tempData.m_indexH = _endPositionX;
                    tempData.m_indexV = _endPositionY;

                    KeyValuePair<int, int> oldKey = new KeyValuePair<int, int>(tempModelBase.Key.Key, tempModelBase.Key.Value);
                    KeyValuePair<int, int> newKey = new KeyValuePair<int, int>(_endPositionX, _endPositionY);

                    // The inner map is changed while it is being enumerated, which is why the
                    // method returns at once; continuing the loop would throw
                    // InvalidOperationException. If the end cell already holds another entry, Add
                    // throws ArgumentException after the old key has been removed.
                    tempModelBaseData.Remove(oldKey);
                    tempModelBaseData.Add(newKey, tempData);

                    return tempData;//成功返回
                }
            }
        }

        return null;//table 表中未找到
    }

    //根据 x y 坐标获取数据
    public HKDungeonModelBaseData GetModelBaseData(int _RoomId, int _indexH, int _indexV)
    {
        // Matches the anchor cell only, so a cell that a multi-cell model covers but does not
        // anchor returns null here, unlike IsSelectModelObject.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModel = GetRoomModelBaseDataDic(_RoomId);

        if (tempModel != null)
        {
            // Logs every key of the room on each call, before the lookup is made.
            foreach (KeyValuePair<int, int> tempKK in tempModel.Keys)
            {
                HKDebug.Log("key = " + tempKK.Key + "_" + tempKK.Value, "g", "HKDEBUG");
            }
        }

        HKDungeonModelBaseData resultBaseData = null;

        if (tempModel != null)
        {
            KeyValuePair<int, int> tempKey = new KeyValuePair<int, int>(_indexH, _indexV);
            tempModel.TryGetValue(tempKey, out resultBaseData);
        }

        // A null result comes either from a missing room or from an empty cell; both cases log the
        // same message.
        if (resultBaseData == null)
        {
            HKDebug.LogOrange("房间 _roomId 坐标 " + _indexH + " " + _indexV, "HKDEBUG");
        }

        return resultBaseData;//table 表中未找到
    }

    //根据 modelType modelId 获取数据
    public HKDungeonModelBaseData GetModelBaseData(int _modelType, int _modelId)
    {
        // Scans rooms and entries in dictionary order and returns the first match. Type and id
        // must both match, so the same id under another type is not found.
        foreach (Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData in m_dungeonModeDic.Values)
        {
            foreach(HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
            {
                if (tempModelBase.m_modelType == _modelType && tempModelBase.m_modelId == _modelId)
                {
                    return tempModelBase;//成功返回
                }
            }      
        }

        return null;//table 表中未找到
    }

    //获取房间中该类型模型的数量
    public int GetModelNum(int _modelType, int _roomId)
    {
        // Counts through the room's own map, so only models filed under _roomId are seen; a room
        // that was never written to gives 0.
        int result = 0;
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = null;
        if (m_dungeonModeDic.TryGetValue(_roomId, out tempModelBaseData))
        {
            foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
            {
                if (tempModelBase.m_modelType == _modelType)
                {
                    result++;
                }
            }
        }

        return result;
    }

    public bool ModelMaxNum(int _modelType, int _roomId)
    {
        int modelNum = GetModelNum(_modelType, _roomId);

        // The limit row is chosen by the local player's dungeon level, read from the network data
        // singleton, not by the room.
        int realDungeonLevle = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel; 
        Table_DungeonModel tempTable = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(realDungeonLevle);

        // Returns true only when the count equals the limit exactly: with set_max_trap_num 3, two
        // traps give false and three give true.
        if (_modelType == 0)
        {
            if (tempTable.set_max_mercen_num == modelNum)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (tempTable.set_max_trap_num == modelNum)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 根据陷阱类型判断 里面的模型  
    /// </summary>
    /// <param name="_roomId">房间Id</param>
    /// <param name="_trapType">陷阱类型</param>
    /// <returns></returns>
    public HKDungeonModelBaseData GetModelBaseDataByTrapType(int _roomId, HKDungeonNetData.TrapType _trapType)
    {
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = null;
        // Returns the first entry in the room with that trap type, in dictionary order, or null
        // for a missing room or no match.
        if (m_dungeonModeDic.TryGetValue(_roomId, out tempModelBaseData))
        {
            foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
            {
                if(tempModelBase.m_trapType == _trapType)
                {
                    return tempModelBase;
                }
            }
        }

        return null;
    }

    //根据房间Id获取该房间的模型数据
    public Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> GetRoomModelBaseDataDic(int _RoomId)
    {
        // Gives null, not an empty map, for a room with no entries yet; every caller in this class
        // checks for that.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> result = null;
        if (m_dungeonModeDic.TryGetValue(_RoomId, out result))
        {

        }

        return result;
    }

    public void ClearGoldByRoomId(int _roomId)
    {
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = GetRoomModelBaseDataDic(_roomId);
        if (tempModelBaseData == null)
        {
            return;
        }
        // Zeroes m_gold on every entry of the room; the entries themselves stay in place.
        foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
        {
            tempModelBase.m_gold = 0;
        }
    }

    //显示 或者 隐藏模型
    public void ShowOrHideModelObjectByRoomId(int _roomId, bool _showOrHide)
    {
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = null;

        if (!m_dungeonModeDic.TryGetValue(_roomId, out tempModelBaseData))
        {
            return;
        }

        // Entries without a scene object are skipped, and the map itself is not changed.
        foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
        {
            if (tempModelBase.m_modelObject != null)
            {
                tempModelBase.m_modelObject.SetActive(_showOrHide);
            }
        }
    }

    //获取当前房间已部署几个   _modelType  0 怪物 妖怪 1 陷阱
    public int GetModelNumByRoomId(int _roomId, int _modelType)
    {
        int result = 0;
        // Unlike GetModelNum, this walks every room and filters on each entry's m_roomId, so the
        // two agree while entries are filed under their own room id.
        foreach (Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData in m_dungeonModeDic.Values)
        {
            foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
            {
                if (tempModelBase.m_roomId == _roomId && tempModelBase.m_modelType == _modelType)
                {
                    result++;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 这里就可以控制那个陷阱占了哪个cell1,2,3,4
    /// </summary>
    /// <param name="_trapType"></param>
    /// <param name="_cellIndexH"></param>
    /// <param name="_cellIndexV"></param>
    /// <returns></returns>
    public List<KeyValuePair<int, int>> GetModelOccupyCellList(HKDungeonNetData.TrapType _trapType, int _cellIndexH, int _cellIndexV)
    {
        // Returns the cells a model covers from its anchor cell. ChiLun spans five cells in its
        // row, e.g. anchor (4, 1) covers (2,1) through (6,1); any other type covers one cell.
        // JiGuan covers its anchor cell only; an unlisted type yields an empty list.
        List<KeyValuePair<int, int>> cellList = new List<KeyValuePair<int, int>>();
        
        if (_trapType == HKDungeonNetData.TrapType.None)
        {
            cellList.Add(new KeyValuePair<int, int>(_cellIndexH, _cellIndexV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.ChiLun)
        {
            // No range check happens here: anchor H 1 would produce index -1. The two placement
            // checks reject such anchors before a model is placed.
            for (int i = -2; i <= 2; ++i)
            {
                KeyValuePair<int, int> unit = new KeyValuePair<int, int>(_cellIndexH + i, _cellIndexV);
                cellList.Add(unit);
            }
        }
        else if (_trapType == HKDungeonNetData.TrapType.DiCi)
        {
            cellList.Add(new KeyValuePair<int, int>(_cellIndexH, _cellIndexV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.Coin)
        {
            cellList.Add(new KeyValuePair<int, int>(_cellIndexH, _cellIndexV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.JiGuan)
        {
            cellList.Add(new KeyValuePair<int, int>(_cellIndexH, _cellIndexV));
        }

        return cellList;
    }

    //当前索引坐标-是否已经有模型了-有的话返回直接抛出去 包括3个的 
    public HKDungeonModelBaseData IsSelectModelObject(int _roomdId, int _cellH, int _cellV)
    {
        // Matches any cell a model covers, not only its anchor: with a ChiLun anchored at (4, 1),
        // asking for (5, 1) returns that ChiLun.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = GetRoomModelBaseDataDic(_roomdId);

        if (tempModelBaseData == null)
        {
            return null;
        }

        List<KeyValuePair<int, int>> unSelectList = new List<KeyValuePair<int, int>>();
        KeyValuePair<int, int> tempKey = new KeyValuePair<int, int>(_cellH, _cellV);
        foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
        {
            List<KeyValuePair<int, int>> cellList = GetModelOccupyCellList(tempModelBase.m_trapType, tempModelBase.m_indexH, tempModelBase.m_indexV);

            // Cells pile up across models, but any earlier hit would already have returned, so the
            // result is the first model in dictionary order that covers the cell.
            unSelectList.AddRange(cellList);
            if (unSelectList.Contains(tempKey))
            {
                return tempModelBase;
            }
        }

        return null;
    }

    //根据关卡 x y 陷阱类型 判断物体可否添加到此 cell index 里面-是否可以放置模型
    public bool CanDeployModelObjectInCell(int _roomdId, int _cellH, int _cellV, HKDungeonNetData.TrapType _trapType)
    {
        //模型列表
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = GetRoomModelBaseDataDic(_roomdId);

        // A room never written to holds no models yet, so it is treated as empty.
        if (tempModelBaseData == null)
        {
            tempModelBaseData = new Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData>();
        }
        // selectList gathers every cell already taken in the room; unSelectList gathers the cells
        // the new model would take.
        List<KeyValuePair<int, int>> selectList = new List<KeyValuePair<int, int>>();
        List<KeyValuePair<int, int>> unSelectList = new List<KeyValuePair<int, int>>();
        foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
        {
            List<KeyValuePair<int, int>> cellList = GetModelOccupyCellList(tempModelBase.m_trapType, tempModelBase.m_indexH, tempModelBase.m_indexV);

            selectList.AddRange(cellList);
        }

        //需要通过陷阱类型判断占用的cell
        if (_trapType == HKDungeonNetData.TrapType.None)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_cellH, _cellV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.ChiLun)
        {
            for (int i = -2; i <= 2; ++i)
            {
                // A ChiLun needs two cells on each side within 0..8, so only anchors 2 through 6
                // pass; anchor 7 fails at index 9. Each of the five cells must also exist as a
                // cell item with m_canDrag set.
                if (_cellH + i < 0 || _cellH + i > 8)
                {
                    return false;
                }

                HKDragObjectItem tempCell = HKSingletonMonoBehaviour<HKDragCellitemManager>.GetInstance().GetCellItem(_roomdId, _cellH + i, _cellV);
                if (tempCell == null || !tempCell.m_canDrag)
                {
                    return false;
                }
                KeyValuePair<int, int> unit = new KeyValuePair<int, int>(_cellH + i, _cellV);
                unSelectList.Add(unit);
            }
        }
        else if (_trapType == HKDungeonNetData.TrapType.DiCi)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_cellH, _cellV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.Coin)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_cellH, _cellV));
        }
        else if (_trapType == HKDungeonNetData.TrapType.JiGuan)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_cellH, _cellV));
        }

        // Any overlap fails the check, and Contains compares cells by their two indices. A trap
        // type that no branch lists leaves unSelectList empty, so it always passes.
        for (int i = 0; i < unSelectList.Count; i++)
        {
            if (selectList.Contains(unSelectList[i]))
            {
                return false;
            }
        }

        return true;
    }

    //拖动物体-根据 x y 陷阱类型 判断物体可否添加到此 cell index 里面
    public bool CanDragModelObjectInCell(int _roomdId, int _oldCellH, int _oldCellV, int _newCellH, int _newCellV, HKDungeonNetData.TrapType _trapType = HKDungeonNetData.TrapType.None)
    {
        // Works like CanDeployModelObjectInCell, except that the dragged model is left out of the
        // occupied set, so it may move onto cells it covers now.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelBaseData = GetRoomModelBaseDataDic(_roomdId);

        if (tempModelBaseData == null)
        {
            tempModelBaseData = new Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData>();
        }

        List<KeyValuePair<int, int>> selectList = new List<KeyValuePair<int, int>>();
        List<KeyValuePair<int, int>> unSelectList = new List<KeyValuePair<int, int>>();
        HKDungeonNetData.TrapType selectTrapType = HKDungeonNetData.TrapType.None;
        // Finds the dragged model by its exact anchor cell. When none is there, _trapType decides
        // the footprint instead, and its default is a single cell.
        HKDungeonModelBaseData tempSelectModelBase = GetModelBaseData(_roomdId, _oldCellH, _oldCellV);
        if (tempSelectModelBase == null)
        {
            selectTrapType = _trapType;
        }
        else
        {
            selectTrapType = tempSelectModelBase.m_trapType;
        }
        foreach (HKDungeonModelBaseData tempModelBase in tempModelBaseData.Values)
        {
            // This is a reference comparison; when no model was found it never matches, so every
            // stored model counts as occupying.
            if (tempSelectModelBase == tempModelBase)
            {
                continue;
            }
            List<KeyValuePair<int, int>> cellList = GetModelOccupyCellList(tempModelBase.m_trapType, tempModelBase.m_indexH, tempModelBase.m_indexV);

            selectList.AddRange(cellList);
        }

        //需要通过陷阱类型判断占用的cell
        if (selectTrapType == HKDungeonNetData.TrapType.None)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_newCellH, _newCellV));
        }
        else if (selectTrapType == HKDungeonNetData.TrapType.ChiLun)
        {
            for (int i = -2; i <= 2; ++i)
            {
                // Applies the same 0..8 range and cell-item checks as a fresh ChiLun, centred on
                // the new anchor.
                if (_newCellH + i < 0 || _newCellH + i > 8)
                {
                    return false;
                }

                HKDragObjectItem tempCell = HKSingletonMonoBehaviour<HKDragCellitemManager>.GetInstance().GetCellItem(_roomdId, _newCellH + i, _newCellV);
                if (tempCell == null || !tempCell.m_canDrag)
                {
                    return false;
                }
                KeyValuePair<int, int> unit = new KeyValuePair<int, int>(_newCellH + i, _newCellV);
                unSelectList.Add(unit);
            }
        }
        else if (selectTrapType == HKDungeonNetData.TrapType.DiCi)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_newCellH, _newCellV));
        }
        else if (selectTrapType == HKDungeonNetData.TrapType.Coin)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_newCellH, _newCellV));
        }
        else if (selectTrapType == HKDungeonNetData.TrapType.JiGuan)
        {
            unSelectList.Add(new KeyValuePair<int, int>(_newCellH, _newCellV));
        }

        for (int i = 0; i < unSelectList.Count; i++)
        {
            if (selectList.Contains(unSelectList[i]))
            {
                return false;
            }
        }

        return true;
    }

    //根据 _modelType 模型类型  _modelId 模型id 删除本地数据
    public void RemoveModelData(int _modelType, int _modelId)
    {
        // Removes only the map entry of the first model matching type and id. Unlike the remove
        // path of UpdateHKDungeonModelBaseData, it leaves that entry's scene object alive.
        HKDungeonModelBaseData result = GetModelBaseData(_modelType, _modelId);
        if (result != null)
        {
            KeyValuePair<int, int> tempKey = new KeyValuePair<int, int>(result.m_indexH, result.m_indexV);
            // The entry's own m_roomId and indices locate its key, so they must match where it is
            // filed, or the indexer throws KeyNotFoundException.
            m_dungeonModeDic[result.m_roomId].Remove(tempKey);
        }
    }
}
