/*
 * Parses the full mailbox message: a short count, then that many mail records, each turned into a
 * system-mail HKMailVo and appended to the chat data manager. Every mail id is also added to the
 * manager's shared mailIdList. The mail list is sorted once after the loop, and the main city
 * window shows its tip dot while that id list is not empty. Each read advances the same message
 * buffer, so fields must be read in the order below.
 */
using UnityEngine;
using HKNetCore;
using System.Collections.Generic;
using System;

public class C100701_AllEmailData
{

    public static void parseData()
    {
        HKDebug.Log("所有邮件数据返回");
        int number = HKNetWorkMessageBack.ReadShort();
        List<int> mailIds = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData.mailIdList;
        for (int i = 0; i < number; i++)
        {
            HKMailVo mail = new HKMailVo();
            mail.channel = HKSocialDefine.ChatChannel.SysEmail;
            mail.mail_id = HKNetWorkMessageBack.ReadInt();
            // A repeated id is only logged; the mail is still added to the id list and appended.
            if (mailIds.Contains(mail.mail_id)) { HKDebug.Error("邮件ID 重复啦:" + mail.mail_id); }
            mailIds.Add(mail.mail_id);
            // One bool sets both flags; mails without attachments are forced to true further down.
            mail.isGetReward = mail.isRead = HKNetWorkMessageBack.ReadBool();
            long serverTime = HKNetWorkMessageBack.ReadLong();

            DateTime beginTime = new DateTime(1970, 1, 1, 0, 0, 0);
            long beginTicks = beginTime.Ticks;
            // serverTime is in milliseconds since the Unix epoch, and one millisecond is 10,000
            // ticks, so 1000 ms gives 10,000,000 ticks, one second after midnight on 1 January
            // 1970; eight hours are then added.
            long newTime = beginTicks + serverTime * 10000;
            DateTime beijingTime = new DateTime(newTime).AddHours(8);
            mail.Date = beijingTime;
            mail.title = HKNetWorkMessageBack.ReadString();
            mail.content = HKNetWorkMessageBack.ReadString();
            {
                int goodsNumber = HKNetWorkMessageBack.ReadByte();
                for (int j = 0; j < goodsNumber; j++)
                {
                    EmailFujianItem fujian = new EmailFujianItem();
                    fujian.itemId = HKNetWorkMessageBack.ReadInt();
                    fujian.num = HKNetWorkMessageBack.ReadInt();
                    mail.goodsList.Add(fujian);
                }
            }
            mail.gold = HKNetWorkMessageBack.ReadInt();
            mail.diamond = HKNetWorkMessageBack.ReadInt();
            mail.sp = HKNetWorkMessageBack.ReadInt();
            mail.exp = HKNetWorkMessageBack.ReadInt();
            mail.guildMoney = HKNetWorkMessageBack.ReadInt();
            mail.honor = HKNetWorkMessageBack.ReadInt();
            mail.peerage = HKNetWorkMessageBack.ReadInt();
            // A mail with nothing to claim counts as read and rewarded at once.
            if (!mail.HasFujian())
            {
                mail.isGetReward = true;
                mail.isRead = true;//没有附件的就不需要领取了 
            }
            bool isPlus = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(mail);
        }
        HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().mailData.OrderList();

        // mailIds is the shared list, so earlier ids count too, not just the mails in this
        // message.
        if (mailIds.Count > 0)
        {
            HKCityMainWindowLayer cityMainWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (cityMainWindow) cityMainWindow.tipManager.ShowDotTip();
        }
    }
}
