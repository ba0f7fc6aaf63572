/// <summary>
/// 101234 佣兵地牢-佣兵产量: 回包 b n × {i 佣兵id, i 产量}; 更新自己地牢中佣兵的产量并刷新产出显示
/// </summary>
public class C101234_DungeonMercenOutput_Back
{
    public static void parseData()
    {
        C101233_DungeonTrapOutput_Back.ReadOutput(HKDungeonModelData.ModelType.Mercen);
    }
}
