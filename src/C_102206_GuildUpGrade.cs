using UnityEngine;

public class C_102206_GuildUpGrade
{
    /** 接收 公会升级(广播) */
    public static void parseData()
    {
        int grade = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int guildExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        // Grade and experience are stored before the experience-change notification, as for the
        // welfare upgrade.
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade = grade;
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().ChangeGuildCurrExp(guildExp);
        HKGuildManage.OnChangeGuildExp ();
    }
}
