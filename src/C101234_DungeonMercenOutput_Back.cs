using HKNetCore;

/// <summary>
/// 101234 佣兵地牢-佣兵产量: 回包 b n × {i 佣兵id, i 产量}; 更新自己地牢中佣兵的产量并刷新产出显示
/// </summary>
public class C101234_DungeonMercenOutput_Back
{
    public static void parseData()
    {
        HKDungeonModelData modelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            int modelId = HKNetWorkMessageBack.ReadInt();
            int gold = HKNetWorkMessageBack.ReadInt();
            HKDungeonModelBaseData baseData = modelData.GetModelBaseData((int)HKDungeonModelData.ModelType.Mercen, modelId);
            if (baseData != null)
            {
                baseData.m_gold = gold;
            }
        }
        HKEventSystem.getInstance().RefreshDungeonMapOutput(null);
    }
}
