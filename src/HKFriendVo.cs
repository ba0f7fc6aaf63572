/*
 * Serializable record for one player in a friend, blacklist or request list, with tabStyle saying
 * which view it belongs to. The peerage display name is looked up lazily.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HKFriendVo
{
    public enum Tab_Style
    {
        BaseInfo = 0, //查看玩家信息
        Friend = 1, //玩家好友列表
        Forbidden = 2, //黑名单列表
        MakingFriends = 3, //好友申请列表
        FilterList = 4
    }

    public int player_id;
    public HKSpriteDefine.HKPlayerState player_job;
    public string player_name;

    public int player_level;
    public int player_vip_level;
    public int player_gs;
    public string player_guild_name;
    public int player_peerage_level;
    public int give_him_sp_limit;
    public int receive_sp_count;
    public long last_time;
    public DateTime Date; //最后更新时间
    public bool onLine; //当前是否在线
    public Tab_Style tabStyle;
    private string _peerageName = string.Empty;

    public string PeerageName
    {
        get
        {
            // Looked up on first read and cached afterward, so later changes to
            // player_peerage_level are not reflected. A lookup that returns an empty string is
            // retried on every read.
            if (_peerageName == string.Empty)
            {
                _peerageName = HKPeerageDataManager.GetInstance().GetPeerageNameByLevel(player_peerage_level);
            }
            return _peerageName;
        }
    }
}
