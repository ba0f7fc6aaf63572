/*
 * Stores a recovery timer sync on the hero's data and restarts the matching countdown in
 * recoverSPUI. Type 3 fills the Sp_Recover fields, while type 1 fills the QueromitDice fields and
 * also checks the city tips. Any other type is read and ignored.
 */
using HKNetCore;
/// <summary>
/// 恢复时间同步
/// </summary>
public class C100603_RecoverSp_Time_Sync
{
    public static void parseData()
    {
        // 时间恢复值类型,3-体力  1-副本骰子
        int type = HKNetWorkMessageBack.ReadByte();

        // 恢复点剩余时间
        int nextRecoverTime = HKNetWorkMessageBack.ReadInt();

        // 恢复时间，单位为秒
        int recoverTime = HKNetWorkMessageBack.ReadInt();

        // 恢复值
        int recoverValue = HKNetWorkMessageBack.ReadInt();

        if (type == 3)
        {
            // The remaining time is cast to float, while the unit time and unit value stay ints.
            // All three fields are written before the countdown is restarted.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Time = (float)nextRecoverTime;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Time = recoverTime;

            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Value = recoverValue;

            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().recoverSPUI.StartRecoverTime_Sp();
        }
        else if (type == 1)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_time = (float)nextRecoverTime;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_Unit_Time = recoverTime;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_Unit_Value = recoverValue;
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().recoverSPUI.StartRecoverTime_QueromitDice();
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckQueromitTips();
        }
    }
}
