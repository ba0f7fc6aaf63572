using HKNetCore;

/// <summary>
/// 103711 好友列表_好友列表初始化: pushed on entering the game; b stamina to collect, b gives
/// left today, b k, then k tab blocks as in 103701 (b tab, s count, entries). Pending friend
/// requests light the request tips.
/// </summary>
public class C103711_FriendsList_Data_Init
{
    public static void parseData()
    {
        HKFriendsListDataManager data = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance();
        data.ClearData();
        data.receive_sp = HKNetWorkMessageBack.ReadByte();
        data.give_sp_count = HKNetWorkMessageBack.ReadByte();
        int tabs = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < tabs; i++)
        {
            C103701_FriendsList_Tab_Data_Back.ReadTab();
        }
        foreach (int id in data.makingFriendsDict.Keys)
        {
            if (!data.makingFriendTipList.Contains(id))
            {
                data.makingFriendTipList.Add(id);
            }
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckFriendsListTip();
    }
}
