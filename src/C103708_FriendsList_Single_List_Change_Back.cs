using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 103708 好友列表_单人数据变化: one player joins, changes in or leaves one list; b tab,
/// b 1 added or changed / 0 removed, then the friend entry (C103701 ReadFriendVo). A new friend
/// request lights the request tips.
/// </summary>
public class C103708_FriendsList_Single_List_Change_Back
{
    public static void parseData()
    {
        HKFriendVo.Tab_Style tab = (HKFriendVo.Tab_Style)HKNetWorkMessageBack.ReadByte();
        bool add = HKNetWorkMessageBack.ReadByte() == 1;
        HKFriendVo vo = C103701_FriendsList_Tab_Data_Back.ReadFriendVo(tab);
        Dictionary<int, HKFriendVo> dict = C103701_FriendsList_Tab_Data_Back.GetDict(tab);
        if (!add)
        {
            dict.Remove(vo.player_id);
        }
        else
        {
            dict[vo.player_id] = vo;
            List<int> tips = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().makingFriendTipList;
            if (tab == HKFriendVo.Tab_Style.MakingFriends && !tips.Contains(vo.player_id))
            {
                tips.Add(vo.player_id);
                HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckFriendsListTip();
                HKFriendsListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow, false);
                if (window != null && window.gameObject.activeInHierarchy)
                {
                    window.CheckMakingFrinedTip();
                }
            }
        }
        C103701_FriendsList_Tab_Data_Back.RefreshWindow();
    }
}
