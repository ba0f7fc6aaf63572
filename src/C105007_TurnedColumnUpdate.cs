/*
 * Reads one byte as the number of unlocked turned columns, stores it on HKTurnManager's data and
 * logs it.
 */
using HKNetCore;

/// <summary>
/// 变身栏更新
/// </summary>
public class C105007_TurnedColumnUpdate
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().data.UnLockColumn =
            HKNetWorkMessageBack.ReadByte();
        HKDebug.Log("灵魂双生栏位更新到了：" + HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().data.UnLockColumn);
    }
}
