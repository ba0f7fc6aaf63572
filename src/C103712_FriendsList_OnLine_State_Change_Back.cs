using HKNetCore;

/// <summary>
/// 103712 好友列表_在线状态改变返回: a friend goes on or off line; i id, b online (1), as
/// C101005 does for chat contacts.
/// </summary>
public class C103712_FriendsList_OnLine_State_Change_Back
{
    public static void parseData()
    {
        int player_id = HKNetWorkMessageBack.ReadInt();
        bool online = HKNetWorkMessageBack.ReadByte() == 1;
        HKFriendVo vo;
        if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().friendsDict.TryGetValue(player_id, out vo))
        {
            vo.onLine = online;
            C103701_FriendsList_Tab_Data_Back.RefreshWindow();
        }
    }
}
