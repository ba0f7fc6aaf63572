/*
 * Loads the room task table into a dictionary keyed by task id, from the config loader with a
 * Resources fallback. It serves lookups by id that return null on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKRoomTaskManager : HKSingletonMonoBehaviour<HKRoomTaskManager>
{
    private Dictionary<int, Table_RoomTaskModel> roomTaskModes = new Dictionary<int, Table_RoomTaskModel>();

    /// <summary>
    /// _loadFinishEvent is invoked once loading ends. A duplicate id in the table throws in Add.
    /// </summary>
    public void LoadAllData(System.Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/room_task"))
            return;
        // Clearing first lets a reload replace the previous rows rather than throwing on ids
        // already present.
        this.roomTaskModes.Clear();
        HKTableRoomTaskModel hkTableRoomTaskModel = (HKTableRoomTaskModel)HKResLoad.GetInstance().LoadConfig("room_task");
        // The casts to UnityEngine.Object use Unity's null comparison, which also treats a
        // destroyed asset as null.
        if (!((Object)hkTableRoomTaskModel != (Object)null))
            hkTableRoomTaskModel = Resources.Load<HKTableRoomTaskModel>("DataBaseTables/room_task");
        if ((Object)hkTableRoomTaskModel == (Object)null)
        {
            HKDebug.Log((object)"无法加载技能对象", "g", "HKDEBUG");
        }
        else
        {
            using (List<Table_RoomTaskModel>.Enumerator enumerator = hkTableRoomTaskModel.Datas.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Table_RoomTaskModel current = enumerator.Current;
                    this.roomTaskModes.Add(current.id, current);
                }
            }
        }
        if (_loadFinishEvent != null)
            _loadFinishEvent();
    }

    public Table_RoomTaskModel GetQueromitModelById(int _id)
    {
        Table_RoomTaskModel roomTaskModel;
        // TryGetValue avoids a KeyNotFoundException for unknown ids.
        if (this.roomTaskModes.TryGetValue(_id, out roomTaskModel))
            return roomTaskModel;
        else
            return (Table_RoomTaskModel)null;
    }
}
