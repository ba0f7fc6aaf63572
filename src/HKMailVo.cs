/*
 * Mail message with title, content, date, currency amounts and item attachments, defaulting to the
 * system-mail channel. HasFujian reports whether anything is attached. EmailFujianItem pairs an
 * item id with a count.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class HKMailVo : HKContactVo
{
    public string title; //邮件标题
    public string content; //显示的内容
    public DateTime Date;
    public int gold;
    public int diamond;
    public int honor;
    public int peerage;
    public int guildMoney;
    public int sp;
    public int exp;
    public List<EmailFujianItem> goodsList = new List<EmailFujianItem>(); //邮件奖励

    public bool isGetReward; //邮件奖励是否领取

    public HKMailVo()
    {
        // channel is inherited from HKContactVo. Setting it here lets every new mail start on the
        // system-mail channel.
        channel = HKSocialDefine.ChatChannel.SysEmail; //默认系统频道
    }

    /// <summary>
    /// 是否有附件
    /// </summary>
    /// <returns></returns>
    public bool HasFujian()
    {
        // Any non-zero amount counts as an attachment, negative ones included. A mail whose only
        // non-zero field is diamond = 5 returns true. isGetReward is not consulted.
        if  (goodsList.Count > 0 || 
            gold != 0 ||
            sp != 0 ||
            exp != 0 ||
            diamond != 0 ||
            honor != 0 ||
            peerage != 0 ||
            guildMoney != 0)
        {
            return true;
        }
        return false;
    }
}

public class EmailFujianItem
{
    public int itemId; //奖励物品的ID
    public int num; //数量
}
