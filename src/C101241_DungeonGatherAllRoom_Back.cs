/*
 * Collects the harvested room ids behind a leading 0 and passes them to the map output refresh, as
 * the single-room reply does with one id.
 */
using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 101241 佣兵地牢-收获全部房间: 回包 b n × b 房间id; 这些房间产量清零并播放收取特效
/// </summary>
public class C101241_DungeonGatherAllRoom_Back
{
    public static void parseData()
    {
        List<int> info = new List<int> { 0 };
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            info.Add(HKNetWorkMessageBack.ReadByte());
        }
        HKEventSystem.getInstance().RefreshDungeonMapOutput(info);
    }
}
