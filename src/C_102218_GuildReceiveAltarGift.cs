/*
 * Records a claimed altar chest. A new chest id is added to guildAltarGetGift with a success tip,
 * while an id already in that list only logs an error. In both cases an open altar window is
 * refreshed and plays that chest's open particle.
 */
using System;
public class C_102218_GuildReceiveAltarGift
{
    /** 接收推送领取祭坛宝箱 */
    public static void parseData()
    {
        int chestId = HKNetCore.HKNetWorkMessageBack.ReadByte();

        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildAltarGetGift.Contains(chestId))
        {
            HKDebug.Error(string.Format("当前领取成功的宝箱id:{0}是已经领取过的，重复领取了", chestId), "HKDEBUG");
        }
        else
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("领取成功", false);
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildAltarGetGift.Add(chestId);
           
        }
        // The window refresh also runs for a chest id that was already claimed.
        var giftwin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
        if (null != giftwin && giftwin.activeInHierarchy)
        {
            var win = giftwin.GetComponent<HKGuildAltarWindow>();
            win.ShowMessForOnEnable ();
            win.ShowChestOpenParticle(chestId);
        }

    }
}
