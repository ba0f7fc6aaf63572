/*
 * Reads the initial contact list: a short count, then each contact's id, job, name, level, online
 * flag and VIP level, each stored through InsertContact. No window is refreshed here.
 */
using UnityEngine;
using HKNetCore;

public class C101001_AlllLinkManData
{
    public static void parseData()
    {
        HKDebug.Log("刚开始所有联系人数据返回");
        int number = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < number; i++)
        {
            HKContactsData personData = new HKContactsData(HKSocialDefine.ChatChannel.Private);
            personData.player_id = HKNetWorkMessageBack.ReadInt();
            personData.player_job = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
            personData.player_name = HKNetWorkMessageBack.ReadString();
            personData.player_level = HKNetWorkMessageBack.ReadShort();
            // Only a byte of 1 means online; any other value is offline.
            personData.onLine = HKNetWorkMessageBack.ReadByte() == 1;
            personData.vipLevel = HKNetWorkMessageBack.ReadByte();
            HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().InsertContact(personData);
        }
    }
}
