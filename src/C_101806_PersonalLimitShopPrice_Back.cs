/*
 * Reads VIP level and price pairs for one shop entry and hands them to HKShopManager as a
 * dictionary keyed by VIP level.
 */
using System.Collections.Generic;
using HKNetCore;
public class C_101806_PersonalLimitShopPrice_Back
{
    public static void parseData()
    {
        int shopId = HKNetWorkMessageBack.ReadInt();
        int count = HKNetWorkMessageBack.ReadInt();

        HKDebug.Log(string.Format("普通商城获取商品价格(vip)：商品id:{0},可购买次数:{1}", shopId, count),"g");
        Dictionary<int, int> dicVIPPrice = new Dictionary<int, int>();
        int vipLevel=0;
        int price=0;
        for(int i = 0; i < count; i++)
        {
            vipLevel = HKNetWorkMessageBack.ReadInt();
            price = HKNetWorkMessageBack.ReadInt();

            // Dictionary.Add throws if a VIP level repeats; a count of 0 or less gives an empty
            // dictionary.
            dicVIPPrice.Add(vipLevel, price);
        }
        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().SetShopPriceByVIP(shopId, dicVIPPrice);
    }
}
