/*
 * Reads one normal-shop entry and decides whether it stays visible: visible entries are added to
 * HKShopManager and hidden ones are removed by id.
 */
using HKNetCore;
public class C_101807_Shop_SingleItem_Back
{
    public static void parseData()
    {
        ShopItemModel model = new ShopItemModel();
        model.id = HKNetWorkMessageBack.ReadInt();
        model.item_id = HKNetWorkMessageBack.ReadInt();
        model.price = HKNetWorkMessageBack.ReadInt();
        model.pay_type = HKNetWorkMessageBack.ReadByte();
        model.limit_type = HKNetWorkMessageBack.ReadByte();
        // The three limit fields are sent only when limit_type is not 0.
        if (model.limit_type != 0)
        {
            model.limit_num = HKNetWorkMessageBack.ReadInt();
            model.limit_refresh_type = HKNetWorkMessageBack.ReadByte();
            model.limit_LastNum = HKNetWorkMessageBack.ReadInt();
        }
        model.sell_status = HKNetWorkMessageBack.ReadByte();
        model.discont_percent = HKNetWorkMessageBack.ReadByte();
        model.fashion_type = HKNetWorkMessageBack.ReadByte();

        //判断商品是否显示
        bool isShow = false;
        // With a level requirement, the condition is the guild grade for the guild shop, the hero
        // level for the daily limit and welfare shops, and 0 for any other type.
        if (model.guildLevel > 0)
        {
            int conditionValue = 0;
            if (model.type == (int)HKShopManager.ShopType.GuildShop)
            {
                conditionValue = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade;
            }
            else if (model.type == (int)HKShopManager.ShopType.EvaryDayLimitShop)
            {
                conditionValue = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            }
             else if (model.type == (int)HKShopManager.ShopType.MyWelfareShop)
            {
                conditionValue = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            }
            // For example, guildLevel 20, hero level 25, limit_type 2 and 0 left give false,
            // because the limited entry is sold out.
            isShow = (conditionValue >= model.guildLevel && (model.limit_type == 0 || model.limit_LastNum > 0));
        }
        else
        {
            // Without a level requirement, unlimited entries always show and limited ones show
            // while any remain.
            if (model.limit_type == 0)
                isShow = true;
            else
                isShow = model.limit_LastNum > 0;
        }
        if (isShow)
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().AddSingleShopItemModel(model);
        else
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().RemoveShopItemModel(model.id);
    }
}
