/*
 * Builds one placed model from the deploy reply, stores it in the player's own dungeon layout and
 * hands it to the deploy view.
 */
using HKNetCore;

/// <summary>
/// 101237 佣兵地牢-布阵: 回包 b 模型类型, b 房间id, s 横排, s 竖排, i 模型id(佣兵id / 陷阱id), 陷阱再加 b 陷阱类型;
/// 加入自己地牢的布置并通知布阵界面
/// </summary>
public class C101237_DungeonDeployModel_Back
{
    public static void parseData()
    {
        HKDungeonModelBaseData modelData = new HKDungeonModelBaseData();
        modelData.m_modelType = HKNetWorkMessageBack.ReadByte();
        modelData.m_roomId = HKNetWorkMessageBack.ReadByte();
        modelData.m_indexH = HKNetWorkMessageBack.ReadShort();
        modelData.m_indexV = HKNetWorkMessageBack.ReadShort();
        modelData.m_modelId = HKNetWorkMessageBack.ReadInt();
        // Only traps carry the extra trap-type byte, so mercenaries stop after the model id.
        if (modelData.m_modelType == (int)HKDungeonModelData.ModelType.Trap)
        {
            modelData.m_trapType = (HKDungeonNetData.TrapType)HKNetWorkMessageBack.ReadByte();
        }
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.UpdateHKDungeonModelBaseData(modelData, true);
        // Fires after storing, so listeners already find the model in the data.
        HKEventSystem.getInstance().UpdateDungeonInfoByDeploy(modelData);
    }
}
