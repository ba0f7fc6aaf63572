using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 103709 好友列表_自动加好友数据返回: reply to ReqAutoMakingFriendList; s count, then count
/// suggested players (C103701 ReadFriendVo), shown in the friends window's filter dialog.
/// </summary>
public class C103709_FriendsList_AutoMakingFriend_Data_Back
{
    public static void parseData()
    {
        List<HKFriendVo> list = new List<HKFriendVo>();
        int count = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < count; i++)
        {
            list.Add(C103701_FriendsList_Tab_Data_Back.ReadFriendVo(HKFriendVo.Tab_Style.FilterList));
        }
        HKFriendsListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow, false);
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.SetAutoMakingFriendData(list);
        }
    }
}
