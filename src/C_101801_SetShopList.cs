/*
 * Builds the item list for one shop type from the server and passes it, with the open flag, to the
 * shop window if that window is enabled. An empty list shows a not-yet-open tip but is still
 * handed to the window.
 */
using System;
using System.Collections.Generic;
using HKNetCore;
public class C_101801_SetShopList
{
    public static void parseData()
    {
        // Only a byte value of 1 counts as open.
        Boolean isOpen = HKNetWorkMessageBack.ReadByte() == 1 ? true : false;
        int shopType = HKNetWorkMessageBack.ReadByte();
        int count = HKNetWorkMessageBack.ReadInt();

        List<ShopItemModel> list = new List<ShopItemModel>();

        ShopItemModel model;
        // Each entry has a fixed layout except for the limit block, which is present only when
        // limit_type is not 0.
        for (int i = 0; i < count; i++)
        {
            model = new ShopItemModel();
            model.type = shopType;
            model.id = HKNetWorkMessageBack.ReadInt();
            model.item_id = HKNetWorkMessageBack.ReadInt();
            model.price = HKNetWorkMessageBack.ReadInt();
            model.pay_type = HKNetWorkMessageBack.ReadByte();
            model.limit_type = HKNetWorkMessageBack.ReadByte();
            // When limit_type is 0, the three limit fields keep the model's defaults.
            if (model.limit_type != 0)
            {
                model.limit_num = HKNetWorkMessageBack.ReadInt();
                model.limit_refresh_type = HKNetWorkMessageBack.ReadByte();
                model.limit_LastNum = HKNetWorkMessageBack.ReadInt();
            }
            model.sell_status = HKNetWorkMessageBack.ReadByte();
            model.discont_percent = HKNetWorkMessageBack.ReadByte();
            model.fashion_type = HKNetWorkMessageBack.ReadByte();
            list.Add(model);
        }

        if (list.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("未开启，敬请期待！");
        }

        UnityEngine.GameObject uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopWindow, false);
        HKShopWindow window = uiWindow.GetComponent<HKShopWindow>();
        // The window is updated only when its component exists and is enabled; the menu state is
        // changed before the list is set.
        if (window != null && window.enabled)
        {
            window.ChangeLeftMenu(isOpen,shopType);
            window.SetData(shopType,list);
        }
    }
}
