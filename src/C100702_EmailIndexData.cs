/*
 * Handles the reply to claiming mail attachments. It marks the cached mail read and rewarded, then
 * turns each nonzero currency field and each attachment found in item data into an item record.
 * The mail list is reordered whether or not the mail was found, and the chat contacts view and
 * main-city dot tip are refreshed. If the get-item window is already open, the new batch is queued
 * instead of replacing what it shows.
 */
using System.Collections.Generic;

public class C100702_EmailIndexData
{
    public C100702_EmailIndexData() { }

    public static void parseData()
    {
        HKDebug.Log("附件领取返回","g","HKDEBUG");

        int emailID = HKNetCore.HKNetWorkMessageBack.ReadInt();

        List<HKItemDataL> itemList = new List<HKItemDataL>();
        HKContactsData contact = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData;
        // For an unknown id nothing is built and no item window opens, but the reorder and UI
        // refresh below still run.
        HKMailVo vo = contact.GetMailVoById(emailID);
        if (vo != null)
        {
            //改变状态
            vo.isRead = vo.isGetReward = true;
            //生成道具
            if (vo.gold != 0)
            {
                 // Each currency becomes one item with a fixed item id and the amount as its
                 // count; for example, gold 500 becomes one ITEM_Gold record with num 500. The
                 // test is != 0, so negative amounts also produce items.
                 HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_Gold,vo.gold);
                itemList.Add(itemL);
            }
            if (vo.diamond != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_Gem, vo.diamond);
                itemList.Add(itemL);
            }
            if (vo.honor != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_guanxun, vo.honor);
                itemList.Add(itemL);
               
            }
            //爵位
            if (vo.peerage != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_jueweipoint, vo.peerage);
                itemList.Add(itemL);
            }
            //公会币
            if (vo.guildMoney != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_guildPoint, vo.guildMoney);
                itemList.Add(itemL);
            }
            //精力体
            if (vo.sp != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_Energe, vo.sp);
                itemList.Add(itemL);
            }
            //经验
            if (vo.exp != 0)
            {
                HKItemDataL itemL = CreateItemL((int)HKItemDataManager.ItemID.ITEM_Exp, vo.exp);
                itemList.Add(itemL);
            }

            if (vo.goodsList.Count > 0)
            {
                var mailgoods = vo.goodsList;
                for (int i = 0; i < mailgoods.Count; i++)
                {
                    HKItemDataL itemL;
                    // Attachments whose item id is not found in item data are left out of the
                    // shown list.
                    var itembase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(mailgoods[i].itemId);
                    if (itembase != null)
                    {
                        if (itembase.kind == HKItemDefine.ItemKind.Equip)
                        {
                            itemL = CreateItemL(itembase.id, mailgoods[i].num);
                        }
                        else
                        {
                            itemL = CreateItemL(itembase.id,mailgoods[i].num);
                        }
                        itemList.Add(itemL);
                    }
                }
            }
        }

        //重新排序
        contact.OrderList();

        //领取奖励，物品
        if (itemList.Count > 0)
        {
            HKGetItemWindow getItemWindows = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, true);
            if (!getItemWindows.IsOpen)
            {
                // The window is opened before SetItems gives it the batch.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GetItemWindow, false);
                getItemWindows.SetItems(itemList);
            }
            else
            {
                // While the window is open, each further batch waits in repeatDataList.
                getItemWindows.repeatDataList.Add(itemList);
            }
        }
        //刷新界面
        HKChatWindow wind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
        if (wind != null) 
        {
            wind.contactsUI.Realign();
        }

        //邮箱提示
        HKCityMainWindowLayer mainCityUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        // This uses Unity's object truth test, so a destroyed window counts as absent.
        if (mainCityUI)
        {
            mainCityUI.tipManager.ShowDotTip();
        }
    }


    /// <summary>
    /// Builds an item record from an id and a count, fetching its model from item data without
    /// checking the result.
    /// </summary>
    static HKItemDataL CreateItemL(int id, int num)
    {
        HKItemDataL itemL = new HKItemDataL();
        itemL.itemModelId = id;
        itemL.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(id);
        itemL.num = num;
        return itemL;
    }
}
