using HKNetCore;

/// <summary>
/// 101227 佣兵地牢-击杀战报: 回包 b 模型类型, i 模型id (同请求), i 掉落金币; 记入攻打数据并刷新攻打进度
/// </summary>
public class C101227_DungeonKillModel_Back
{
    public static void parseData()
    {
        int modelType = HKNetWorkMessageBack.ReadByte();
        int modelId = HKNetWorkMessageBack.ReadInt();
        int gold = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().ModelKilled(modelType, modelId, gold);
        HKEventSystem.getInstance().DungeonAttackProgress(null);
    }
}
