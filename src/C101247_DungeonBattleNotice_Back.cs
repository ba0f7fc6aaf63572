/// <summary>
/// 101247 佣兵地牢-布阵战报通知: 没有数据类、界面或相邻的处理读这条通知, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C101247_DungeonBattleNotice_Back
{
    public static void parseData()
    {
        HKDebug.Warring("101247 佣兵地牢-布阵战报通知: 没有处理");
    }
}
