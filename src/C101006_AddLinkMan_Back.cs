/*
 * Adds or updates a private contact sent by the server, then updates the chat window. When the
 * receiver id is the local hero, the chat window is opened, re-sorted only if the contact is new,
 * and scrolled to that contact. For any other receiver, a window that is already active is only
 * re-sorted. The receiver id comes first on the wire, before the contact fields.
 */
using UnityEngine;
using HKNetCore;

public class C101006_AddLinkMan_Back
{
    public static void parseData()
    {
        HKDebug.Log("增添联系人数据返回");
        int recevice_id = HKNetWorkMessageBack.ReadInt();
        HKContactsData personData = new HKContactsData(HKSocialDefine.ChatChannel.Private);
        personData.player_id = HKNetWorkMessageBack.ReadInt();
        personData.player_job = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        personData.player_name = HKNetWorkMessageBack.ReadString();
        personData.player_level = HKNetWorkMessageBack.ReadShort();
        personData.onLine = HKNetWorkMessageBack.ReadByte()==1;
        personData.vipLevel = HKNetWorkMessageBack.ReadByte();
        // The contact is inserted before the window checks below, so the ContainsKey test is taken
        // before the insert and its result is kept.
        bool isNewContact = !HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.ContainsKey(personData.player_id);
        HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().InsertContact(personData);
        // The receiver matches only when it is this client's own hero.
        if (recevice_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            // OpenWindow is called here, while the other branch only looks the window up with
            // GetWindow.
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (window != null && window.gameObject.activeInHierarchy)
            {
                if (isNewContact)
                {
                    window.contactsUI.Realign();
                }
                window.contactsUI.AnchorPlayer(personData.player_id);
            }
        }
        else
        {
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (window != null && window.gameObject.activeInHierarchy)
            {
                window.contactsUI.Realign();
            }
        }
        
    }
}
