/*
 * Stores the new welfare grade and guild exp from a broadcast. The exp is applied through
 * ChangeGuildCurrExp before listeners are notified with OnChangeGuildExp.
 */
using UnityEngine;

public class C_102224_GuildWelfareUpGrade
{

    /** 接收13092公会福利升级(广播) */
    public static void parseData()
    {
        int guildWelfareGrade = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int guildExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildWelfareGrade = guildWelfareGrade;
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().ChangeGuildCurrExp(guildExp);
        HKGuildManage.OnChangeGuildExp ();


    }
}
