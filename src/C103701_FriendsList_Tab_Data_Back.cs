using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 103701 好友列表_列表数据返回: reply to ReqFriendsListDataByTab; b tab, s count, then count
/// friend entries (ReadFriendVo). The tab's list is replaced and an open friends window redrawn.
/// </summary>
public class C103701_FriendsList_Tab_Data_Back
{
    public static void parseData()
    {
        ReadTab();
        RefreshWindow();
    }

    /// <summary>
    /// Reads one tab block (b tab, s count, entries) into that tab's dictionary.
    /// </summary>
    public static void ReadTab()
    {
        HKFriendVo.Tab_Style tab = (HKFriendVo.Tab_Style)HKNetWorkMessageBack.ReadByte();
        Dictionary<int, HKFriendVo> dict = GetDict(tab);
        dict.Clear();
        int count = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < count; i++)
        {
            HKFriendVo vo = ReadFriendVo(tab);
            dict[vo.player_id] = vo;
        }
    }

    /// <summary>
    /// One entry in HKFriendVo's field order: i id, b job, str name, s level, b vip, i gs,
    /// str guild, b peerage, sb give limit, b received sp, l last time (ms since 1970), b online (1).
    /// </summary>
    public static HKFriendVo ReadFriendVo(HKFriendVo.Tab_Style tab)
    {
        HKFriendVo vo = new HKFriendVo();
        vo.player_id = HKNetWorkMessageBack.ReadInt();
        vo.player_job = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        vo.player_name = HKNetWorkMessageBack.ReadString();
        vo.player_level = HKNetWorkMessageBack.ReadShort();
        vo.player_vip_level = HKNetWorkMessageBack.ReadByte();
        vo.player_gs = HKNetWorkMessageBack.ReadInt();
        vo.player_guild_name = HKNetWorkMessageBack.ReadString();
        vo.player_peerage_level = HKNetWorkMessageBack.ReadByte();
        // Signed: HKFriendItem tells 0 (given today) from a negative limit.
        vo.give_him_sp_limit = HKNetWorkMessageBack.ReadSbyte();
        vo.receive_sp_count = HKNetWorkMessageBack.ReadByte();
        vo.last_time = HKNetWorkMessageBack.ReadLong();
        vo.Date = CommonTools.GetDateTimeByJavaTime(vo.last_time);
        vo.onLine = HKNetWorkMessageBack.ReadByte() == 1;
        vo.tabStyle = tab;
        return vo;
    }

    public static Dictionary<int, HKFriendVo> GetDict(HKFriendVo.Tab_Style tab)
    {
        HKFriendsListDataManager data = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance();
        if (tab == HKFriendVo.Tab_Style.Forbidden)
        {
            return data.forbiddenDict;
        }
        if (tab == HKFriendVo.Tab_Style.MakingFriends)
        {
            return data.makingFriendsDict;
        }
        return data.friendsDict;
    }

    public static void RefreshWindow()
    {
        HKFriendsListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKFriendsListWindow>(HKUIDefine.WindowType.FriendsListsWindow, false);
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.RefreshData();
        }
    }
}
