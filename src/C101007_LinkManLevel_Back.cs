using UnityEngine;
using HKNetCore;

/// <summary>
/// Sets a known contact's level from the server and refreshes its entry in an active chat window;
/// an unknown id is only logged.
/// </summary>
public class C101007_LinkManLevel_Back
{
    public static void parseData()
    {
        HKDebug.Log("联系人等级返回");
        int player_id = HKNetWorkMessageBack.ReadInt();
        // The level is read as a byte here, while the contact list and add-contact messages read
        // it as a short, so the layouts differ.
        int level = HKNetWorkMessageBack.ReadByte();
        HKContactsData personData = null;
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(player_id, out personData))
        {
            personData.player_level = level;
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
