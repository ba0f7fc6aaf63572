/*
 * Singleton that holds the guild boss progress model and gathers checks and actions shared by the
 * guild boss windows. The particle and team-tip helpers reach HKGuildTeamBossWindow through the
 * guild team window, and do nothing when that window is missing or inactive. VerityOpenTeam checks
 * that the activity is running and entries remain, and can tell the player why not. BuyEnterNum
 * runs the entry purchase dialogs based on VIP allowance and diamond price. SetGuildBossTimeOver
 * clears guild team state when the activity ends.
 */
using System;
using UnityEngine;

public class HKGuildTeamManager : HKSingletonMonoBehaviour<HKGuildTeamManager>
{
    public static float AutoCloseGradeWin = 5f;// 打开等级提升面板时自动关闭

    /// <summary>
    /// Read by HKGuildTeamBossItem.SetDataForLevel for kill count and HP; set through
    /// SetCurrGuildProgress.
    /// </summary>
    public GuildTeamCurrProgressModel guildTeamCurrProgressModel;

    public void SetCurrGuildProgress(GuildTeamCurrProgressModel _model)
    {
        guildTeamCurrProgressModel = _model;
    }
    // 关闭和开启炼狱秘境界面中的特效
    public void ChangeGuildTeamWinParticles(bool isShow)
    {
        GameObject win = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow);
        if (null == win || !win.activeInHierarchy) return;
        HKGuildTeamBossWindow bossWindow = win.GetComponent<HKGuildTeamWindow>().guildBossObj;
        if (isShow)
        {
            bossWindow.ShowParticles();
        }
        else
        {
            bossWindow.HideParticles();
        }
    }

    /// <summary>
    /// 改变活动开启前往组队按钮小喇叭
    /// </summary>
    public void ChangeBtnGoTeamTips()
    {
        GameObject win = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow);
        if (null == win || !win.activeInHierarchy) return;
        HKGuildTeamBossWindow bossWindow = win.GetComponent<HKGuildTeamWindow>().guildBossObj;
        bossWindow.ChangeBtnGoTeamTips();
        // 改变顺带改变剩余次数
        bossWindow.ShowEnterNum();
    }

    /// <summary>
    /// 是否有资格进入公会组队
    /// </summary>
    /// <returns></returns>
    public bool VerityOpenTeam(bool _isShowTips = true)
    {
        // Start is checked before entries, so a closed activity reports its opening time even when
        // no entries remain.
        if (!VerityGuildTeamStart())
        {
            if (_isShowTips)
            {
                // Configured line breaks become commas for the one-line tip.
                string str = HKGameParam.lymj_open_over_time.Replace("\\n", "，");
                HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("炼狱秘境活动开启时间：{0}", str), true);
            }
            return false;
        }
        if (!VerityGuildTeamEnterNum())
        {
            if (_isShowTips)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("当前已经没有进入次数");
            }
            return false;
        }
        return true;
    }

    #region 炼狱秘境 是否开启
    public bool VerityGuildTeamStart()
    {
        return HKTeamListNetData.GetInstance().GuildTeamIsStart;
    }
    #endregion
    #region 炼狱秘境 是否有进入次数
    public bool VerityGuildTeamEnterNum()
    {
        return HKTeamListNetData.GetInstance().GuildTeamEnterLastNum > 0;
    }
    #endregion
    #region 炼狱秘境 购买次数
    public void BuyEnterNum()
    {
        // Buying is refused while entries remain.
        if (VerityGuildTeamEnterNum())
        {
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
            HKDialogTools.GetInstance().openoOneButtonDialogWindow((object i) =>
            {
                HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
            }, "还有剩余次数，为避免浪费，请先使用完再购买");
            return;
        }

        VipModel Vipmodel = HKVipDataManager.GetInstance().HeroModel;
        // Example: a VIP allowance of 3 with 1 already bought leaves 2 purchases, and the price is
        // looked up for the 2nd purchase.
        int nFreeCount = Vipmodel.count_guild_boss_buy - HKTeamListNetData.GetInstance().guildBuyEnterNum;
        int diamondNum = HKCountDiamondModelManager.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.GuildBoss, HKTeamListNetData.GetInstance().guildBuyEnterNum + 1);
        if (nFreeCount > 0)
        {
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
            HKDialogTools.GetInstance().openCommonDialogWindow((bool r, object j) =>
            {
                if (r)
                {
                    // Diamonds are checked on the client before the buy request is sent; when
                    // short, CMD_CLOSE_CZ_DIALOG is broadcast instead.
                    if (HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() >= diamondNum)
                    {
                        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
                        HKRequestManager.getInstance().reqDiamondBuy(4);
                    }
                    else
                    {
                        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_CZ_DIALOG, null);

                    }
                }
                else
                {
                    HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
                }
            }, string.Format("是否花费[77e8ef]{0}[-]钻石购买炼狱秘境次数？\n您是[77e8ef]VIP{1}[-]，你还可以购买[77e8ef]{2}[-]次", diamondNum, Vipmodel.vip_level, nFreeCount), null, "取   消", "确   认", NGUIText.Alignment.Center);
        }
        else
        {
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);
            // With no purchases left, a VIP allowance of 0 means no purchase right at all;
            // otherwise today's purchases are used up.
            if (Vipmodel.count_guild_boss_buy == 0)
            {
                HKDialogTools.GetInstance().openoOneButtonDialogWindow((object i) =>
                {
                    HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
                }, string.Format("您是[2fdcd6]VIP{0}[-]，没有购买资格", HKSpriteManager.GetInstance().Hero.Data.VipLevel));
            }
            else
            {
                HKDialogTools.GetInstance().openoOneButtonDialogWindow((object i) =>
                {
                    HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
                }, "今日可购买次数已用完");
            }
        }
    }
    #endregion

    /// <summary>
    /// 公会boss结束
    /// </summary>
    public void SetGuildBossTimeOver()
    {
        // Only teamType 2 is handled; any other team type is left unchanged.
        if (HKTeamListNetData.GetInstance().teamType != 2) return;
        HKTeamListNetData.GetInstance().myTeamID = string.Empty;
        HKTeamListNetData.GetInstance().guildTeamHeroList.Clear();
        // The player is told, and the guild team window switched back to the boss page, only when
        // the team list window is open.
        if (HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.TeamListWindow))
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("活动结束");
            if (HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow))
            {
                HKGuildTeamWindow selfWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow).GetComponent<HKGuildTeamWindow>();
                selfWindow.OpenGuildTeamBossWin();
            }
        }
    }
}
