using HKNetCore;

/// <summary>
/// 101229 佣兵地牢-移防: 回包 b 模型类型, s 横排, s 竖排, i 模型id (同请求); 更新模型位置并刷新收取按钮
/// </summary>
public class C101229_DungeonMoveModel_Back
{
    public static void parseData()
    {
        int modelType = HKNetWorkMessageBack.ReadByte();
        int indexH = HKNetWorkMessageBack.ReadShort();
        int indexV = HKNetWorkMessageBack.ReadShort();
        int modelId = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.MoveDungeonModel(modelType, modelId, indexH, indexV);
        HKEventSystem.getInstance().UpdateDungeonInfoByMove(null);
    }
}
