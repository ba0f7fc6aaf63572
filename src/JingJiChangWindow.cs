/*
 * Shows the menu window for one activity group. ShowGroup picks the currencies for the treasure
 * bar and fills up to four module cards from the group's ModulGroups entry. SetCards hides the
 * shop button, so SetShop must run after ShowGroup for the button to appear. onOpenShop closes
 * this window and opens the chosen shop, which is told to reopen this window when it closes. Start
 * registers the window with the guide manager, whose callbacks here do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class JingJiChangWindow : HKUIWindowBase, HKGuideCommpant
{
    /// <summary>
    /// The modules of one group, set in the inspector. ModulGroups is indexed by GroupStyle value,
    /// so its entries must follow the order Pve, Pvp, Guild.
    /// </summary>
    [Serializable]
    public class Group
    {
        public HKModuleDefine.moduleType[] Systems;
    }

    public enum GroupStyle
    {
        //pve
        Pve,
        //pvp
        Pvp,
        //公会
        Guild,
    }

    public HKTreaSureManager treaSureManagerWin;
    public UILabel WindowTitle;
    public Group[] ModulGroups;
    public HKUIOtherSystemCard[] Cards;
    public UIGrid CardRoot;

    public UIButton ShopButton;
    /// <summary>
    /// Set by SetShop and read by onOpenShop to choose the shop and decide whether guild membership
    /// is checked.
    /// </summary>
    private HKUIDefine.WindowType ShopWindow;

    public void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
    }

    override public void OnClose()
    {
        // Removes any bubble tip that SetShop may have shown before the window closes.
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().CloseShowTips();
        base.OnClose();
    }

    public void ShowGroup(GroupStyle _type, string _windowName)
    {
        // Guild groups show integral and guild money; every other group shows PVP vigor, honor and
        // integral.
        if (_type == JingJiChangWindow.GroupStyle.Guild)
        {
            treaSureManagerWin.treasureDefineList.Clear();
            treaSureManagerWin.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Integral);
            treaSureManagerWin.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.GuildMoney);

        }
        else
        {
            treaSureManagerWin.treasureDefineList.Clear();
            treaSureManagerWin.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.PVPVigor);
            treaSureManagerWin.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Honor);
            treaSureManagerWin.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Integral);

        }

        treaSureManagerWin.Refresh();
        // The enum value indexes the array directly, so Guild (2) reads the third entry.
        Group tempGroup = ModulGroups[(int)_type];
        // The cards are later sorted by moduleType and then by UnLockLv. OrderBy is stable, so
        // cards end up ordered by unlock level, and equal levels keep module order. Example:
        // modules 5, 7, 3 at levels 20, 10, 10 end up as 3, 7, 5.
        List<HKUIOtherSystemCard.CardUnit> tempCards = new List<HKUIOtherSystemCard.CardUnit>();
        foreach (HKModuleDefine.moduleType tempType in tempGroup.Systems)
        {

            tempCards.Add(PckCardInfo(tempType, _type));
        }

        // 设置窗口标题
        if (WindowTitle != null)
        {
            WindowTitle.text = _windowName;
        }

        // 设置卡片列表
        SetCards(tempCards.OrderBy(l => (int)l.moduleType).OrderBy(l => l.UnLockLv).ToArray());
    }


    /// <summary>
    /// The guild shop shows its tip only for a player in a guild with a pending GuildShop flag. The
    /// arena shop needs only its own flag. Any other window type keeps the default icon and shows
    /// no tip. The button is made visible at the end even though ShowGroup hid it.
    /// </summary>
    public void SetShop(HKUIDefine.WindowType _type)
    {
        ShopWindow = _type;

        bool isShowTips = false;
        string iconName = "UI_Main_Icon_Shop";

        string tip = string.Empty;

        HKMenuButtonTipsManager.ModelBubbleTipsType type = HKMenuButtonTipsManager.ModelBubbleTipsType.None;

        if (_type == HKUIDefine.WindowType.GuildShopWindow)
        {
            iconName = "UI_Main_Icon_Shop_Gonghui";
            isShowTips = (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild() &&
                          HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().readTipsTypeDic
                              .Contains(CommonTools.ReadTipsType.GuildShop));

            tip = "可以购买新物品";
            type = HKMenuButtonTipsManager.ModelBubbleTipsType.GuildShop;
        }
        else if (_type == HKUIDefine.WindowType.JingJiChangShopWindow)
        {
            isShowTips = (HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().readTipsTypeDic
                          .Contains(CommonTools.ReadTipsType.JingJiShop));

            tip = "可以购买新装备";
            type = HKMenuButtonTipsManager.ModelBubbleTipsType.JingJiChangShop;
        }

        if (isShowTips)
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().ShowTips(type,
                ShopButton.transform.parent.gameObject,
                ShopButton.gameObject, HKMenuButtonTipsManager.TipsDirection.Left, tip);
        }

        // The button's HKUIButton gets the same tip flag as the bubble.
        ShopButton.GetComponent<HKUIButton>().IsShowTips = isShowTips;

      

        CommonTools.SetButtonSpriteName(ShopButton, HKAtlasDefine.CITY_ICON, iconName);

        ShopButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Expects Cards to hold at least four entries. More than four infos logs an error and leaves
    /// the cards and the shop button as they were. Unused slots are hidden, and the grid is told to
    /// lay out again.
    /// </summary>
    private void SetCards(HKUIOtherSystemCard.CardUnit[] _cardInfos)
    {
        if (_cardInfos.Length > 4)
        {
            HKDebug.Error("菜单界面不支持超过4个功能");
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (i < _cardInfos.Length)
            {
                Cards[i].SetData(_cardInfos[i]);
                Cards[i].gameObject.SetActive(true);
            }
            else
            {
                Cards[i].gameObject.SetActive(false);
            }
        }

        CardRoot.repositionNow = true;

        // Hidden here so that only a following SetShop brings the shop button back.
        ShopButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds one card from the module-open table row for _type. moduleType comes from the row's
    /// model_id. isShowTips comes from the city manager's set of modules with pending tips.
    /// </summary>
    public HKUIOtherSystemCard.CardUnit PckCardInfo(HKModuleDefine.moduleType _type, GroupStyle _groupStyle)
    {
        HKUIOtherSystemCard.CardUnit tempCard = new HKUIOtherSystemCard.CardUnit();
        //查询模块是否开启
        tempCard.isUnClock = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(_type);
        Table_ModuleOpenModel data = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance()
            .GetModuleOpenDataByModuleId(_type);
        tempCard.SystemName = data.model_name_i18n;
        tempCard.SystemDesc = data.model_des_i18n;
        tempCard.UnLockLv = data.unlock_level;
        tempCard.IconName = data.model_pic;
        tempCard.MainWindow = (HKUIDefine.WindowType)data.model_window_id;

        HKDebug.Log("模块类型：" + tempCard.SystemName + "ID:" + (int)_type + "WindowType" + tempCard.MainWindow);
        tempCard.moduleType = (HKModuleDefine.moduleType)data.model_id;
        tempCard.currGroupStyle = _groupStyle;
        tempCard.isShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().showTipModules.Contains(_type);
        return tempCard;
    }

    public void onOpenShop()
    {
        // With no guild, the guild shop only shows a message and this window stays open. Otherwise
        // the guild data records this window as the one to return to.
        if (ShopWindow == HKUIDefine.WindowType.GuildShopWindow)
        {
            if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsHaveGuild())
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会");
                return;
            }
            else
            {
                HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin =
                    HKUIDefine.WindowType.JingJiChangWindow;
            }
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().
           CloseWindow(HKUIDefine.WindowType.JingJiChangWindow, false);

        HKUIWindowBase _win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIWindowBase>(ShopWindow);
        // Replaces any earlier reopen targets, so closing the shop brings back this window.
        _win.ClearReOpen();
        _win.AddReOpen(HKUIDefine.WindowType.JingJiChangWindow);
    }

    public void onReturnbutton()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(
            HKUIDefine.WindowType.JingJiChangWindow);
    }


    /// <summary>
    /// Guide callbacks of HKGuideCommpant; this window does nothing on them.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }

    public void GuideClear()
    {
    }
}
