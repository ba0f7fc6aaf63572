/*
 * Reads the guild shop state and item list, fixing each entry's shop type to the guild shop and
 * its payment type to gold. It then passes everything to the guild shop window if that window is
 * active.
 */
using System.Collections.Generic;
using HKNetCore;
public class C_101803_GuildShop_Back
{
    public static void parseData()
    {
        int isOpen = HKNetWorkMessageBack.ReadByte();
        long openTime = 0;
        int openWeek = 0;
        int openDay = 0;

        // The open time, week and day fields are present only when isOpen is 1; otherwise they
        // stay 0 when passed to SetData.
        if (isOpen == 1)
        {
            openTime = HKNetWorkMessageBack.ReadLong();
            openWeek = HKNetWorkMessageBack.ReadInt();
            openDay = HKNetWorkMessageBack.ReadInt();
        }

        int count = HKNetWorkMessageBack.ReadInt();

        List<ShopItemModel> list = new List<ShopItemModel>();

        ShopItemModel model;
        for (int i = 0; i < count; i++)
        {
            model = new ShopItemModel();
            model.type = (int)HKShopManager.ShopType.GuildShop;
            model.id = HKNetWorkMessageBack.ReadInt();
            model.item_id = HKNetWorkMessageBack.ReadInt();
            // The guild entry layout differs from the normal shop: it carries an order index, a
            // guild price and a guild level, and its limit fields are always present.
            model.orderIndex = HKNetWorkMessageBack.ReadByte();
            model.limit_type = HKNetWorkMessageBack.ReadByte();
            model.limit_num = HKNetWorkMessageBack.ReadInt();
            // The payment type is not in the message; every guild entry is priced in gold here.
            model.pay_type = (int)HKShopDefine.SHOP_TYPE.GOLD;
            model.price = HKNetWorkMessageBack.ReadInt();
            model.guildPrice = HKNetWorkMessageBack.ReadInt();
            model.guildLevel = HKNetWorkMessageBack.ReadByte();
            model.limit_LastNum = HKNetWorkMessageBack.ReadInt();

            list.Add(model);
        }

        if (list.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("未开启，敬请期待！");
        }

        UnityEngine.GameObject uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildShopWindow, false);
        HKGuildShopWindow window = uiWindow != null ? uiWindow.GetComponent<HKGuildShopWindow>() : null;
        // This window is checked with activeInHierarchy rather than the component's enabled flag.
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.SetData(isOpen,list,openDay,openWeek,openTime);
        }
    }
}
