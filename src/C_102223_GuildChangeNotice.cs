/*
 * Stores the new guild notice text from a broadcast and tells the guild manager to show it.
 */
using UnityEngine;

public class C_102223_GuildChangeNotice
{
    /** 接收13091公会修改公告(广播) */
    public static void parseData()
    {
        string notice = HKNetCore.HKNetWorkMessageBack.ReadString();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildNotice = notice;
        HKGuildManage.ChangeGuildNotice ();
    }
}
