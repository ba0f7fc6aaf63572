/*
 * Reads a byte count, then builds one model record for each trap in the player's own dungeon and
 * merges it into that dungeon's model data.
 */
using HKNetCore;

/// <summary>
/// 101224 佣兵地牢-陷阱数据: 回包 b n × {i 陷阱id, b 陷阱类型, b 房间id, s 横排, s 竖排, i 产量};
/// 自己地牢中布置的陷阱(佣兵的布置随101207下发)
/// </summary>
public class C101224_DungeonTrapData_Back
{
    public static void parseData()
    {
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            HKDungeonModelBaseData modelData = new HKDungeonModelBaseData();
            // The fields must be read in wire order: id, trap type, room, row, column and output.
            // Reading one out of order misreads all the fields after it.
            modelData.m_modelId = HKNetWorkMessageBack.ReadInt();
            // The payload carries no model type, so every entry here is marked as a trap.
            modelData.m_modelType = (int)HKDungeonModelData.ModelType.Trap;
            modelData.m_trapType = (HKDungeonNetData.TrapType)HKNetWorkMessageBack.ReadByte();
            modelData.m_roomId = HKNetWorkMessageBack.ReadByte();
            modelData.m_indexH = HKNetWorkMessageBack.ReadShort();
            modelData.m_indexV = HKNetWorkMessageBack.ReadShort();
            modelData.m_gold = HKNetWorkMessageBack.ReadInt();
            HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.UpdateHKDungeonModelBaseData(modelData, true);
        }
    }
}
