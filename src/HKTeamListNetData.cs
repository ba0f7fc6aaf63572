/*
 * Keeps the local player's team state as a singleton: the current team id, the member list,
 * teammate revive counts, teamType and guild-activity flags. Property setters push changes out to
 * other managers and UI windows. Changing myTeamID clears team chat data and updates chat and tip
 * windows. ChangeTeam, RemoveTeam and ChangeIsHaveTeam update the stored data first and then
 * refresh the team list window when it is active. A buff section adds or removes server buffs on
 * sprites found by id, then refreshes the window showing the local hero, a teammate or the current
 * boss.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 队伍列表数据
/// </summary>
public class HKTeamListNetData : HKSingletonMonoBehaviour<HKTeamListNetData>
{

    /// <summary>
    /// Static switch that controls whether SendLog writes anything. It is shared across all
    /// instances.
    /// </summary>
    public static bool isSendLog = false;
    /// <summary>
    /// 团队分类
    /// </summary>
    private Dictionary<int, string> heroListClassifyList = new Dictionary<int, string>();
    /// <summary>
    /// Fills keys 1 to 4 on the first read, when the dictionary is empty. Later reads return the
    /// same filled dictionary.
    /// </summary>
    public Dictionary<int, string> HeroListClassifyList
    {
        get
        {
            if (heroListClassifyList.Count == 0)
            {
                heroListClassifyList.Add(1, "好友");
                heroListClassifyList.Add(2, "公会成员");
                heroListClassifyList.Add(3, "最近联系人");
                heroListClassifyList.Add(4, "空闲");
            }

            return heroListClassifyList;
        }
    }

    /// <summary>
    /// 时空裂隙分类表。
    /// </summary>
    public int[] riftClassifys = new int[] { 1, 2, 3 };


    /// <summary>
    /// Starts as an empty string rather than null, so the Equals and Length calls in the setter
    /// work on the first assignment.
    /// </summary>
    private string tempMyTeamId = string.Empty;           // 队伍ID
    public string myTeamID                              // 队伍ID
    {
        get { return tempMyTeamId; }
        set
        {
            // Assigning the same id again returns early, so team chat data is not cleared again.
            if (tempMyTeamId.Equals(value))
            {
                return;
            }

            tempMyTeamId = value;
            //如果队伍信息改变了，那么队伍聊天的信息获取到相关记录清空
            HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().teamChatData.ChatList.Clear();
            HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().teamInviteData.TeamIntaiveList.Clear();

            // An empty id means the player has left their team.
            if (tempMyTeamId.Length == 0)
            {
                //获取队伍聊天窗口 类型
                HKChatWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);

                // The contacts list is realigned only when the chat window is open and its
                // selected contact is on the team chat channel.
                if (win != null && win.gameObject.activeInHierarchy && win.contactsUI.currItem != null && win.contactsUI.currItem.data.channel == HKSocialDefine.ChatChannel.TeamChat)//队伍聊天位置会变化，所以重新定位
                {
                    win.contactsUI.Realign();
                }
            }
            else
            {
                //进入队伍时 清掉队伍聊天窗口
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ChatWindow, true);

				HKCityMainWindowLayer cityMainWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);

				if(cityMainWin != null)
				{
					cityMainWin.tipManager.CheckMsgTipData();
				}

				HKTeamListWindow TeamListWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow, false);

				if(TeamListWin != null)
				{
					TeamListWin.chatTipManager.CheckMsgTipData();
				}
            }
        }
    }

    /// <summary>
    /// 获取队伍 团队名
    /// </summary>
    public string GetTeamTypeName(int _teamType)
    {
        // Codes 1, 2 and 3 match the values of teamType and each has its own name. Any other value
        // falls to the generic default.
        switch (_teamType)
        {
            case 1:
                return "泰坦远征";

            case 2:
                return "炼狱秘境";

            case 3:
                return "时空裂隙";

            default:
                return "组队";
        }
    }


    /// <summary>
    /// 打开公会组队界面
    /// </summary>
    /// <param name="isForNpc">true:从NPC打开</param>
    public void OpenGuildTeamWin(bool isForNpc)
    {
        // Both branches register the windows to reopen after the guild team window, then open it.
        // Opening from an NPC reopens only the NPC dialogue; otherwise, five main-city windows are
        // reopened.
        if (isForNpc)
        {
            List<HKUIDefine.WindowType> _listWin = new List<HKUIDefine.WindowType>();
            _listWin.Add(HKUIDefine.WindowType.NpcDialogueWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.GuildTeamWindow, _listWin, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
        }
        else
        {
            List<HKUIDefine.WindowType> _listWin = new List<HKUIDefine.WindowType>();

            _listWin.Add(HKUIDefine.WindowType.MainCity);
			_listWin.Add(HKUIDefine.WindowType.MainHeroInfo);
			_listWin.Add(HKUIDefine.WindowType.JoyPanel);
			_listWin.Add(HKUIDefine.WindowType.TaskProgressWindow);
			_listWin.Add(HKUIDefine.WindowType.MenuWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.GuildTeamWindow, _listWin, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
        }
    }

    private int guildTeamEnterLastNum = 0;

    public int guildBuyEnterNum;

    /// <summary>
    /// 公会炼狱秘境剩余入口次数
    /// </summary>
    public int GuildTeamEnterLastNum
    {
        get
        {
            return guildTeamEnterLastNum;
        }
        // No equality check here, so every assignment refreshes the main city tips and the guild
        // team button tip, even when the value is unchanged.
        set
        {
            this.guildTeamEnterLastNum = value;
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildTeamWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildBossTips());
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTipsForGuildBoss();
			
			HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().ChangeBtnGoTeamTips();
        }
    }

    private bool guildTeamIsStart = false;

    /// <summary>
    /// 公会炼狱秘境开关
    /// </summary>
    public bool GuildTeamIsStart
    {
        get
        {
            return guildTeamIsStart;
        }
        set
        {
            guildTeamIsStart = value;
            // The menu tip is added only when the flag is true, the player has a guild and the
            // module is open. In every other case it is removed, so the tip also disappears when
            // the guild is lost.
            if (value && HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild() && HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GuildBoss))
            {
                HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Group, "炼狱秘境开启");
            }
            else
            {
                HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Group, "炼狱秘境开启");
            }

            // Turning the flag off also tells the guild team manager that the time is over, before
            // the shared tip refresh runs.
            if (!value)
            {
                HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().SetGuildBossTimeOver();
            }
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildTeamWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildBossTips());
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTipsForGuildBoss();
			HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().ChangeBtnGoTeamTips();
        }
    }

    /// <summary>
    /// 清空网络数据
    /// </summary>
    public void ClearData()
    {
        // Goes through the myTeamID property, so a non-empty id also triggers the chat and window
        // side effects. teamType and revive counts are left as they are.
        myTeamID = string.Empty;
        guildTeamHeroList.Clear();
    }

    /// <summary>
    /// 断线重连后重新再请求一次
    /// </summary>
    public void ReConnectionSuccess()
    {
        // Local team data is cleared first. A window is reopened only in the main city, and only
        // while the team list window is open.
        ClearData();

        if (CommonTools.IsInMainCity())
        {
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.TeamListWindow))
            {
                return;
            }

            // teamType picks which activity window to reopen, and that window must already be
            // open. For example, teamType 2 with the guild team window open calls
            // OpenGuildTeamBossWin. Any teamType other than 1 to 3 does nothing after the clear.
            if (teamType == 1)
            {
                if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.WorldBossWindow))
                {
                    return;
                }
                GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldBossWindow, false);
                HKWorldBossWindow _window = windowObj.GetComponent<HKWorldBossWindow>();
                _window.EnterInfoWindow();
            }
            else if (teamType == 2)
            {
                if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow))
                {
                    return;
                }

                GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
                HKGuildTeamWindow _window = windowObj.GetComponent<HKGuildTeamWindow>();
                _window.OpenGuildTeamBossWin();
            }
            else if (teamType == 3)
            {
                if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow))
                {
                    return;
                }

                GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow, false);
                HKUIRiftWindow _window = windowObj.GetComponent<HKUIRiftWindow>();
                _window.OpenRiftListWin();
            }
        }
    }

    /// <summary>
    /// 是否有队伍 true有 false无
    /// </summary>
    public bool IsHaveTeam()
    {
        // Both null and empty count as having no team.
        return !string.IsNullOrEmpty(myTeamID);
    }
    /// <summary>
    /// 更新队伍信息
    /// </summary>
    /// <param name="_list"></param>
    public void UpdateTeamHeroList(List<TeamHeroItem> _list)
    {
        // Clear empties the old list object in place before the reference is swapped. The new list
        // is then stored by reference, so callers such as ChangeTeam share it with the TeamItem it
        // came from.
        guildTeamHeroList.Clear();
        guildTeamHeroList = _list;

        HKTeamListWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow, false);
        // Windows are refreshed only when they exist and are active in the hierarchy.
        if (win != null && win.gameObject.activeInHierarchy)
        {
            win.SetInviteBtnState();
        }

        GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamHeroInfoWindow, false);
        if (heroWinObj != null && heroWinObj.activeInHierarchy)
        {
            HKTeamHeroInfoWindow _window = heroWinObj.GetComponent<HKTeamHeroInfoWindow>();
            _window.SetData();
        }
    }

    /// <summary>
    /// 是否在团队中
    /// </summary>
    public bool IsInGuildTeam(int spriteId)
    {
        // Linear scan of the stored member list by heroId.
        for (int i = 0; i < guildTeamHeroList.Count; i++)
        {
            if (spriteId == guildTeamHeroList[i].heroId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 增加或更新队伍信息
    /// </summary>
    /// <param name="teamItem">队伍数据</param>
    /// <param name="_changeType">更新类型 1新增 2更新</param>
    public void ChangeTeam(TeamItem teamItem, int _changeType)
    {
        // The stored member list is updated before the list window, so the window's refresh sees
        // the new members.
        if (teamItem.teamID == myTeamID)
        {
            UpdateTeamHeroList(teamItem.teamHeroItemList);
        }

        GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);
        if (heroWinObj && heroWinObj.activeInHierarchy)
        {
            HKTeamListWindow win = heroWinObj.GetComponent<HKTeamListWindow>();

            // _changeType 1 adds a row and 2 updates one. Any other value leaves the window
            // unchanged.
            if (_changeType == 1)
            {
                win.AddTeamItem(teamItem);
            }
            else if (_changeType == 2)
            {
                //战斗中的队伍，自己不在的就移除；时空裂隙
                if (teamType == 1 && teamItem.teamID != myTeamID && teamItem.teamState == 1)
                {
                    win.RemoveTeam(teamItem.teamID);
                }
                else if (teamType == 3 && teamItem.teamID != myTeamID && teamItem.teamState == 1)
                {
                    win.RemoveTeam(teamItem.teamID);
                }
                else
                {
                    win.ChangeTeamItem(teamItem);
                }
            }
        }
    }

    /// <summary>
    /// 删除队伍
    /// </summary>
    /// <param name="_teamID"></param>
    public void RemoveTeam(string _teamID)
    {
        // Removing the player's own team empties the member list and clears myTeamID.
        // ChangeIsHaveTeam then empties the member list a second time.
        if (_teamID == myTeamID)
        {
            UpdateTeamHeroList(new List<TeamHeroItem>());
            ChangeIsHaveTeam(string.Empty);
        }

        GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);
        if (heroWinObj && heroWinObj.activeInHierarchy)
        {
            HKTeamListWindow win = heroWinObj.GetComponent<HKTeamListWindow>();
            win.RemoveTeam(_teamID);
        }
    }

    /// <summary>
    /// 改变是否有队伍状态
    /// </summary>
    /// <param name="_teamID"></param>
    public void ChangeIsHaveTeam(string _teamID)
    {
        myTeamID = _teamID;
        // _teamID must not be null, because Length is read here. An empty id resets the member
        // list.
        if (_teamID.Length == 0)
        {
            UpdateTeamHeroList(new List<TeamHeroItem>());
        }

        GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);
        if (heroWinObj && heroWinObj.activeInHierarchy)
        {
            HKTeamListWindow win = heroWinObj.GetComponent<HKTeamListWindow>();
            // The team list window refreshes its own buttons and then those on each row.
            win.SetButtonState();
            win.ChangeItemBtns();
        }
    }

    public int orderId = 1;			// 秘境顺序
    public int guildHistoryMaxLevel = 1;                // 公会炼狱秘境历史最高层级
    //单人副本中队伍信息
    public int guildCurrTeamLevel = 1;                  // 秘境层级
    public Dictionary<int, int> guildLastRebornNum = new Dictionary<int, int>();        // 队友剩余复活次数
    /// <summary>
    /// Current team members. UpdateTeamHeroList replaces this list, and the member lookups scan it.
    /// </summary>
    public List<TeamHeroItem> guildTeamHeroList = new List<TeamHeroItem>();
    public bool inGuildBossScene = false;

    /// <summary>
    /// Team type 1, 2 or 3, read by ReConnectionSuccess, ChangeTeam and each row's button logic.
    /// </summary>
    public int teamType = 1;                 //队伍类型

    /// <summary>
    /// 刷新英雄生命币分数
    /// </summary>
    public void ChangeHeroHP(HKSpriteL spritel)
    {
        // Hit-point updates are forwarded only in a multiplayer PVE scene and only for sprites
        // other than the local hero.
        if (!HKApplicationEvent.IsInMultiPVEScene())
        {
            return;
        }

        if (HKSpriteManager.heroId == spritel.Data.id)
        {
            return;
        }

        GameObject _heroObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamHeroInfoWindow, false);
        // Only whether the window exists is checked, not whether it is active, unlike the refresh
        // in UpdateTeamHeroList.
        if (_heroObj == null)
        {
            return;
        }
        HKTeamHeroInfoWindow _window = _heroObj.GetComponent<HKTeamHeroInfoWindow>();
        _window.ChangeHeroHP(spritel);
    }

    /// <summary>
    /// 设置英雄复活次数
    /// </summary>
    public void ChangeRebornNum(int _deadSpriteId, int _rebornNum)
    {
        // Adds a new entry, or overwrites an existing one, for this sprite id.
        if (!guildLastRebornNum.ContainsKey(_deadSpriteId))
        {
            guildLastRebornNum.Add(_deadSpriteId, _rebornNum);
        }
        else
        {
            guildLastRebornNum[_deadSpriteId] = _rebornNum;
        }
    }

    /// <summary>
    /// 获取英雄复活次数
    /// </summary>
    public int GetTeamRebornNum(int _heroId)
    {
        // An id with no entry reads as 0, the same as no revives left.
        if (!guildLastRebornNum.ContainsKey(_heroId))
        {
            return 0;
        }

        return guildLastRebornNum[_heroId];
    }

    /// <summary>
    /// 检查该队员是否队长
    /// </summary>
    public bool IsTeamManager(int _heroId)
    {
        TeamHeroItem _item = GetTeamHeroItemById(_heroId);

        if (_item == null)
        {
            // A hero who is not in the member list is never reported as manager.
            return false;
        }

        return _item.isManager;
    }

    /// <summary>
    /// 获取队伍中的英雄数据
    /// </summary>
    public TeamHeroItem GetTeamHeroItemById(int _heroId)
    {
        // Returns the first member whose heroId matches, or null when there is none.
        TeamHeroItem _item = null;
        for (int i = 0; i < guildTeamHeroList.Count; i++)
        {
            _item = guildTeamHeroList[i];
            if (_item.heroId == _heroId)
            {
                return _item;
            }
        }
        return null;
    }

    //重置队友复活次数
    public void ResetHeroRebornNum()
    {
        // Rebuilds the counts from scratch, giving every current member guild_boss_relive_num.
        // Duplicate heroIds in the member list would make Add throw.
        guildLastRebornNum.Clear();

        TeamHeroItem _item;

        for (int i = 0; i < guildTeamHeroList.Count; i++)
        {
            _item = guildTeamHeroList[i];
            guildLastRebornNum.Add(_item.heroId, HKGameParam.guild_boss_relive_num);
        }
    }

	
    public void IdleAll()
    {
		// Only sets the static monster AI flag to false.
		HKAi_Behavior.MonsterAi = false;
    }

	#region 这里用来处理其他玩家的BUFF
    /// <summary>
    /// 增加队友的buff
    /// </summary>
    public void AddHeroBuffList(HKSpriteDefine.ServerSpriteType spriteType, int spriteId, List<HKBuffData> buffDataList, List<int> durationList)
    {
        // Sprites are looked up by the id converted to a string. An unknown id ignores the whole
        // batch.
        HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(spriteId + string.Empty);
        if (spriteL == null)
        {
            return;
        }

        // durationList is indexed in parallel with buffDataList, so it must have at least as many
        // entries. Unlike AddHeroBuff, this path does not redirect buffs for a transformed player.
        int i = 0;
        int buffCount = buffDataList.Count;
        for (; i < buffCount; i++)
        {
            spriteL.spriteServerBackBuff.addBuff(buffDataList[i], durationList[i]);
        }

        // The window refresh runs once, after the whole batch is added.
        ChangeHeroBuff(spriteType, spriteL, spriteId);

    }

    /// <summary>
    /// 增加队友的buff
    /// </summary>
    public void AddHeroBuff(HKSpriteDefine.ServerSpriteType spriteType, int spriteId, HKBuffData buffData, long duration)
    {
        HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(spriteId + string.Empty);
        if (spriteL == null)
        {
            return;
        }
        if (spriteL is HKHeroL)
        {
            HKPlayerL playerl = (spriteL as HKPlayerL);
            // While the player is transformed (Fire through Wind), the buff goes to the human
            // form and the transformed sprite is left alone; with no human form it is dropped.
            if (playerl.playerState >= HKSpriteDefine.HKPlayerState.Fire && playerl.playerState <= HKSpriteDefine.HKPlayerState.Wind)
            {
                HKDebug.Log("主角在变身中，从本身身上移除BUff", "g", "HKDEBUG");
                if (playerl.humanPlayerL != null)
                {
                    playerl.humanPlayerL.spriteServerBackBuff.addBuff(buffData, duration);
                    ChangeHeroBuff(spriteType, playerl.humanPlayerL, spriteId);
                }
                return;
            }

        }
        // Untransformed or non-hero sprites get the buff directly.
        spriteL.spriteServerBackBuff.addBuff(buffData, duration);

        ChangeHeroBuff(spriteType, spriteL, spriteId);

    }

    /// <summary>
    /// 移除角色buff
    /// </summary>
    public void RemoveHeroBuff(HKSpriteDefine.ServerSpriteType spriteType, int spriteId, int buffId, int buffLevel)
    {
        HKSpriteL spritel = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(spriteId + string.Empty);
        if (spritel == null)
        {
            return;
        }
        // Uses the same redirect to the human form as AddHeroBuff: a transformed player has the
        // buff removed from humanPlayerL, or the removal is skipped when there is no human form.
        if (spritel is HKHeroL)
        {
            HKPlayerL playerl = (spritel as HKPlayerL);
            if (playerl.playerState >= HKSpriteDefine.HKPlayerState.Fire && playerl.playerState <= HKSpriteDefine.HKPlayerState.Wind)
            {
                HKDebug.Log("主角在变身中，从本身身上移除BUff", "g", "HKDEBUG");
                if (playerl.humanPlayerL != null)
                {
                    playerl.humanPlayerL.spriteServerBackBuff.removeBuff(buffId, buffLevel);
                    ChangeHeroBuff(spriteType, playerl.humanPlayerL, spriteId);
                }
                return;
            }

        }
        // Normal path: the buff is removed from the sprite itself, and its window is then
        // refreshed.
        spritel.spriteServerBackBuff.removeBuff(buffId, buffLevel);

        ChangeHeroBuff(spriteType, spritel, spriteId);
    }

    public void ChangeHeroBuff(HKSpriteDefine.ServerSpriteType spriteType, HKSpriteL spritel, int spriteId)
    {
        if (spriteType == HKSpriteDefine.ServerSpriteType.role)     //对象是英雄
        {
            // For the local hero, the main hero window is refreshed from the Hero's own buff list
            // rather than from spritel.
            if (spriteId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
            {
                GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                if (heroWinObj != null)
                {
                    HKHeroInfoWindow _window = heroWinObj.GetComponent<HKHeroInfoWindow>();
                    if (_window != null)
                    {
                        _window.HeroBuffUpDate(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.spriteServerBackBuff.buffList);
                    }
                }
            }
            else if (IsInGuildTeam(spriteId))
            {
                GameObject heroWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamHeroInfoWindow, false);
                if (heroWinObj == null)
                {
                    return;
                }

                HKTeamHeroInfoWindow _window = heroWinObj.GetComponent<HKTeamHeroInfoWindow>();
                if (_window == null)
                {
                    return;
                }
                _window.HeroBuffUpDate(spriteId, spritel.spriteServerBackBuff.buffList);   // 刷新英雄buff
            }
        }
        else if (spriteType == HKSpriteDefine.ServerSpriteType.monster)                                // 对象是怪物
        {
            // For monsters, the boss window updates only when it is active and shows the same
            // monster id.
            GameObject bossWinObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BossNameHPWinow, false);
            if (bossWinObj == null || !bossWinObj.activeInHierarchy)
            {
                return;
            }

            HKBossNameHpWindow _window = bossWinObj.GetComponent<HKBossNameHpWindow>();
            if (_window == null || _window.monsterl == null)
            {
                return;
            }
            if (_window.monsterl.Data.id == spritel.Data.id)
            {
                _window.UpdateBossBuff();
            }
        }
    }
    #endregion

    /// <summary>
    /// 输出日志
    /// </summary>
    public static void SendLog(string str)
    {
        // Logs at error level, and only while isSendLog is true.
        if (isSendLog)
        {
            Debug.LogError(str);
        }
    }
}
