/*
 * Replaces the shared hot message list with the reply's id/count pairs, keeping server order, then
 * asks the dungeon view to update its message label.
 */
using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 101243 佣兵地牢-热点留言: 回包 b n × {b 留言id, i 次数}; 刷新地牢界面的动态消息
/// </summary>
public class C101243_DungeonHotMessage_Back
{
    public static void parseData()
    {
        List<KeyValuePair<int, int>> messageList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_hotMessageList;
        // Cleared in place, so holders of the list see the new entries.
        messageList.Clear();
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            int messageId = HKNetWorkMessageBack.ReadByte();
            int messageNum = HKNetWorkMessageBack.ReadInt();
            messageList.Add(new KeyValuePair<int, int>(messageId, messageNum));
        }
        HKEventSystem.getInstance().UpdateMessageLabel(null);
    }
}
