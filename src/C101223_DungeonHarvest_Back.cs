using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 101223 佣兵地牢-收获单个布阵: 回包 b 模型类型, i 模型id (同请求); 该模型产量清零并播放收取特效
/// </summary>
public class C101223_DungeonHarvest_Back
{
    public static void parseData()
    {
        int modelType = HKNetWorkMessageBack.ReadByte();
        int modelId = HKNetWorkMessageBack.ReadInt();
        // 首位非0表示布阵产出, 后跟类型和id
        HKEventSystem.getInstance().RefreshDungeonMapOutput(new List<int> { 1, modelType, modelId });
    }
}
