/*
 * Applies a purchase count for one purchasable kind by reading a signed type byte, casting it to
 * styleTypeDefine, and reading a signed count. Each known kind stores the count in its own field.
 * Trial purchases also run BuyEnterTimes_Back and show a success tip, and guild boss purchases add
 * one remaining entry. Unmatched types are ignored.
 */
using HKNetCore;
public class C100606_DiamondUpdate_Back
{
    /// <summary>
    /// 购买体力接口
    /// </summary>
    public static void parseData()
    {
        int type = HKNetWorkMessageBack.ReadSbyte();
        HKBuySpConfirmUI.styleTypeDefine buyType = (HKBuySpConfirmUI.styleTypeDefine)type;
        int buy = HKNetWorkMessageBack.ReadSbyte();
        if (buyType == HKBuySpConfirmUI.styleTypeDefine.Sp) 
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum = buy;
        else if (buyType == HKBuySpConfirmUI.styleTypeDefine.ShiLian) 
        {
            // buy是已购买的次数 ，不是剩余次数
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasBuytimes = buy;
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().BuyEnterTimes_Back();
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("试炼之地次数购买成功", false);
        }
        else if (buyType == HKBuySpConfirmUI.styleTypeDefine.Dice)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_buyNum = buy;
        }
        else if (buyType == HKBuySpConfirmUI.styleTypeDefine.GuildBoss)
        {
            // The remaining-entry counter rises by one per message regardless of the count, while
            // guildBuyEnterNum takes the server's count as is.
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamEnterLastNum++;
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildBuyEnterNum = buy;
        }
        else if (buyType == HKBuySpConfirmUI.styleTypeDefine.PVPVigor)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum = buy;
        }
        else if (buyType == HKBuySpConfirmUI.styleTypeDefine.Gold)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum = buy;
        }

    }
}
