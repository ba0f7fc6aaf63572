/*
 * Finds the withdrawn model in the player's own dungeon data and passes that object to the remove
 * event; this handler deletes nothing itself.
 */
using HKNetCore;

/// <summary>
/// 101238 佣兵地牢-撤阵: 回包 b 模型类型, i 模型id (同请求); 布阵界面移除该模型及其数据
/// </summary>
public class C101238_DungeonRemoveModel_Back
{
    public static void parseData()
    {
        int modelType = HKNetWorkMessageBack.ReadByte();
        int modelId = HKNetWorkMessageBack.ReadInt();
        HKDungeonModelBaseData modelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(modelType, modelId);
        // A model missing locally only logs and returns, so no remove event fires.
        if (modelData == null)
        {
            HKDebug.LogOrange("撤阵的模型不在地牢数据中 " + modelType + " " + modelId);
            return;
        }
        HKEventSystem.getInstance().DungeonRemoveModel(modelData);
    }
}
