/*
 * Stores the guild icon from a broadcast byte and tells the guild manager to apply it.
 */
using UnityEngine;

public class C_102222_GuildChangeIcon
{

    /** 接收13090公会修改头像(广播) */
    public static void parseData()
    {
        int icon = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().icon = icon;
        HKGuildManage.ChangeGuildIcon ();
    }
}
