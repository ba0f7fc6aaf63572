using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 101240 佣兵地牢-收获单个房间: 回包 b 房间id (同请求); 该房间产量清零并播放收取特效
/// </summary>
public class C101240_DungeonGatherSigleRoom_Back
{
    public static void parseData()
    {
        int roomId = HKNetWorkMessageBack.ReadByte();
        // 首位0表示房间产出, 后跟房间id
        HKEventSystem.getInstance().RefreshDungeonMapOutput(new List<int> { 0, roomId });
    }
}
