/*
 * Takes a contact id from the server and removes that contact from the private chat dictionary,
 * and also from the chat window's contact list while the window is active in the hierarchy. An
 * unknown id is only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using HKNetCore;

public class C101004_DeleteLinkMan_Back
{
    public static void parseData()
    {
        HKDebug.Log("删除联系人返回");
        int player_id = HKNetWorkMessageBack.ReadInt();
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.ContainsKey(player_id))
        {
            HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.Remove(player_id);
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            // A hidden chat window is left alone.
            if (window != null && window.gameObject.activeInHierarchy)
            {
                window.contactsUI.DeleteContact(player_id);
            }
        }
        else
        {
            HKDebug.Error("要删除的联系人不存在列表中:" + player_id);
        }
    }
}
