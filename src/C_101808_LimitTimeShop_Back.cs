/*
 * Reads the limited-time shop list and passes it to the limited-time shop window if that window
 * exists; otherwise the parsed list is dropped.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;
public class C_101808_LimitTimeShop_Back : MonoBehaviour {

    public static void parseData()
    {
        // The count is a byte, so there are at most 255 entries.
        int itemCount = HKNetWorkMessageBack.ReadByte();
        List<ShopItemModel> data = new List<ShopItemModel>();

        for (int i = 0; i < itemCount; i++)
        {
            ShopItemModel model = new ShopItemModel();
            model.id = HKNetWorkMessageBack.ReadInt();                   //限时抢购商店ID
            model.item_id = HKNetWorkMessageBack.ReadInt();              //物品ID
            model.sell_status = HKNetWorkMessageBack.ReadByte();         //物品状态：0-直接售卖，1-折扣售卖
            // The discount byte is present only when sell_status is 1; otherwise discont_percent
            // keeps its default.
            if (model.sell_status == 1)
            {
                model.discont_percent = HKNetWorkMessageBack.ReadByte(); //打折比率
            }
            model.pay_type = HKNetWorkMessageBack.ReadByte();            //货币类型（1 绑定钻石， 4 金币）
            model.price = HKNetWorkMessageBack.ReadInt();                //价格
            model.limit_type = HKNetWorkMessageBack.ReadByte();          //限购周期类型
            // The limit number and remaining count are sent only for limit_type 1; other limit
            // types read no extra fields.
            if (model.limit_type == 1)
            {
                  model.limit_num = HKNetWorkMessageBack.ReadInt();        //限购数量
                  model.limit_LastNum = HKNetWorkMessageBack.ReadInt();    //剩余数量
            }
            data.Add(model);
        }  
        HKLimitTimeShopWindow uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKLimitTimeShopWindow>(HKUIDefine.WindowType.LimitTimeShopWindow, false);
        if (uiWindow != null)
        {
            uiWindow.SetData(data);
        }
    }
}
