/*
 * Updates the online flag of a known private contact and refreshes its entry while the chat window
 * is active; an id not in the dictionary is only logged.
 */
using UnityEngine;
using HKNetCore;

public class C101005_LinkManOnLine_Back
{
    public static void parseData()
    {
        HKDebug.Log("联系人在线状态返回");
        int player_id = HKNetWorkMessageBack.ReadInt();
        // Only a byte of 1 counts as online.
        bool online = HKNetWorkMessageBack.ReadByte() == 1;
        HKContactsData personData = null;
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(player_id, out personData))
        {
            // HKContactsData is a reference type, as its null start shows, so this changes the
            // contact stored in the dictionary.
            personData.onLine = online;
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (window != null && window.gameObject.activeInHierarchy)
            {
                window.contactsUI.RefreshPrivateContactData(personData);
            }
        }
        else
        {
            HKDebug.Error("该联系人不存在!");
        }
    }
}
