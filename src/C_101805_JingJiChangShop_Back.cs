/*
 * Parses the arena shop list for one career and currency, building a ShopItemModel for each entry
 * with attribute bonuses and rune data. It sorts the list by a display order and hands it to
 * HKShopManager for that career. Entries paid in guild money get the rune shop type and all others
 * get the arena shop type.
 */
using System.Collections.Generic;
using HKNetCore;
using System.Linq;
public class C_101805_JingJiChangShop_Back
{
    public static void parseData()
    {
        int career = HKNetWorkMessageBack.ReadByte();
        int currency = HKNetWorkMessageBack.ReadByte();
        int itemCount = HKNetWorkMessageBack.ReadByte();

        HKDebug.Log(string.Format("竞技场商品列表：职业类型:{0},数量:{1}", career,itemCount),"g");
        List<ShopItemModel> list = new List<ShopItemModel>();

        ShopItemModel model;
        ShopItemModel runeNode = null;
        // itemCount is a byte, so there are at most 255 entries.
        for (int i = 0; i < itemCount; i++)
        {
            model = new ShopItemModel();
            model.type = currency == (int)HKShopDefine.SHOP_TYPE.GUILD_MONEY ?
                (int)HKShopManager.ShopType.ArenaRuneShop : (int)HKShopManager.ShopType.ArenaShop;
            model.id = HKNetWorkMessageBack.ReadInt();                                         //商店ID
            model.item_id = HKNetWorkMessageBack.ReadInt();                                    //物品ID

            // The order index decides sorting: these three item ids get 0, items with item data
            // join grade_limit and equipment_position as digits, so 30 and 5 give 305, and the
            // rest get i plus 1000000, which places them after lower indexes.
            if(model.item_id==80049||model.item_id==82049||model.item_id==84049)
            {
                model.orderIndex = 0;
                runeNode = model;
            }
            else if (model.itemDataBase != null)
            {
                //排列部位
                model.orderIndex = int.Parse(model.itemDataBase.grade_limit + "" + model.itemDataBase.equipment_position);
            }
            else
            {
                model.orderIndex = i + 1000000;
            }
            // Arena entries carry no purchase limit, so both limit fields are set to 0.
            model.limit_type = 0;                                                           //限购类型 0-不限购，1-终身限购 2-每次刷新都重置 3-每周限购 4-每月限购               
            model.limit_num = 0;                                                            //限购数量

            model.pay_type = currency;                                                      //购买货币类型(1-神谕之钻 2-绑定钻石 3-金币 4-神谕积分 5-公会贡献 6-公会勋章 7-竞技场积分 8-可获得经验 9-
            // The reads below follow the message layout: a short level, an int price, six
            // attribute bytes, then the rune id, the odds and the level.
            model.guildLevel = HKNetWorkMessageBack.ReadShort();                            //需求公会等级
            model.price = HKNetWorkMessageBack.ReadInt();                                   //购买价格
            // Each attribute byte becomes a property only when it is above 0.
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_str, HKNetWorkMessageBack.ReadByte());            //力量
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_agi, HKNetWorkMessageBack.ReadByte());            //敏捷
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_tec, HKNetWorkMessageBack.ReadByte());            //技巧
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_end, HKNetWorkMessageBack.ReadByte());            //耐力
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_vit, HKNetWorkMessageBack.ReadByte());            //体力
            AddHKProperty(model, (int)HKPropertyDefine.HKAttributeType.personal_phy_mag, HKNetWorkMessageBack.ReadByte());        //物理、魔法攻击力修正值
            model.runeId = HKNetWorkMessageBack.ReadInt();                                  //符文物品id
        
            model.runeOdds = HKNetWorkMessageBack.ReadInt();                                //获得符文几率
            model.runeLevel = HKNetWorkMessageBack.ReadByte();                              //符文等级数
            list.Add(model);

        }
        // OrderBy is a stable sort, so entries with an equal order index keep the server's order.
        list = list.OrderBy(l => l.orderIndex).ToList();
        // The pay type passed here comes from HKShopManager, not from the currency read above.
        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().ChangePvpShopItemList((HKSpriteDefine.HKPlayerState)career, list, HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType);
    }

    /// <summary>
    /// Adds an integer property with the given key to the item's magic properties; values of 0 or
    /// less add nothing, so a zero byte leaves no entry.
    /// </summary>
    private static void AddHKProperty(ShopItemModel item, int key, int value)
    {
        if (value <= 0)
            return;
        HKProperty pro = new HKProperty();
        pro.propertyKey = key;
        pro.int_value = value;
        item.magciProperties.Add(pro);
    }
}
