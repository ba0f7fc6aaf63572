/*
 * Keeps the local player's guild state as a scene singleton: identity, grade, rank (place),
 * experience, join limits, altar counters and boss-reset status. SetDataForCreate and
 * SetGuildAltarData fill this state, and ResetGuildInfo zeroes it through the same two calls.
 * Permission checks compare place with indexes into places, where a lower index is a higher rank,
 * and can optionally show a tip to the player. For a boss-progress reset, RequestResetLevel runs a
 * chain of checks, asks for confirmation, sends the request and opens a waiting window. The server
 * reply then comes back through GuildBossResetLevelBack, which records the reset type and
 * refreshes the tips panel if it is visible.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;


public class HKGuildNetData : HKSingletonMonoBehaviour<HKGuildNetData>
{
    /// <summary>
    /// A value of zero or less means the player has no guild; IsHaveGuild and GetGuildName both
    /// test guildId &gt; 0.
    /// </summary>
    public int guildId;
    public int grade;
    public int guildWelfareGrade;
    public int icon;
    public string guildName;
    public string guildNotice;
    /// <summary>
    /// Rank index into places, where 0 is the top rank and larger numbers are lower ranks; every
    /// permission check below compares against this field.
    /// </summary>
    public int place;
    /// <summary>
    /// Assign through ChangeGuildCurrExp so event 1020 is broadcast; this value also pays for
    /// normal boss resets and welfare upgrades.
    /// </summary>
    public int currExp;
    public int altarGiftPorgress;
    public int guildAltarMaxNum;
    public int checkApplyNum;
    /// <summary>
    /// Index into guildLimitType; GetGuilJoinLimit reads it without a range check.
    /// </summary>
    public int guildLimitTypeIndex;
    /// <summary>
    /// Index shared by guildLimitGrade and guildLimitGradeValue, so one index gives both the label
    /// and the numeric level.
    /// </summary>
    public int guildLimitGradeIndex;

    public readonly string[] icons = new string[] { "UI_Union_Icon01", "UI_Union_Icon02", "UI_Union_Icon03", "UI_Union_Icon04", "UI_Union_Icon05", "UI_Union_Icon06" };
    /// <summary>
    /// The order of this array defines rank: index 0 outranks index 1, and so on down to index 5.
    /// </summary>
    public readonly string[] places = new string[] { "会长", "副会长", "元老", "内务长", "兵团长", "会员" };

    /// <summary>
    /// Records which window opened the first-level guild windows; CloseFirstLevelWin reads it to
    /// decide where the player returns.
    /// </summary>
    public HKUIDefine.WindowType openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
    public HKUIDefine.WindowType openTwoLevelGuildWinForWin = HKUIDefine.WindowType.GuildManageWindow;
    public int guildLineRewardNum = 14400;

    public string[] guildLimitType = new string[] { "自由加入", "申请加入", "拒绝任何人" };
    public string[] guildLimitGrade = new string[] { "无限制", "20级", "30级", "40级", "50级", "60级" };
    /// <summary>
    /// Runs parallel to guildLimitGrade; for example, index 2 gives the label at guildLimitGrade[2]
    /// and the required level 30.
    /// </summary>
    private int[] guildLimitGradeValue = new int[] { 0, 20, 30, 40, 50, 60 };

    /// <summary>
    /// Both window lists start empty and are filled on the first read of their properties.
    /// </summary>
    private List<HKUIDefine.WindowType> guildFirstWinList = new List<HKUIDefine.WindowType>();
    private List<HKUIDefine.WindowType> guildTwoWinList = new List<HKUIDefine.WindowType>();

    #region 添加或修改了保留方法
    /// <summary>
    /// All fields are assigned first and hero.ui.Init(hero) runs last, so Init sees the new values;
    /// Init is skipped when the hero or its ui is null.
    /// </summary>
    public void SetDataForCreate(int _guildId, int _grade, int _icon, string _GuildName, int _place, int _currExp, int _guildWelfareGrade, string _guildNotice)
    {
        this.guildId = _guildId;
        this.grade = _grade;
        this.icon = _icon;
        this.guildName = _GuildName;
        this.place = _place;
        // The exp event fires here, before guildWelfareGrade and guildNotice are assigned, so
        // listeners that read those two fields during the event still see the previous values.
        ChangeGuildCurrExp(_currExp);
        this.guildWelfareGrade = _guildWelfareGrade;
        this.guildNotice = _guildNotice;

        var hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero != null && (null != hero.ui))
        {
            hero.ui.Init(hero);
        }
    }
    public void ChangeGuildCurrExp(int _currExp)
    {
        currExp = _currExp;
        // The event is broadcast on every call, even when the value does not change.
        HKEventSystem.getInstance().broadcastEvent(1020, null);
    }

    public void ResetGuildInfo()
    {
        // guildId 0 makes IsHaveGuild false; the empty gift string in the next call leaves the
        // claimed-gift list empty and sets the altar counters to 0.
        SetDataForCreate(0, 0, 0, string.Empty, 0, 0, 0, string.Empty);
        SetGuildAltarData(0, string.Empty, 0);
    }

    //关闭公会2及场景，返回的功能1的界面
    public void CloseFirstLevelWin(HKUIDefine.WindowType _closeWin)
    {
        // If the NPC window has no HKNpcDialogueWindow component or no current NPC, the return
        // target falls back to the arena window, so the next branch handles it.
        if (openFirstLevelGuildWinForWin == HKUIDefine.WindowType.NpcDialogueWindow)
        {
            var npcWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow).GetComponent<HKNpcDialogueWindow>();
            if (null == npcWin || null == npcWin.currNpc)
            {
                openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
            }
        }

        if (openFirstLevelGuildWinForWin == HKUIDefine.WindowType.JingJiChangWindow)
        {
            // Arena path: close the guild window, reopen JingJiChangWindow grouped under the
            // guild, titled with the Group module's name, and set GuildShopWindow as its shop.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(_closeWin);
            Table_ModuleOpenModel tb_moduleModel =
                HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(
                    HKModuleDefine.moduleType.Group);
            var jingJiWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
            jingJiWin.ShowGroup(JingJiChangWindow.GroupStyle.Guild, tb_moduleModel.model_name_i18n);
            jingJiWin.SetShop(HKUIDefine.WindowType.GuildShopWindow);
        }
        else if (openFirstLevelGuildWinForWin == HKUIDefine.WindowType.NpcDialogueWindow)
        {
            // NPC path: the reopen list for _closeWin is registered before CloseWindow runs. Any
            // other value of openFirstLevelGuildWinForWin closes nothing.
            List<HKUIDefine.WindowType> list = new List<HKUIDefine.WindowType>();
            list.Add(HKUIDefine.WindowType.NpcDialogueWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(_closeWin, list);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(_closeWin);
        }
    }

    //关闭公会3及场景，返回的功能2的界面
    public void CloseTwoLevelWin(HKUIDefine.WindowType _closeWin)
    {
        // Same pattern as CloseFirstLevelWin, but for the second-level windows; with any other
        // value of openTwoLevelGuildWinForWin, nothing is closed.
        if (openTwoLevelGuildWinForWin == HKUIDefine.WindowType.GuildManageWindow)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(_closeWin);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuildManageWindow);
        }
        else if (openTwoLevelGuildWinForWin == HKUIDefine.WindowType.NpcDialogueWindow)
        {
            List<HKUIDefine.WindowType> list = new List<HKUIDefine.WindowType>();
            list.Add(HKUIDefine.WindowType.NpcDialogueWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(_closeWin, list);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(_closeWin);
        }
    }

    public List<HKUIDefine.WindowType> GuildFirstWinList
    {
        get
        {
            // The Count == 0 test fills the list only once. The internal list itself is returned,
            // so callers that change it also change what IsInGuildWin sees.
            if (guildFirstWinList.Count == 0)
            {
                guildFirstWinList.Add(HKUIDefine.WindowType.GuildManageWindow);
                guildFirstWinList.Add(HKUIDefine.WindowType.GuildAltarWindow);
                guildFirstWinList.Add(HKUIDefine.WindowType.GuildShopWindow);
                guildFirstWinList.Add(HKUIDefine.WindowType.GuildTeamWindow);
            }
            return guildFirstWinList;
        }
    }

    public List<HKUIDefine.WindowType> GuildTwoWinList
    {
        get
        {
            if (guildTwoWinList.Count == 0)
            {
                guildTwoWinList.Add(HKUIDefine.WindowType.GuildHallWindow);
                guildTwoWinList.Add(HKUIDefine.WindowType.GuildOfflineRewardsWindow);
                guildTwoWinList.Add(HKUIDefine.WindowType.GuildWelfareWindow);
                guildTwoWinList.Add(HKUIDefine.WindowType.GuildMercenDonationWindow);
            }
            return guildTwoWinList;
        }
    }

    public bool IsInGuildWin(HKUIDefine.WindowType _winType)
    {
        // True when the window is in either the first-level or the second-level guild list.
        return GuildFirstWinList.Contains(_winType) || GuildTwoWinList.Contains(_winType);
    }

    public bool IsHaveGuild()
    {
        return guildId > 0;
    }

    public string GetGuildIcon(int index)
    {
        // No range check is made; index must be 0 through 5.
        return icons[index];
    }

    public string GetGuildName()
    {
        if (guildId > 0)
        {
            return guildName;
        }
        return string.Empty;
    }

    public string GetCurrGuildIcon()
    {
        // A negative icon is clamped to 0 and written back to the field. The upper bound is not
        // checked.
        if (icon < 0)
        {
            icon = 0;
        }
        return icons[icon];
    }

    public string GetGuilJoinLimit()
    {
        // Joins the join-limit grade label and the limit-type label into one line; for example,
        // indexes 1 and 0 give the second grade label followed by the first type label in
        // parentheses.
        return string.Format("{0}{1}{2}{3}{4}", "申请条件 : ", guildLimitGrade[guildLimitGradeIndex], "(", guildLimitType[guildLimitTypeIndex], ")");
    }

    public int GetGuildJoinLimitGrade(int index)
    {
        return guildLimitGradeValue[index];
    }

    public string GetGuildJoinLimitType(int index)
    {
        return guildLimitType[index];
    }

    public string GetPlaceByType(int _type)
    {
        return places[_type];
    }

    public void ChangePlace(int _place)
    {
        // place is stored before the message is built, so an index outside 0 through 5 updates the
        // field and then throws in GetPlaceByType.
        place = _place;
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("您的职位已经更改为{0}", GetPlaceByType(_place)), false);
    }

    #region 公会福利
    public int offlineRewardNum;
    #endregion

    #region 判断权限



    /// <summary>
    /// 是否有升级权限
    /// </summary>
    /// <returns></returns>
    public bool IsUpGrade()
    {
        return place == 0;
    }

    /// <summary>
    /// 是否有强制改变公会Icon的权限
    /// </summary>
    /// <returns></returns>
    public bool IsChangeGuildIcon()
    {
        return place == 0;
    }

    /// <summary>
    /// 是否有设置公会公告的权限
    /// </summary>
    /// <returns></returns>
    public bool IsChangeGuildNotice()
    {
        // Ranks 0 and 1 may edit the notice.
        return place <= 1;
    }

    /// <summary>
    /// 是否有公会招人权限
    /// </summary>
    public bool IsManagerForRecruit(bool showTips = false)
    {
        // Ranks 0 through 4 may recruit; only rank 5 is refused, and its tip names rank 4 as the
        // minimum.
        if (place > 4)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}以上的职位才能进行此操作", GetPlaceByType(4)), false);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 公会开除权限
    /// 规则:能够操作公会成员且公会职位大于某个职位且不能填自己  自己可填自己 则退出公会
    /// </summary>
    /// <param name="changeHeroId"></param>
    /// <param name="changeHeroPlace"></param>
    public bool IsGuildRemoveMember(int changeHeroId, int changeHeroPlace, bool showTips = false)
    {
        // Checks run in this order: not yourself, own rank 0 or 1, and a target rank numerically
        // greater than your own. For example, a rank 1 player can remove a rank 2 member but not
        // another rank 1 member.
        if (changeHeroId == HKSpriteManager.heroId)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("不能对自己进行操作", false);
            }
            return false;
        }

        if (place != 0 && place != 1)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}以上的职位才能进行此操作", GetPlaceByType(1)), false);
            }
            return false;
        }
        if (changeHeroPlace <= place)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("只能操作职位低于自己职位的成员", false);
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// 是否有权限设置公会进入的条件
    /// 1.有权限设置限制类型
    /// 2.有权限设置限制等级
    /// </summary>
    public bool IsGuildSetJoinLimit(bool showTips = false)
    {
        if (place != 0 && place != 1)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}以上的职位才能进行此操作", GetPlaceByType(1)), false);
            }
            return false;
        }

        return true;
    }


    /// <summary>
    /// 公会转升权限
    /// </summary>
    /// <param name="changeHeroId"></param>
    /// <param name="changeHeroPlace"></param>
    public bool IsGuildChangePlace(int changeHeroId, int changeHeroPlace, bool showTips = false)
    {
        if (changeHeroId == HKSpriteManager.heroId)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("不能对自己进行操作", false);
            }
            return false;
        }

        // Ranks 0 through 3 may change places. The next check requires a lower-ranked target,
        // except when both the player and the target are rank 0.
        if (place > 3)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}以上的职位才能进行此操作", GetPlaceByType(3)), false);
            }
            return false;
        }
        // Worked cases: place 0 with target 0 passes, place 2 with target 2 fails, and place 2
        // with target 3 passes.
        if (changeHeroPlace <= place && (place != 0 || changeHeroPlace != 0))
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("只能操作职位低于自己职位的成员", false);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否有权限升级公会大厅
    /// </summary>
    public bool IsGuildHallUpGrade(bool showTips = false)
    {
        if (place != 0 && place != 1)
        {
            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}以上的职位才能进行此操作", GetPlaceByType(1)), false);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 进度重置权限
    /// </summary>
    /// <param name="showTips"></param>
    /// <returns></returns>
    public bool IsGuildResetTeamLevel(bool showTips = false)
    {
        // Only rank 0 may reset boss progress; RequestResetLevel and the tips panel both rely on
        // this check.
        if (place != 0)
        {

            if (showTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("只有{0}职位才能进行此操作", GetPlaceByType(0)), false);
            }
            return false;
        }
        return true;
    }
    #endregion

    #region 祭坛数据

    public void SetGuildAltarData(int _guildAltarMaxNum, string getGiftStr, int _altarGiftPorgress)
    {
        // The max count and the progress are stored whatever the gift string holds.
        guildAltarMaxNum = _guildAltarMaxNum;
        altarGiftPorgress = _altarGiftPorgress;
        guildAltarGetGift.Clear();
        // An empty string leaves the cleared list. Otherwise the string is split on '#' and
        // parsed, so "1#3" gives [1, 3], while an empty piece such as in "1##3" makes int.Parse
        // throw.
        if (getGiftStr.Length > 0)
        {
            guildAltarGetGift = getGiftStr.Split('#').Select(s => int.Parse(s)).ToList();
        }
    }

    public void SetGuildAltarLastNums(int[] _atartNum)
    {
        // Remaining = max − used for each of the three slots. For example, a max of 5 and used {2,
        // 0, 5} give {3, 5, 0}; _atartNum needs at least three entries.
        for (int i = 0; i < guildAltarLastNums.Length; i++)
        {
            guildAltarLastNums[i] = guildAltarMaxNum - _atartNum[i];
        }
    }

    public int GetGuildAltarLastNum(int _type)
    {
        // An index past the end returns 0; a negative _type is not guarded.
        if (guildAltarLastNums.Length > _type)
        {
            return guildAltarLastNums[_type];
        }
        return 0;
    }


    #endregion

    #region 公会商店购买 和 捐献

    private Table_GuildUpModel currGuildUpModel = new Table_GuildUpModel();
    public Table_GuildUpModel CurrGuildUpModel
    {
        get
        {
            // The cached model is fetched again when it is null or its level differs from grade,
            // so a grade change is picked up on the next read.
            if (currGuildUpModel == null || currGuildUpModel.level != grade)
            {
                currGuildUpModel = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(grade);
            }
            return currGuildUpModel;
        }
    }

    public List<int> guildAltarGetGift = new List<int>(); // 已经领取的礼包

    /// <summary>
    /// Fixed at three slots, one per altar type; SetGuildAltarLastNums loops over this length.
    /// </summary>
    public int[] guildAltarLastNums = new int[3];


    /// <summary>
    /// 验证捐献
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="model"></param>
    /// <returns></returns>
    public bool VerifyDonationCoin(int _type, Table_GuildUpModel model)
    {
        // Type 1 compares gold with donate_gold_number. Types 2 and 3 compare total diamonds with
        // two different thresholds, and any other type returns false.
        if (_type == 1)
        {
            int curr = (int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold);
            return curr >= model.donate_gold_number;
        }
        else
        {
            int currDimand = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
            if (_type == 2)
            {
                return currDimand >= model.donate_diamond1_number;
            }
            else if (_type == 3)
            {
                return currDimand >= model.donate_diamond2_number;
            }
        }
        return false;
    }

    /// <summary>
    /// 验证公会福利升级
    /// </summary>
    /// <param name="next_level_exp"></param>
    /// <param name="_tips"></param>
    /// <returns></returns>
    public bool VerifyGuildFuliUp(int next_level_exp, out string _tips)
    {
        bool result = true;
        _tips = string.Empty;
        // Welfare grade must stay strictly below guild grade before exp is checked. For example,
        // grade 3 with welfare 3 fails with the grade tip, and exp is never compared.
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade <= HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildWelfareGrade)
        {
            result = false;
            _tips = "公会福利等级不能大于公会等级";
        }
        if (result)
        {
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp < next_level_exp)
            {
                result = false;
                _tips = "公会经验不足";
            }
        }
        return result;
    }

    #endregion

    #region 赠送佣兵活力 佣兵赠送记录

    private int guildMercenHunFatigueNum;
    public int GuildMercenHunFatigueNum
    {
        get
        {
            return guildMercenHunFatigueNum;
        }
        set
        {
            // Every assignment, including one with an unchanged value, makes
            // HKMercenHunListManager recompute through ChangeFatigueNum.
            guildMercenHunFatigueNum = value;
            HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().ChangeFatigueNum();
        }
    }


    #endregion






    #region 公会炼狱秘境进度重置
    /// <summary>
    /// 公会重置进度返回
    /// </summary>
    /// <param name="_backType"></param>
    /// <param name="_guildBossLevelType"></param>
    public CommonTools.GuildBossResetLevelType currGuildBossLevelType;
    public void GuildBossResetLevelBack(int _backType, CommonTools.GuildBossResetLevelType _guildBossLevelType)
    {
        // The reset type is stored before any UI check, so it is kept even when the panel is
        // closed or hidden.
        currGuildBossLevelType = _guildBossLevelType;
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow))
        {
            return;
        }
        // The waiting window is closed and the panel refreshed only when GuildTeamWindow is open
        // and both the boss object and the reset tips are active in the hierarchy.
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow).GetComponent<HKGuildTeamWindow>();
        if (!win.guildBossObj.gameObject.activeInHierarchy)
        {
            return;
        }
        if (!win.guildBossObj.resetLevelTips.gameObject.activeInHierarchy)
        {
            return;
        }

        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();

        win.guildBossObj.resetLevelTips.ResetLevelBack();
    }

    public void RequestResetLevel(CommonTools.GuildBossResetLevelType currSelectType)
    {
        // Checks run in order: rank 0, a type is chosen, the history level is high enough, and the
        // type is not already used. Each failing check shows its own tip and stops.
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildResetTeamLevel(true))//是否公会长
        {
            return;
        }
        if (currSelectType == CommonTools.GuildBossResetLevelType.None)//没有选择重置类型
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有选择进度重置类型");
            return;
        }
        if (!VerifyHistoryMaxLevel(currSelectType))//是否达到正常重置条件
        {

            return;
        }
        if (!VerifyCurrResetType(currSelectType, true))//验证当前之前重置状态
        {
            return;
        }
        if (currSelectType == CommonTools.GuildBossResetLevelType.Normal)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((r, j) =>
            {
                // When the dialog result is true, guild exp is checked again at that moment before
                // the request is sent.
                if (r)
                {
                    if (!VerifyLeftGuildExp(true))
                    {
                        return;
                    }
                    RequesetResetBossLevel((int)currSelectType);
                }
            }, string.Format("是否消耗[2fdcd6]{0}[-]公会经验普通重置\n炼狱秘境boss进度？", HKGameParam.guild_boss_comm_reset), null, "取   消", "确   认", NGUIText.Alignment.Center);
        }
        else if (currSelectType == CommonTools.GuildBossResetLevelType.Super)
        {
            string currTips = string.Format("是否消耗[2fdcd6]{0}[-]钻石超级重置\n炼狱秘境boss进度？", HKGameParam.guild_boss_super_reset);
            // A Super reset chosen after a Normal one uses a different prompt that mentions the
            // earlier Normal reset.
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currGuildBossLevelType == CommonTools.GuildBossResetLevelType.Normal)
            {
                currTips = string.Format("您已经正常重置炼狱秘境，是否还要消耗\n[2fdcd6]{0}[-]钻石超级重置炼狱秘境boss进度？", HKGameParam.guild_boss_super_reset);
            }
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((r, j) =>
            {
                if (r)
                {
                    if (!VerifyRightDiamond(true))
                    {
                        return;
                    }
                    RequesetResetBossLevel((int)currSelectType);
                }
            }, currTips, null, "取   消", "确   认", NGUIText.Alignment.Center);
        }


    }

    public void RequesetResetBossLevel(int resetType)
    {
        // Sends the reset request with first argument 2 (the tips panel queries with 1). The
        // waiting window opened next is closed by GuildBossResetLevelBack.
        HKRequestManager.getInstance().GuildBossResetTeamLevel(2, resetType);
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(5);
    }

    /// <summary>
    /// 是否可重置历史最高关卡
    /// </summary>
    /// <param name="_selectType"></param>
    /// <returns></returns>
    public bool VerifyHistoryMaxLevel(CommonTools.GuildBossResetLevelType _selectType)
    {
        // None returns false without a tip.
        if (_selectType == CommonTools.GuildBossResetLevelType.None)
        {
            //没选重置类型
            return false;
        }
        int guildHistoryMaxLevel = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildHistoryMaxLevel;
        if (_selectType == CommonTools.GuildBossResetLevelType.Normal)
        {
            // A Normal reset needs a history max above 1, and a Super reset needs one above 3.
            // With history 3, Normal passes and Super is refused.
            int tips = 1;
            if (guildHistoryMaxLevel <= tips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("历史最高进度大于 [2fdcd6]{0}[-] 才能正常重置", tips));
                return false;
            }
        }
        else if (_selectType == CommonTools.GuildBossResetLevelType.Super)
        {
            int tips = 3;
            if (guildHistoryMaxLevel <= tips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("历史最高进度大于 [2fdcd6]{0}[-] 才能超级重置", tips));
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 是否可重置该类型(是否已经重置)
    /// </summary>
    /// <param name="_selectType"></param>
    /// <returns></returns>
    public bool VerifyCurrResetType(CommonTools.GuildBossResetLevelType _selectType, bool _isShowTips = false)
    {
        if (_selectType == CommonTools.GuildBossResetLevelType.None)
        {
            if (_isShowTips)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有选择进度重置类型");
            }
            return false;
        }

        var currGuildResetType = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currGuildBossLevelType;
        // Allowed combinations: with no reset yet, either type; after Normal, only Super; after
        // Super, neither.
        switch (currGuildResetType)
        {
            case CommonTools.GuildBossResetLevelType.None:
                return true;
            case CommonTools.GuildBossResetLevelType.Normal:
                if (_selectType == CommonTools.GuildBossResetLevelType.Normal)
                {
                    if (_isShowTips)
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您已正常重置炼狱秘境boss进度，无需重复重置！");
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            case CommonTools.GuildBossResetLevelType.Super:
                if (_isShowTips)
                {
                    var currTips = _selectType == CommonTools.GuildBossResetLevelType.Normal ? "您已超级重置炼狱秘境boss进度，无需正常重置！" : "您已超级重置炼狱秘境boss进度，无需重复重置！";
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(currTips);
                }
                return false;
        }
        return false;
    }

    public bool VerifyLeftGuildExp(bool _isShowTips = false)
    {
        // Normal reset cost: guild exp must reach guild_boss_comm_reset. The tip appears only when
        // it was asked for and the check fails.
        var result = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp >= HKGameParam.guild_boss_comm_reset;
        if (_isShowTips)
        {
            if (!result)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("公会经验不足");
            }

        }
        return result;
    }


    public bool VerifyRightDiamond(bool _isShowTips = false)
    {
        // Super reset cost is compared against the hero's total diamonds from GetAllDiamond.
        var result = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() >= HKGameParam.guild_boss_super_reset;
        if (_isShowTips)
        {
            if (!result)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("钻石数量不足");
            }

        }
        return result;
    }
    #endregion







    #endregion

}

public class GuildTeamCurrProgressModel
{
    public int currLevel; // 当前关数
    public int monsterDeadNum; // 当前关卡怪物死亡数
    public int hpMax; // 怪物最大血量
    public int hpHurt; // 怪物受伤量
}

public class GuildTeamRecordItem
{
    public int ranking; // 排名
    public int job; // 玩家职业
    public string name; // 玩家姓名
    public int level; // 玩家等级
    public int fightNum; // 玩家关卡
    public int hurt; // 玩家伤害量
}
