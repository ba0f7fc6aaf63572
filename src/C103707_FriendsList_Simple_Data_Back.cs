using HKNetCore;

/// <summary>
/// 103707 好友列表_简略好友信息返回: the friends tab's counters, also the reply to
/// ReqFriendsListGetSp; b stamina to collect, b gives left today.
/// </summary>
public class C103707_FriendsList_Simple_Data_Back
{
    public static void parseData()
    {
        HKFriendsListDataManager data = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance();
        data.receive_sp = HKNetWorkMessageBack.ReadByte();
        data.give_sp_count = HKNetWorkMessageBack.ReadByte();
        C103701_FriendsList_Tab_Data_Back.RefreshWindow();
    }
}
