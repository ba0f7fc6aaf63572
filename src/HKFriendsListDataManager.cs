/*
 * Keeps the friends, blacklist and friend requests as dictionaries keyed by player id, along with
 * stamina counters. It builds lists and answers existence checks by id or by name. Each list
 * getter returns a new list, so editing it leaves the dictionaries unchanged. Name checks scan the
 * values linearly.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 好友管理器
/// </summary>
public class HKFriendsListDataManager : HKSingletonMonoBehaviour<HKFriendsListDataManager>
{
    /// <summary>
    /// 领体力
    /// </summary>
    public int receive_sp;
    /// <summary>
    /// 赠送体力次数
    /// </summary>
    public int give_sp_count;
    /// <summary>
    /// 申请好友添加的上限
    /// </summary>
    public int makingFriends_limit = 50;

    /// <summary>
    /// 黑名单字典
    /// </summary>
    public Dictionary<int, HKFriendVo> forbiddenDict = new Dictionary<int, HKFriendVo>();

    /// <summary>
    /// 好友字典
    /// </summary>
    public Dictionary<int, HKFriendVo> friendsDict = new Dictionary<int, HKFriendVo>();

    /// <summary>
    /// 好友申请字典
    /// </summary>
    public Dictionary<int, HKFriendVo> makingFriendsDict = new Dictionary<int, HKFriendVo>();
    /// <summary>
    /// 过滤字典 （前端假数据）
    /// </summary>
    public List<int> makingFriendTipList = new List<int>();

    /// <summary>
    /// 清理好友数据
    /// </summary>
    public void ClearData()
    {
        // Resets the three dictionaries and receive_sp. give_sp_count, makingFriends_limit and
        // makingFriendTipList keep their values.
        forbiddenDict.Clear();
        friendsDict.Clear();
        makingFriendsDict.Clear();
        receive_sp = 0;
    }

    public List<HKFriendVo> GetFriendsList()
    {
        // A fresh copy in the dictionary's enumeration order.
        return friendsDict.Values.ToList();
    }

    public List<HKFriendVo> GetFrobiddenList()
    {
        return forbiddenDict.Values.ToList();
    }

    public List<HKFriendVo> GetMakingFriends()
    {
        return makingFriendsDict.Values.ToList();
    }

    /// <summary>
    /// 是否存在好友ID
    /// </summary>
    /// <param name="player_id"></param>
    /// <returns></returns>
    public bool Exist_Friend(int player_id)
    {
        return friendsDict.ContainsKey(player_id);
    }

    public bool Exist_Friend(string player_Name)
    {
        // Exact, case-sensitive name comparison against a copy of the values. Returns true on the
        // first match.
        List<HKFriendVo> _list = friendsDict.Values.ToList();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].player_name == player_Name)
            {
                return true;
            }
        }
        return false;
    }

    public bool Exist_Forbidden(int player_id)
    {
        return forbiddenDict.ContainsKey(player_id);
    }

    /// <summary>
    /// Returns the player_id of the first blacklisted entry with that exact name, or -1 when none
    /// matches.
    /// </summary>
    public int Exist_Forbidden(string player_Name)
    {
        List<HKFriendVo> _list = forbiddenDict.Values.ToList();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].player_name == player_Name)
            {
                return _list[i].player_id;
            }
        }
        return -1;
    }
}
