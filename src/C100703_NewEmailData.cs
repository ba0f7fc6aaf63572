/*
 * Handles a pushed new mail: marks the mail contacts online, reads one mail record in wire order,
 * converts its timestamp, and appends it with AppendChat. The list is reordered every time. The
 * chat view and main-city tip get the mail only when AppendChat returns false and those windows
 * are active.
 */
using System;

public class C100703_NewEmailData
{
    public C100703_NewEmailData() { }

    //100703
    public static void parseData()
    {
        HKContactsData contacts = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData;
        contacts.onLine = true;
        HKMailVo vo = new HKMailVo();
        vo.channel = HKSocialDefine.ChatChannel.SysEmail;
        vo.mail_id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        // A duplicate id is only logged; the rest of the record is still read, so the stream stays
        // aligned, and it is still passed to AppendChat.
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData.mailIdList.Contains(vo.mail_id))
        {
            HKDebug.Error("邮件ID 已经存在:"+vo.mail_id,"HKDEBUG");
        }
        vo.isRead = HKNetCore.HKNetWorkMessageBack.ReadBool();
        long ticks = HKNetCore.HKNetWorkMessageBack.ReadLong();

        DateTime beginTime = new DateTime(1970,1,1,0,0,0);
        long beginTicks = beginTime.Ticks;
        // The long is milliseconds since 1970-01-01, and multiplying by 10000 gives .NET ticks of
        // 100 ns. Example: 1000 ms gives 10,000,000 ticks, one second past the epoch, and the
        // result is then shifted eight hours.
        long newTime = beginTicks+ticks*10000;
        DateTime newtime = new DateTime(newTime).AddHours(8);
        vo.Date =newtime;
        vo.title = HKNetCore.HKNetWorkMessageBack.ReadString();
        vo.content = HKNetCore.HKNetWorkMessageBack.ReadString();
        // The attachment count is a byte, so there are 0 to 255 entries, each an item id int then
        // a count int.
        int num = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < num; i++)
        {
            EmailFujianItem item = new EmailFujianItem();
            item.itemId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            item.num = HKNetCore.HKNetWorkMessageBack.ReadInt();
            vo.goodsList.Add(item);
        }
        // Seven currency ints follow the attachments in this fixed order.
        vo.gold = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.diamond = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.sp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.guildMoney = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.honor = HKNetCore.HKNetWorkMessageBack.ReadInt();
        vo.peerage = HKNetCore.HKNetWorkMessageBack.ReadInt();
        // The mail counts as already rewarded only when HasFujian returns false.
        vo.isGetReward = !vo.HasFujian();
        bool isRepeat = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(vo);
        HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData.OrderList();

        if (!isRepeat)
        {
            HKChatWindow wind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
            if (wind != null && wind.gameObject.activeInHierarchy)
            {
                wind.contactsUI.AppendMsg(vo);
            }

            HKCityMainWindowLayer mainCityUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (mainCityUI != null && mainCityUI.gameObject.activeInHierarchy)
            {
                mainCityUI.tipManager.AppendMsg(vo);
            }
        }

    }
}
