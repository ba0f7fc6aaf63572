/*
 * Writes server-sent outputs onto the models of the player's own dungeon and then refreshes the
 * map output; the trap and mercenary replies both go through ReadOutput, differing only in the
 * model type.
 */
using HKNetCore;

/// <summary>
/// 101233 佣兵地牢-陷阱产量: 回包 b n × {i 陷阱id, i 产量}; 更新自己地牢中陷阱的产量并刷新产出显示
/// </summary>
public class C101233_DungeonTrapOutput_Back
{
    public static void parseData()
    {
        ReadOutput(HKDungeonModelData.ModelType.Trap);
    }

    /// <summary>
    /// 产量列表(也用于101234佣兵产量)
    /// </summary>
    public static void ReadOutput(HKDungeonModelData.ModelType _modelType)
    {
        HKDungeonModelData modelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            int modelId = HKNetWorkMessageBack.ReadInt();
            int gold = HKNetWorkMessageBack.ReadInt();
            HKDungeonModelBaseData baseData = modelData.GetModelBaseData((int)_modelType, modelId);
            // Unknown ids are skipped, but both ints were already read, so the stream stays
            // aligned.
            if (baseData != null)
            {
                baseData.m_gold = gold;
            }
        }
        HKEventSystem.getInstance().RefreshDungeonMapOutput(null);
    }
}
