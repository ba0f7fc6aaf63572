/*
 * Handles a guild donation broadcast. Every receiver updates the guild exp and the altar gift
 * progress and notifies exp listeners. Only while the altar window is open does a tip appear,
 * worded one way for the local hero and another way, with the donor's name, for anyone else.
 */
using HKNetCore;
public class C_102214_GuildDonation
{

    /** 接收13076 公会捐献(广播) */
    public static void parseData()
    {
        int heroId = HKNetWorkMessageBack.ReadInt();
        string name = HKNetWorkMessageBack.ReadString();
        int guildExp = HKNetWorkMessageBack.ReadInt();
        int albarGift = HKNetWorkMessageBack.ReadInt();
        int contributionNum = HKNetWorkMessageBack.ReadInt();

        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance ().ChangeGuildCurrExp (guildExp);
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance ().altarGiftPorgress = albarGift;

        HKGuildManage.OnChangeGuildExp ();

        // The exp and gift progress above are updated even when this early return is taken.
        if (!HKGuildManage.IsGuildAltarWindow()) {
            return;
        }

        // The donor is matched against the static HKSpriteManager.heroId.
        if(heroId == HKSpriteManager.heroId){
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("公会捐献成功", false);
        }else{
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg (string.Format ("{0}给公会捐献成功", name), false);
        }

    }

}
