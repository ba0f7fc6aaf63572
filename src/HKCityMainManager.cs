/*
 * Tracks which game modules should show a red notification dot and pushes each change to the city
 * menu or hero-info window, and also toggles a registered set of city particle effects. Each
 * module check reads state from another singleton and reports the result through ChangeShowTip,
 * which keeps showTipModules as a set of lit modules. Sub-tips are kept the same way in
 * readTipsTypeDic. Several modules act as parents whose dot is the OR of their children: TanXian,
 * JingJiChang and Group. Child checks always write their own dot first and then recompute the
 * parent, so the parent reads the fresh child state. CheckAll clears the set and rebuilds it from
 * scratch, while the narrower entry points refresh only the modules affected by one kind of
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class HKCityMainManager : HKSingletonMonoBehaviour<HKCityMainManager>
{
    /// <summary>
    /// Last requested visibility for the city particles; AddCityMainPar applies it to effects
    /// registered later, so they match the current setting.
    /// </summary>
    public bool showCityMainPar;
    /// <summary>
    /// Effects registered through AddCityMainPar. Entries can become null when their objects are
    /// destroyed, and ShowCityMainPar prunes them.
    /// </summary>
    public List<ParticleSystem> cityMainParList = new List<ParticleSystem>();

    /// <summary>
    /// Set semantics: ChangeShowTip never adds a duplicate, and presence means the module's dot is
    /// on. Parent checks read it, so it must be updated before a parent is recomputed.
    /// </summary>
    public List<HKModuleDefine.moduleType> showTipModules = new List<HKModuleDefine.moduleType>();//缓存总红点消息moduleType
    /// <summary>
    /// Despite the name this is a List used as a set of active sub-tips. It is read by
    /// CheckReadTipsType, CheckJingJiChang, CheckGuild and GuildShowTipsForGuildManage.
    /// </summary>
    public List<CommonTools.ReadTipsType> readTipsTypeDic = new List<CommonTools.ReadTipsType>();//缓存子红点消息

    public static bool safeLocl = false;

    //*********************************************************************
    //城镇主城粒子特效显示or隐藏
    public void ShowCityMainPar(bool _isShow)
    {
        // Stored before the loop so that later AddCityMainPar calls use the same visibility.
        showCityMainPar = _isShow;

        for (int i = 0; i < cityMainParList.Count; i++)
        {
            if (cityMainParList[i] == null)
            {
                // Destroyed Unity objects compare equal to null, so dead effects are dropped here.
                // The i-- keeps the element that shifts into slot i from being skipped, e.g.
                // removing index 1 of [a, null, b] checks b next at index 1.
                cityMainParList.RemoveAt(i);
                i--;
            }
            else
            {
                cityMainParList[i].gameObject.SetActive(showCityMainPar);  
            }
        }
    }

    public void AddCityMainPar(ParticleSystem par)
    {
        if (!cityMainParList.Contains(par))
        {
            cityMainParList.Add(par);
        }
        // Runs even when par was already registered, so re-adding an effect re-syncs its active
        // state with the current flag.
        par.gameObject.SetActive(showCityMainPar);
    }

    public void RemoveCityMainPar(ParticleSystem par)
    {
        // The effect is hidden whether or not it was registered.
        par.gameObject.SetActive(false);
        if (cityMainParList.Contains(par))
        {
            cityMainParList.Remove(par);
        }
    }

    //*********************************************************************

    /// <summary>
    /// 修改最外层红点for功能模块
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="isShow"></param>
    public void ChangeShowTip(HKModuleDefine.moduleType _type, bool isShow)
    {
        // The set is always updated first, even outside the main city, so parent checks and later
        // UI refreshes see the current state.
        if (isShow)
        {
            if (!showTipModules.Contains(_type))
            {
                showTipModules.Add(_type);
            }
        }
        else
        {
            if (showTipModules.Contains(_type))
            {
                showTipModules.Remove(_type);
            }
        }
        // The UI push happens only in the main city. For example, ChangeShowTip(Ladder, true)
        // elsewhere still records Ladder, but no window is told until a later check runs in the
        // city.
        if (!CommonTools.IsInMainCity())
        {
            return;
        }
        // The head-icon dot is shown on the hero info window; every other module's dot goes to the
        // menu window.
        if (_type == HKModuleDefine.moduleType.cityHeadIco)
        {
            // Passing false appears to look up an existing window only. A null result simply means
            // there is nothing to update.
            HKHeroInfoWindow _heroInfoWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo, false);
            if (_heroInfoWindow != null)
            {
                _heroInfoWindow.ShowTipPlayerIcon(isShow);
            }
        }
        else
        {
            GameObject _menuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
            // A menu window that exists but is inactive in the hierarchy is not updated; its dot
            // is refreshed on a later check.
            if (null == _menuWindow || !_menuWindow.activeInHierarchy)
            {
                return;
            }
            if (_menuWindow != null)
            {
                HKMenuWindow _hkMenuWindow = _menuWindow.GetComponent<HKMenuWindow>();
                if (_hkMenuWindow != null)
                {
                    _hkMenuWindow.ShowTip(_type, isShow);
                }
            }
        }
    }

    /// <summary>
    /// 修改子红点
    /// </summary>
    /// <param name="_readTipsType"></param>
    /// <param name="_isShow"></param>
    public void ChangeReadTipsType(CommonTools.ReadTipsType _readTipsType, bool _isShow)
    {
        if (_isShow)
        {
            if (!readTipsTypeDic.Contains(_readTipsType))
            {
                readTipsTypeDic.Add(_readTipsType);
            }
        }
        else
        {
            if (readTipsTypeDic.Contains(_readTipsType))
            {
                readTipsTypeDic.Remove(_readTipsType);
            }
        }
        // Recompute immediately so the menu-button tip and the owning parent dot follow the new
        // sub-tip state.
        CheckReadTipsType(_readTipsType);
    }

    public void CheckReadTipsType(CommonTools.ReadTipsType _readTipsType)
    {
        // Only the two shop cases use this to choose between adding and removing the menu-button
        // tip.
        bool _flag = false;
        switch (_readTipsType)
        {
            case CommonTools.ReadTipsType.JingJiShop:
                // The arena shop sub-tip adds or removes a fixed message on the JingJiChang menu
                // button, then recomputes the arena parent dot, which also counts this sub-tip.
                _flag = readTipsTypeDic.Contains(CommonTools.ReadTipsType.JingJiShop);
                if (_flag)
                {
                    HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.JingJiChang, "可以购买新装备");
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.JingJiChang, "可以购买新装备");
                }
                CheckJingJiChang();
                break;
            case CommonTools.ReadTipsType.GuildShop:
                // Same pattern for the guild shop: a menu-button message on Group, then CheckGuild
                // recomputes the guild parent dot.
                _flag = readTipsTypeDic.Contains(CommonTools.ReadTipsType.GuildShop);
                if (_flag)
                {
                    HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Group, "可以购买新物品");
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Group, "可以购买新物品");
                }
                CheckGuild();
                break;
            case CommonTools.ReadTipsType.GuildMercenHun:
                _flag = readTipsTypeDic.Contains(CommonTools.ReadTipsType.GuildMercenHun);
                // The guild-manage check reads GuildMercenHun from readTipsTypeDic itself, so it
                // is simply rerun, and it recomputes Group on its way out.
                HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTipsForGuildManage();
                break;
            default:
                break;
        }
    }

    //**********************************************job红点检测开始
    public void CheckForPackChange()//检测背包物品变化对红点的影响
    {
        MercenShowTips();//佣兵模块tip
        SpellLayerNewTips();//技能模块tip
    }
    public void CoinChange()
    {
        // Only the skill check depends on currency here.
        SpellLayerNewTips();
    }

    /// <summary>
    /// PVP vigor feeds ladder, 1v1 and hunt-kill; each of those recomputes the arena parent.
    /// </summary>
    public void CheckForPVPVigor()
    {
        //天梯模块 tip
        CheckLadderTips();
        //pvp1v1 tip
        CheckPvp_1V1_Tips();
        CheckHuntKillTips();
    }

    //检测所有红点
    public void CheckAll()
    {
        // Clearing first means any check that returns early, for example because its module is not
        // open, leaves that module's dot off rather than keeping a stale value.
        showTipModules.Clear();
        CheckSigninTip();//sign tip
        CheckMainMenu_Bag();//背包tip
        GuildShowTips();//公会模块，原来的tip
        MercenRecruitShowTips();//佣兵猎殒模块tip
        MercenShowTips();//佣兵模块tip
        SpellLayerNewTips();//技能模块tip
        CheckQueromitTips();//密室模块tip
        ShilianShowTips();//试炼模块tip
        CheckLadderTips();//天梯模块 tip
        CheckPvp_1V1_Tips();//pvp1v1 tip
        CheckHuntKillTips();//追杀模块tip
        CheckTurnedTips();//双生模块tip
        CheckFaceBook();//社交模块tip
        CheckActivityShowTip();//活动模块tip
        CheckCarnivalShowTip();//狂欢模块tip
        CheckYhlbTips();// 优惠礼包页
        CheckPeerage();// 爵位
        CheckBranch();// 摩日政法、勇气考验

        // Friend tips are handled by the main city window and are not stored in showTipModules.
        CheckFriendsListTip();

        // Asynchronous: the world boss dot and the TanXian parent are updated later, in the
        // CheckWolrdBoss callback, not before CheckAll returns.
        GetWolrdbossData_Tips();// 世界boss

        UpdateDungeonRedPoint(); // 地宫的红点

        CheckLivenessTips();// 日常任务
    }

    public void CheckByOpenModule(HKModuleDefine.moduleType _openType)
    {
        // Called with a newly opened module to run only that module's check. Module types without
        // a case here do nothing.
        switch (_openType)
        {
            case HKModuleDefine.moduleType.JiTan:
                MercenRecruitShowTips();
                break;
            case HKModuleDefine.moduleType.Group:
                GuildShowTips();
                break;
            case HKModuleDefine.moduleType.Mercen:
                MercenShowTips();
                break;
            case HKModuleDefine.moduleType.Skill:
                SpellLayerNewTips();
                break;
            case HKModuleDefine.moduleType.ShuangSheng:
                CheckTurnedTips();
                break;
            case HKModuleDefine.moduleType.MiShi:
                CheckQueromitTips();
                break;
            case HKModuleDefine.moduleType.ShiLian :
                ShilianShowTips();
                break;
            case HKModuleDefine.moduleType.Ladder :
                CheckLadderTips();
                break;
            case HKModuleDefine.moduleType.Pvp1V1:
                CheckPvp_1V1_Tips();
                break;
            case HKModuleDefine.moduleType.Rebate:
                CheckYhlbTips();
                break;
            case HKModuleDefine.moduleType.WorldBoss:
                GetWolrdbossData_Tips();
                break;
            case HKModuleDefine.moduleType.MoRiZhengFa:
                CheckBranch();
                break;
            case HKModuleDefine.moduleType.HuntKill:
                CheckHuntKillTips();
                break;
            case HKModuleDefine.moduleType.LiveNess:
                CheckLivenessTips();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 背包红点
    /// </summary>
    public void CheckMainMenu_Bag()
    {
        // The dot is on while the item manager reports a better equipment piece is available.
        ChangeShowTip(HKModuleDefine.moduleType.Bag, HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().CheckBetterEquip_All_Tip());
    }

    /// <summary>
    /// 签到提醒
    /// </summary>
    public void CheckSigninTip()
    {
        ChangeShowTip(HKModuleDefine.moduleType.Signin, HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().HasNoSignIn());
    }

    /// <summary>
    /// 好友申请
    /// </summary>
    public void CheckFriendsListTip()
    {
        // This delegates to the main city window if it exists; nothing happens when it is absent.
        var window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        if (window != null)
        {
            window.CheckFriendTip();
        }
    }

    /// <summary> 探险模块负责 摩日、试炼、密室、世界boss </summary>
    public void CheckMiJingTanXian()
    {
        // OR of the four exploration children, read from showTipModules. The !_flag guards only
        // skip checks once a child is found lit.
        bool _flag = false;
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.MoRiZhengFa))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.ShiLian))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.MiShi))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.WorldBoss))
        {
            _flag = true;
        }
        // Each child check that calls this writes its own dot first, so the parent reflects the
        // latest child value.
        ChangeShowTip(HKModuleDefine.moduleType.TanXian, _flag);
    }

    /// <summary> 竞技场 tip</summary>
    public void CheckJingJiChang()
    {
        // Arena parent: the arena-shop sub-tip or any of the ladder, 1v1 and hunt-kill dots turns
        // it on.
        bool _flag = false;
        if (!_flag && readTipsTypeDic.Contains(CommonTools.ReadTipsType.JingJiShop))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.Ladder))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.Pvp1V1))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.HuntKill))
        {
            _flag = true;
        }
        ChangeShowTip(HKModuleDefine.moduleType.JingJiChang, _flag);
    }

    /// <summary> 社团 </summary>
    public void CheckGuild()
    {
        bool _flag = false;
        if (!_flag)
        {
            // The guild-shop sub-tip only counts while the player is in a guild, so a leftover
            // shop sub-tip does not light Group after leaving.
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
            {
                if (readTipsTypeDic.Contains(CommonTools.ReadTipsType.GuildShop))
                {
                    _flag = true;
                }
            }
        }
        // The remaining children are dots written by the GuildShowTipsFor* methods, which clear
        // them when the player has no guild.
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.GuildManage))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.GuildAltar))
        {
            _flag = true;
        }
        if (!_flag && showTipModules.Contains(HKModuleDefine.moduleType.GuildBoss))
        {
            _flag = true;
        }
        // Group is both this parent dot and a key in CheckByOpenModule, where opening it runs
        // GuildShowTips, which ends up here.
        ChangeShowTip(HKModuleDefine.moduleType.Group, _flag);
    }

    public void CheckBranch()
    {
        // Child first, then the TanXian parent.
        ChangeShowTip(HKModuleDefine.moduleType.MoRiZhengFa, HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().HasBlueTips);
        CheckMiJingTanXian();
    }

    public void GetWolrdbossData_Tips()
    {
        // When the module is closed nothing is requested and the dot keeps its current value,
        // which is off after CheckAll's clear.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.WorldBoss))
        {
            return;
        }
        // CheckWolrdBoss is passed as the callback and runs once ReqNewInfo has fresh data.
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().ReqNewInfo(CheckWolrdBoss);
    }

    public void CheckWolrdBoss()
    {
        // Reads HasBlueTips from the refreshed manager data, then updates the TanXian parent.
        ChangeShowTip(HKModuleDefine.moduleType.WorldBoss, HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().HasBlueTips);
        CheckMiJingTanXian();
    }

    public void CheckYhlbTips()
    {
        // Only a state value of exactly 1 lights the dot; any other value clears it.
        ChangeShowTip(HKModuleDefine.moduleType.Rebate, HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().mYhlbData.YhlbState == 1);
    }

    public void CheckPeerage()
    {
        // Writes the cityHeadIco dot, which ChangeShowTip routes to the hero info window, not the
        // menu.
        ChangeShowTip(HKModuleDefine.moduleType.cityHeadIco, HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().HasBlueTips);
    }

    /// <summary>
    /// 天梯红点显示逻辑
    /// </summary>
    public void CheckLadderTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Ladder))
        {
            return;
        }
        // The vigor value is cast to int and compared with a fixed 10, e.g. 9 gives false and 10
        // gives true. The 1v1 check uses the same rule.
        bool _isShow = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor >= 10;
        ChangeShowTip(HKModuleDefine.moduleType.Ladder, _isShow);
        // Recompute the arena parent after the child changes.
        CheckJingJiChang();
    }

    /// <summary>
    /// pvp1v1红点显示逻辑
    /// </summary>
    public void CheckPvp_1V1_Tips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Pvp1V1))
        {
            return;
        }
        // Same threshold and parent update as the ladder check.
        bool _isShow = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor >= 10;
        ChangeShowTip(HKModuleDefine.moduleType.Pvp1V1, _isShow);
        CheckJingJiChang();
    }

    //追杀的红点显示逻辑

    public void CheckHuntKillTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.HuntKill))
        {
            return;
        }
        // While hunt-kill is not running the dot is forced off. The arena parent is still
        // recomputed before this early return.
        if (!HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillIsStart)
        {
            ChangeShowTip(HKModuleDefine.moduleType.HuntKill, false);
            CheckJingJiChang();
            return;
        }
        // Unlike ladder and 1v1, the threshold comes from the hunt-kill manager, e.g. vigor 7 and
        // expendPVPVigor 8 gives false.
        bool _isShow = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor >= HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().expendPVPVigor;
        ChangeShowTip(HKModuleDefine.moduleType.HuntKill, _isShow);
        CheckJingJiChang();
    }

    //日常任务红点

    public void CheckLivenessTips()
    {
        // No module-open check here; the dot follows CanGetReward directly.
        var _isShow = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().CanGetReward();
        ChangeShowTip(HKModuleDefine.moduleType.LiveNess, _isShow);
    }

    /// <summary>
    /// 活动模块红点显示逻辑
    /// </summary>
    public void CheckActivityShowTip()
    {
        // Activity list type 1 drives the Welfare dot.
        Dictionary<int, HKActivityData> _activityList = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().getActivityListByType(1);
        List<HKActivityData> _activityDataList = _activityList.Values.ToList();
        // Despite its name this becomes true when any activity in the list has showTip set; the
        // loop stops at the first one found.
        bool _activityAllFalse = false;
        for (int i = 0; i < _activityDataList.Count; i++)
        {
            if (_activityDataList[i].showTip)
            {
                _activityAllFalse = true;
                ChangeShowTip(HKModuleDefine.moduleType.Welfare, _activityAllFalse);
                break;
            }
        }
        // Reached only when no activity in the list had showTip, including an empty list, so the
        // dot is cleared.
        if (!_activityAllFalse)
        {
            ChangeShowTip(HKModuleDefine.moduleType.Welfare, false);
        }


        // Type 2 drives the Active dot with the same any-showTip rule.
        _activityList = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().getActivityListByType(2);
        _activityDataList = _activityList.Values.ToList();
        _activityAllFalse = false;
        for (int i = 0; i < _activityDataList.Count; i++)
        {
            if (_activityDataList[i].showTip)
            {
                _activityAllFalse = true;
                ChangeShowTip(HKModuleDefine.moduleType.Active, _activityAllFalse);
                break;
            }
        }
        if (!_activityAllFalse)
        {
            ChangeShowTip(HKModuleDefine.moduleType.Active, false);
        }


        // Type 3 drives the DownloadResource dot with the same rule.
        _activityList = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().getActivityListByType(3);
        _activityDataList = _activityList.Values.ToList();
        _activityAllFalse = false;
        for (int i = 0; i < _activityDataList.Count; i++)
        {
            if (_activityDataList[i].showTip)
            {
                _activityAllFalse = true;
                ChangeShowTip(HKModuleDefine.moduleType.DownloadResource, _activityAllFalse);
                break;
            }
        }
        if (!_activityAllFalse)
        {
            ChangeShowTip(HKModuleDefine.moduleType.DownloadResource, false);
        }
    }

    /// <summary>
    /// 社交模块
    /// </summary>
    public void CheckFaceBook()
    {
        // Mirrors the SDK utility's highlight flag directly.
        ChangeShowTip(HKModuleDefine.moduleType.FaceBook, HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().FBBtnHighLight);
    }

    public void CheckCarnivalShowTip()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Carnival))
        {
            return;
        }
        List<HKTaskViewData> viewdata = new List<HKTaskViewData>();
        {
            int _day;
            // Caps the scan at the number of configured carnival days, e.g. Carnival_ToDay 9 with
            // 7 days of data checks days 1 to 7.
            _day = Mathf.Min(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Carnival_ToDay, HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().carnivalData.Count); //确保不会超过活动持续天数

            for (int i = 1; i <= _day; i++)
            {
                // Each day's task list is fetched and scanned; the first claimable task lights the
                // dot and returns immediately.
                viewdata = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(i, 0);
                for (int j = 0; j < viewdata.Count; j++)
                {
                    HKTaskViewData item = viewdata[j];
                    if (item.taskDailyData.canGetReward())
                    {
                        ChangeShowTip(HKModuleDefine.moduleType.Carnival, true);
                        return;
                    }
                }
            }
        }
        // Reached only when no task on any scanned day can be claimed, including when _day is 0 or
        // less.
        ChangeShowTip(HKModuleDefine.moduleType.Carnival, false);
    }

    /// <summary>
    /// 佣兵猎殒模块红点显示逻辑
    /// </summary>
    public void MercenRecruitShowTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.JiTan))
        {
            return;
        }
        // The recruit manager decides; this only gates on the module being open.
        bool _flag = HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().VerifyRecruitTips();
        ChangeShowTip(HKModuleDefine.moduleType.JiTan, _flag);
    }

    /// <summary>
    /// 公会模块红点显示逻辑
    /// </summary>
    public void GuildShowTips()
    {
        // Each sub-check writes its own child dot and recomputes Group, so Group is recomputed
        // three times here.
        GuildShowTipsForGuildManage();
        GuildShowTipsForGuildAltar();//公会祭坛红点
        GuildShowTipsForGuildBoss();//公会Boss红点
    }

    //公会管理红点
    public bool GuildShowTipsForGuildManage()
    {
        // Without a guild the manage dot is cleared explicitly so Group does not keep counting it.
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())//是否有公会
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, false);
            return false;
        }

        // Checked in priority order; the first true source lights the dot and returns: the
        // role-change sub-tip, pending applications, online reward and hall upgrade.
        if (readTipsTypeDic.Contains(CommonTools.ReadTipsType.GuildMercenHun))//职务变动检测
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, true);
            return true;
        }

        if (GuildCheckApplyTips())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, true);
            return true;
        }

        if (GuildLineRewardTips())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, true);
            return true;
        }

        if (GuildHallTips())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, true);
            return true;
        }

        // No source matched, so the manage dot is cleared.
        CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildManage, false);
        return false;
    }

    //公会祭坛红点
    public bool GuildShowTipsForGuildAltar()
    {
        // Same no-guild clearing as the manage check.
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildAltar, false);
            return false;
        }

        if (GuildAltarTips())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildAltar, true);
            return true;
        }

        CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildAltar, false);
        return false;
    }

    //公会Boss红点
    public bool GuildShowTipsForGuildBoss()
    {
        // Same no-guild clearing as the manage check.
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildBoss, false);
            return false;
        }

        if (GuildBossTips())
        {
            CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildBoss, true);
            return true;
        }

        CheckGuildForGuildModel(HKModuleDefine.moduleType.GuildBoss, false);
        return false;
    }

    /// <summary>
    /// Shared path for guild children: write the child dot, then recompute the Group parent from
    /// the updated set.
    /// </summary>
    public void CheckGuildForGuildModel(HKModuleDefine.moduleType _modelType, bool b)
    {
        ChangeShowTip(_modelType, b);
        CheckGuild();
    }

    /// <summary>
    /// 领取公会在线奖励
    /// </summary>
    /// <returns></returns>
    public bool GuildLineRewardTips()
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            return false;
        }
        // Lights when the offline reward count has reached the configured amount, e.g. 3 against 3
        // gives true and 2 against 3 gives false.
        int olinereward = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().offlineRewardNum;
        var maxOlineNum = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLineRewardNum;
        if (olinereward >= maxOlineNum)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 公会祭坛供奉次数
    /// </summary>
    /// <returns></returns>
    public bool GuildAltarTips()
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            return false;
        }
        // Passes 0 to the altar count lookup; any remaining count above zero lights the dot.
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildAltarLastNum(0) > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测申请未读tips显示逻辑
    /// </summary>
    /// <returns></returns>
    public bool GuildCheckApplyTips()
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            return false;
        }
        // Only a member with recruit management rights sees the application dot, and only while
        // checkApplyNum is above zero.
        bool _flag = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit(false);
        if (_flag && HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().checkApplyNum > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 领取公会大厅奖励
    /// </summary>
    /// <returns></returns>
    public bool GuildHallTips()
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            return false;
        }
        // The hall gate comes first. If it fails, neither the experience nor the welfare condition
        // is considered.
        bool _flag = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildHallUpGrade(false);
        if (!_flag)
        {
            return false;
        }

        // The upgrade config is looked up by the current guild grade; its next_level_exp is
        // compared with currExp, e.g. 500 against 480 gives true.
        Table_GuildUpModel cfg = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade);

        if(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp>= cfg.next_level_exp)
        {
            return true;
        }

        Table_GuildFuliUpModel _GuildFuliUpConfig = HKSingletonMonoBehaviour<HKGuildFuliUpManager>.GetInstance().GetGuildFuliUpById(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildWelfareGrade);
        string _conditionDes = string.Empty;
        // The welfare-grade config's next_level_exp is passed to VerifyGuildFuliUp. The out
        // description is required by the signature but not used here.
        bool _flag2 = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyGuildFuliUp(_GuildFuliUpConfig.next_level_exp, out _conditionDes);
        if (_flag2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 公会模块-Boss红点显示逻辑
    /// </summary>
    public bool GuildBossTips()
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
        {
            return false;
        }
        // The boss dot needs a guild, a started guild team activity and at least one remaining
        // entry.
        if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart)
        {
            return false;
        }
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamEnterLastNum > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 佣兵模块红点显示逻辑
    /// </summary>
    public void MercenShowTips()
    {
        // The module may be either open or waiting in waitShowEffectList, so its dot can light
        // before the unlock effect has played.
        bool _moduleOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Mercen);
        List<HKModuleDefine.moduleType> _waitShowEffect = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().waitShowEffectList;
        if (!_moduleOpen && !_waitShowEffect.Contains(HKModuleDefine.moduleType.Mercen))
        {
            //不是已开，也不是待开，什么都不做
            return;
        }

        // Global checks come first, then per-mercenary checks. The first positive result lights
        // the dot and returns, so later checks are skipped.
        if (MercenGoFigthTips())//佣兵上阵红点
        {
            ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
            return;
        }
        if (ShowMercenHunTips())//佣兵魂石红点
        {
            ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
            return;
        }
        // The devour candidate list is fetched once and reused for every mercenary's
        // MercenTunshiTips call.
        List<HKMercenBaseData> _tunShiList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetTunShiMercenList();
        List<HKMercenBaseData> _List = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData;
        for (int i = 0; i < _List.Count; i++)
        {
            HKMercenBaseData _hkMercenBaseData = _List[i];
            // A mercenary not yet viewed lights the dot on its own.
            if (_hkMercenBaseData.unread)
            {
                ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                return;
            }
            if (MercenResonanceTips(_hkMercenBaseData))//佣兵共鸣红点
            {
                ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                return;
            }
            // Each of the mercenary's spells is tested for an affordable upgrade; spellData
            // entries hold a spell id and a level value.
            for (int j = 0; j < _hkMercenBaseData.spellCount; j++)
            {
                KeyValuePair<int, int> _kv = _hkMercenBaseData.spellData[j];
                if (VerifyMercenSkill(_hkMercenBaseData, _kv.Key, _kv.Value))
                {
                    ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                    return;
                }
            }
            // A mercenary with a halo is tested for a halo upgrade; one without is tested for
            // acquiring its first halo.
            if (_hkMercenBaseData.haloId > 0)
            {
                if (VerifyMercenHalo(_hkMercenBaseData))
                {
                    ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                    return;
                }
            }
            else
            {
                if (VerifyMercenGetHalo(_hkMercenBaseData))
                {
                    ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                    return;
                }
            }
            if (MercenJinjieTips(_hkMercenBaseData))
            {
                ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                return;
            }
            if (MercenTunshiTips(_tunShiList, _hkMercenBaseData))
            {
                ChangeShowTip(HKModuleDefine.moduleType.Mercen, true);
                return;
            }
        }
        // No mercenary produced a tip, so the dot is cleared.
        ChangeShowTip(HKModuleDefine.moduleType.Mercen, false);
    }

    /// <summary>
    /// 佣兵上阵tips
    /// </summary>
    /// <param name="_currMercenBaseData"></param>
    /// <returns></returns>
    public bool MercenGoFigthTips(HKMercenBaseData _currMercenBaseData = null)
    {
        // Compares open slots, deployed count and owned kinds. E.g. 3 slots, 2 deployed and 4
        // kinds gives true; 3 slots, 1 deployed and 1 kind gives false because nothing is left to
        // deploy.
        int _canSetNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum;
        int _setNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count;
        int _hadNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_hadMercenKind.Count;
        if (_canSetNum <= _setNum || _hadNum <= _setNum)
        {
            return false;
        }

        //判断是否已经上阵
        if (_currMercenBaseData != null)
        {
            // With a specific mercenary given, the result is false when one with the same configId
            // is already deployed, so only undeployed kinds show the deploy tip.
            Dictionary<int, int> _fightMercenBaseDataDic = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic;
            foreach (var item in _fightMercenBaseDataDic)
            {
                HKMercenBaseData _data = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(item.Value);
                if (_data.configId == _currMercenBaseData.configId)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 进阶红点显示逻辑
    /// </summary>
    /// <param name="_currMercenBaseData"></param>
    /// <returns></returns>
    public bool MercenJinjieTips(HKMercenBaseData _currMercenBaseData, bool changeMercenListTips = false)
    {
        // A locked advancement module suppresses the tip before any data is read.
        if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenJinjie))
        {
            return false;
        }

        // The optional list refresh only redraws the open mercenary list window; it does not
        // change this method's result.
        if (changeMercenListTips)
        {
            ShowTipsForMercenList();
        }

        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(_currMercenBaseData, false))
        {
            return false;
        }
        // The upgrade model is picked by the mercenary's grade and current star, and it supplies
        // both the item requirement and the required copy count.
        Table_MercenStarUpgradeModel _currStarUpgradeModel = HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>.GetInstance().GetMercenStarUpgradeModel(_currMercenBaseData.model.grade, _currMercenBaseData.starServer);
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForItemNum(_currStarUpgradeModel, false))
        {
            return false;
        }

        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpStarHaveMercenNum(_currStarUpgradeModel, false))
        {
            return false;
        }

        List<HKMercenBaseData> _sameList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetUpStarSameType(_currMercenBaseData, _currMercenBaseData.configId, false);
        if (_sameList.Count() == 0)
        {
            return false;
        }
        _sameList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetUpStarList(_sameList, false);
        if (_sameList.Count == 0)
        {
            return false;
        }
        // Enough same-type candidates must exist, e.g. mercen_model_num 2 with one candidate gives
        // false.
        if (_sameList.Count < _currStarUpgradeModel.mercen_model_num)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 共鸣红点显示逻辑
    /// </summary>
    /// <param name="_currMercenBaseData"></param>
    /// <returns></returns>
    public bool MercenResonanceTips(HKMercenBaseData _currMercenBaseData, bool changeMercenListTips = false)
    {
        if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenResonance))
        {
            return false;
        }

        if (changeMercenListTips)
        {
            ShowTipsForMercenList();
        }

        // The per-grade maximum comes from mercenResonanceMaxLevel indexed by model.grade; at or
        // above it there is nothing left to resonate.
        bool _isFlag = _currMercenBaseData.resonanceServer >= HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().mercenResonanceMaxLevel[_currMercenBaseData.model.grade];
        if (_isFlag)
        {
            return false;
        }
        TableMercenResonanceModel _table = HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().GetModelDescTableById(_currMercenBaseData.resonanceServer + 1);
        // Three item model ids are checked in turn; holding any of them lights the tip, regardless
        // of amount.
        int _enoughNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9566);
        if (_enoughNum > 0)
        {
            return true;
        }
        _enoughNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9567);
        if (_enoughNum > 0)
        {
            return true;
        }
        _enoughNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9568);
        if (_enoughNum > 0)
        {
            return true;
        }
        return false;
    }

    public bool MercenTunshiTips(List<HKMercenBaseData> _list, HKMercenBaseData _currMercenBaseData, bool changeMercenListTips = false)
    {
        // This uses IsOpen, while advancement and resonance check lockModuleList; the two gates
        // are separate lists.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenTunshi))
        {
            return false;
        }
        if (changeMercenListTips)
        {
            ShowTipsForMercenList();
        }

        // The tip shows when GetTunShiList returns any candidate for this mercenary from the
        // shared list.
        List<HKMercenAndItemModel> _mercenAndItemModelList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetTunShiList(_currMercenBaseData, _list, false, 1);
        return _mercenAndItemModelList.Count > 0;
    }

    /// <summary>
    /// 佣兵的技能升级红点显示逻辑
    /// </summary>
    /// <param name="currData"></param>
    /// <returns></returns>
    public bool VerifyMercenSkill(HKMercenBaseData currData, int _spellId, int _spellLevel)
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenSkillUpgrade))
        {
            return false;
        }

        // Without spell points there is nothing to spend, so the tip stays off.
        if (currData.spellPoint == 0)
        {
            return false;
        }
        HKMercenSpellModel _hkMercenSpellModel = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_spellId, _spellLevel);//_spellLevel是spellconfigId值
        // A missing spell model or a next-level cost of zero means no further upgrade is possible.
        if (_hkMercenSpellModel == null || _hkMercenSpellModel.next_level_skill_point == 0)
        {
            return false;
        }
        // A skill cannot rise past the mercenary's level, e.g. skill level 20 on a level-20
        // mercenary gives false.
        if (_hkMercenSpellModel.skill_level >= currData.level)//等级没超过人物等级
        {
            return false;
        }
        // E.g. 4 points against a cost of 3 gives true.
        if (currData.spellPoint >= _hkMercenSpellModel.next_level_skill_point)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 升级魂环说需要的碎片,检测佣兵是否有当前碎片足够进阶红点
    /// </summary>
    /// <param name="currData"></param>
    /// <param name="changeMercenListTips"></param>
    /// <returns></returns>
    public bool VerifyMercenHalo(HKMercenBaseData currData, bool changeMercenListTips = false)
    {
        if (changeMercenListTips)
        {
            ShowTipsForMercenList();
        }

        if (currData.haloId <= 0)
        {
            return false;
        }
        HKMercenHalo _currMercenHalo = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(currData.haloId, currData.haloLevel);
        if (_currMercenHalo == null)
        {
            return false;
        }
        // A next-level debris cost of zero means the halo cannot be raised any further.
        if (_currMercenHalo.next_level_debris == 0)
        {
            return false;
        }
        int _debrisNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(_currMercenHalo.halo_debris_id);
        // The fragment item is the one the halo model names; e.g. 12 held against 10 needed gives
        // true.
        if (_debrisNum >= _currMercenHalo.next_level_debris)
        {
            return true;
        }
        return false;
    }

    public bool VerifyMercenGetHalo(HKMercenBaseData currData, bool changeMercenListTips = false)
    {
        if (changeMercenListTips)
        {
            ShowTipsForMercenList();
        }

        // Only mercenaries without a halo can show the acquire tip; VerifyMercenHalo covers the
        // others.
        if (currData.haloId > 0)
        {
            return false;
        }
        // The held count of a fixed item model id is compared with the amount the mercenary data
        // requires.
        int _currCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9448);
        int _needCount = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().getMercenHaloForNum;
        if (_currCount >= _needCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新当前正在展示的佣兵列表红点
    /// </summary>
    public void ShowTipsForMercenList()
    {
        GameObject _gw = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenListWindow, false);
        // Only an existing and active list window is refreshed. GetComponent is assumed to find
        // the window script on that object.
        if (null != _gw && _gw.activeInHierarchy)
        {
            HKMercenListWindow _mercenListWindow = _gw.GetComponent<HKMercenListWindow>();
            _mercenListWindow.ShowTipsForList();
        }
    }

    /// <summary>
    /// 佣兵是否解锁，到佣兵列表里面更新
    /// </summary>
    public void ShowMercenTipsForUnread(int mercenid)
    {
        // Same visibility gate as ShowTipsForMercenList, but only one mercenary's entry is
        // refreshed.
        GameObject _gw = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenListWindow, false);
        if (null != _gw && _gw.activeInHierarchy)
        {
            HKMercenListWindow _mercenListWindow = _gw.GetComponent<HKMercenListWindow>();
            _mercenListWindow.ShowTipsForOne(mercenid);
        }
    }
    /// <summary>
    /// 当背包物品发生变化的时候体现在红点上面
    /// </summary>
    public void MercenHunTipsForPackChange()
    {
        // While the mercenary window is open, the menu dot is not recomputed on bag changes.
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
        {
            return;
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }

    /// <summary>
    /// 佣兵魂石tips显示:主界面一级红点控制
    /// </summary>
    /// <returns></returns>
    public bool ShowMercenHunTips()
    {
        // Any hun stone entry whose held count reaches its requirement lights the mercenary dot.
        foreach (var _o in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData)
        {
            if (IsSingleMercenHunTips(_o.Value))
            {
                return true;
            }
        }
        return false;
    }
    public bool IsSingleMercenHunTips(MercenHunItemModel model)
    {
        // E.g. currNum 10 and needNum 10 gives true.
        return model.currNum >= model.needNum;
    }

    public void SpellLayerNewTips()
    {
        bool _isSkillOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Skill);
        bool _isUpgrade = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithSpellLayer();
        // Unlike most checks, a closed skill module writes false instead of returning, so the dot
        // is actively cleared.
        bool _isShow = _isSkillOpen && _isUpgrade;
        ChangeShowTip(HKModuleDefine.moduleType.Skill, _isShow);
    }

    /// <summary>
    /// 试炼模块红点显示逻辑
    /// </summary>
    public void ShilianShowTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShiLian))
        {
            return;
        }
        //副本挑战次数
        bool _isFightSet = ShilianFightShowTips();
        ChangeShowTip(HKModuleDefine.moduleType.ShiLian, _isFightSet);
        // Child first, then the TanXian parent.
        CheckMiJingTanXian();
    }

    /// <summary>
    /// 试炼设置佣兵红点显示逻辑
    /// </summary>
    /// <returns></returns>
    public bool ShilianSetMercenShowTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShiLian))
        {
            return false;
        }

        int _hadNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_hadMercenKind.Count;
        int _setNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetShilianSetMercenNum();
        // At most three mercenaries are counted as set; e.g. 2 set with 5 owned gives true, and 2
        // set with 2 owned gives false.
        if (3 <= _setNum || _hadNum <= _setNum)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 试炼副本挑战红点显示逻辑
    /// </summary>
    /// <returns></returns>
    public bool ShilianFightShowTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShiLian))
        {
            return false;
        }
        Dictionary<int, int> _hadFightDic = new Dictionary<int, int>();
        // Each trial level key is mapped to the same shared HasEnterTimes value, so every trial is
        // compared against one entry count.
        foreach (var item in HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.LvData)
        {
            _hadFightDic.Add((int)item.Key, HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasEnterTimes);
        }

        List<Table_ShilianModel> _list = HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShilianModelAll();
        int _lv = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;

        Table_ShilianModel _hkTable_ShilianModel;
        bool _flag = false;
        int _l = 0;
        int j = _list.Count;
        for (; _l < j; _l++)
        {
            _hkTable_ShilianModel = _list[_l];
            // A trial counts when the hero level is inside its open_level..max_level range and
            // free entries remain. E.g. level 30 in 20..40 with 3 free and 3 used gives 0 left, so
            // it does not count.
            if (_lv >= _hkTable_ShilianModel.open_level && _lv <= _hkTable_ShilianModel.max_level && _hkTable_ShilianModel.free_enter_count - _hadFightDic[_hkTable_ShilianModel.id] > 0)
            {
                _flag = true;
                break;
            }
        }
        return _flag;
    }

    /// <summary>
    /// 密室红点显示逻辑
    /// </summary>
    public void CheckQueromitTips()
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MiShi))
        {
            return;
        }
        bool _isShow = false;
        // 挑战次数
        if (QueRomitManager.IsFinish == false && (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.queromitDiceTimes > 0)
        {
            _isShow = true;
        }
        // Child first, then the TanXian parent.
        ChangeShowTip(HKModuleDefine.moduleType.MiShi, _isShow);
        CheckMiJingTanXian();
    }

    /// <summary>
    /// 双生红点显示逻辑
    /// </summary>
    public void CheckTurnedTips()
    {
        // The sprite base model manager decides; there is no module-open gate.
        bool _flag1 = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().CheckAllRedPoint();

        ChangeShowTip(HKModuleDefine.moduleType.ShuangSheng, _flag1);
    }

    /// <summary>
    /// 地宫红点 可收藏 可升级 可领diamond
    /// </summary>
    public void UpdateDungeonRedPoint()
    {
        bool show = false;
        // When the module is locked, show stays false and the dot is actively cleared rather than
        // skipped.
        bool unlock = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Dungeon);
        if (unlock)
        {
            bool canGatherAllRoom = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().CanGatherAllRoom();
            bool canUpgrade = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().CanUpgrade();
            int diamond = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDiamondSurpriseCount;
            // Any one condition is enough: gatherable rooms, an available upgrade, or a positive
            // diamond surprise count.
            show = canGatherAllRoom || canUpgrade || diamond > 0;
        }
        ChangeShowTip(HKModuleDefine.moduleType.Dungeon, show);
    }

    public void ChangeFunctionListTips(HKUIDefine.WindowType type, bool isShow)
    {
        // The window type is mapped to NPC jobs through CommonTools, and that job entry's tip is
        // toggled if the dialogue window exists.
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
        if (go != null)
        {
            HKNpcDialogueWindow _NpcDialogueWindow = go.GetComponent<HKNpcDialogueWindow>();
            _NpcDialogueWindow.ChangeFunctionListTips(CommonTools.GetNpcJobsByWindowType(type), isShow);
        }
    }


    /// <summary>
    /// 重置npc对话界面的角色服务端数据备注
    /// 1\job被删除 2\job别推荐或者不推荐了 3\新老调整的时候
    /// </summary>
    public void ResetNpcDialogueWin()
    {
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
        if (go != null)
        {
            HKNpcDialogueWindow _NpcDialogueWindow = go.GetComponent<HKNpcDialogueWindow>();
            // This only marks the window so that it reloads its data when it is next opened.
            _NpcDialogueWindow.nextOpenResetData = true;
        }
    }

    public void ClearData()
    {
        // Particle registrations and module dots are dropped. readTipsTypeDic and showCityMainPar
        // are left as they are.
        cityMainParList.Clear();
        showTipModules.Clear();
    }
}
