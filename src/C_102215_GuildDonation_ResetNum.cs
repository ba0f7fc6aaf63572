/*
 * Applies the daily guild reset. Three remaining counts, the altar maximum and the gift progress
 * are stored in guild data. Then exp listeners are notified, and the city function list tip for
 * the altar window is recomputed.
 */
using HKNetCore;

public class C_102215_GuildDonation_ResetNum
{

    /** 接收13061公会每日重置 */
    public static void parseData()
    {
        // The three bytes fill indexes 0, 1 and 2 in read order.
        int[] numArr = new int[3];
        numArr[0] = HKNetWorkMessageBack.ReadByte();
        numArr[1] = HKNetWorkMessageBack.ReadByte();
        numArr[2] = HKNetWorkMessageBack.ReadByte();
        int guildAltarMaxNum = HKNetWorkMessageBack.ReadByte();
        int albarGift = HKNetWorkMessageBack.ReadInt();

        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().SetGuildAltarLastNums(numArr);
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildAltarMaxNum = guildAltarMaxNum;
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance ().altarGiftPorgress = albarGift;
        HKGuildManage.OnChangeGuildExp ();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildAltarWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildAltarTips());


    }
}
