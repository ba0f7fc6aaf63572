/// <summary>
/// 101235 佣兵地牢-按名字搜索: 回包同101228的对手数据(不含匹配次数), 攻打类型为非匹配; 打开匹配界面
/// </summary>
public class C101235_DungeonSearch_Back
{
    public static void parseData()
    {
        C101228_DungeonMatchData_Back.ReadMatchData(1);
        HKEventSystem.getInstance().DungeonMatchEnemyBack(null);
    }
}
