/*
 * Cache and dispatcher for the guild mercenary-soul donation list. Server replies come in through
 * these methods; each one updates dataList or donationCD and, if the donation window can be
 * obtained, pushes the same change to it. Outgoing donations go through DonationGuildMercenHun,
 * which checks fatigue and the owned soul count before sending anything.
 */
using System.Collections.Generic;

/// <summary>
/// 公会佣兵魂捐献列表: 保存服务器下发的请求列表与冷却, 同步到打开的捐献窗口, 捐献请求先做本地检查
/// </summary>
public class HKMercenHunListManager : HKSingletonMonoBehaviour<HKMercenHunListManager>
{
    public List<GuildMercenDonationItemModel> dataList = new List<GuildMercenDonationItemModel>();
    /// <summary>
    /// Last cooldown value received from the server; this class only stores it and hands it to the
    /// window.
    /// </summary>
    public int donationCD = 0;

    private HKGuildMercenDonationWindow GetWindow()
    {
        // Fetches the donation window, which may be null; every caller checks for null before
        // using it.
        return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKGuildMercenDonationWindow>(HKUIDefine.WindowType.GuildMercenDonationWindow, false);
    }

    public void SetDataList(List<GuildMercenDonationItemModel> _list)
    {
        // The incoming list is stored as it is, while the window gets its own copy, so changes the
        // window makes do not alter dataList.
        dataList = _list;
        HKGuildMercenDonationWindow window = GetWindow();
        if (window != null)
        {
            window.SetData(new List<GuildMercenDonationItemModel>(dataList));
        }
    }

    public void ChangeDonationCD(int _cd)
    {
        donationCD = _cd;
        HKGuildMercenDonationWindow window = GetWindow();
        if (window != null)
        {
            window.ChangeDonationCD(_cd);
        }
    }

    public void ChangeFatigueNum()
    {
        HKGuildMercenDonationWindow window = GetWindow();
        if (window != null)
        {
            window.ChangeFatigueNum();
        }
    }

    /// <summary>
    /// 请求从列表去掉: 1 被捐献 2 被领取
    /// </summary>
    public void RemoveItem(int _id, int _type)
    {
        // Every entry with a matching id is removed, not only the first one.
        dataList.RemoveAll(l => l.id == _id);
        HKGuildMercenDonationWindow window = GetWindow();
        if (window != null)
        {
            window.DeleteItem(_id, _type);
        }
    }

    /// <summary>
    /// 公会成员的捐献请求已发出 (自己的请求另有提示): 重新拉取列表
    /// </summary>
    public void RequestDonationBack(int _roleId, int _mercenHunId)
    {
        // The tip is shown only when the requester is the local hero. Whoever sent it, the full
        // list is requested again.
        if (_roleId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("已请求捐献 {0}", GetHunName(_mercenHunId)));
        }
        HKRequestManager.getInstance().RequestGuildMercenHunList();
    }

    /// <summary>
    /// 捐献给别人: 疲劳值已满或没有该佣兵魂时提示, 否则发送捐献
    /// </summary>
    public void DonationGuildMercenHun(GuildMercenDonationItemModel _model)
    {
        // Donating is blocked once fatigue reaches gmc_tired_value; a fatigue equal to the limit
        // already counts as full.
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildMercenHunFatigueNum >= HKGameParam.gmc_tired_value)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("捐赠疲劳值已满");
            return;
        }
        // The player must own at least one of this soul, counted by its item id.
        if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenHunNumForItemId(_model.mercenHunId) <= 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("没有 {0}", GetHunName(_model.mercenHunId)));
            return;
        }
        HKRequestManager.getInstance().DonationGuildMercenHun(_model.id);
    }

    public void DonationMercenHunGetReward(int _mercenHunId)
    {
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0} 已被捐献", GetHunName(_mercenHunId)));
    }

    public void ReceiveGuildMercenHunBack(int _mercenHunId)
    {
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0} 已被领取", GetHunName(_mercenHunId)));
    }

    private string GetHunName(int _itemId)
    {
        HKItemDataBase item = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemId);
        // The name is coloured by item grade; an unknown item id gives an empty string, so the
        // tips then print without a name.
        return item == null ? string.Empty : HKItemDefine.ColoringWidthGradeFontColor_str(item.name_i18n, item.grade);
    }
}
