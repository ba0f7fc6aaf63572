/*
 * Handles a completed recharge. It stores the new recharge total, reads the reward list of icon
 * and amount strings, and hands that list to the recharge manager. On one channel the message also
 * carries a key string, which is used to clear stored purchase data and to send a tracking string
 * to the SDK.
 */
using HKNetCore;
using System.Collections.Generic;

public class C103202_RechargeItemBack
{
    public static void parseData()
    {
        int _vip = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentRechargeValue = _vip;

        int _count = HKNetWorkMessageBack.ReadInt();
        HKGetItemWindow.CustomItem _item = null;
        List<HKGetItemWindow.CustomItem> _items = new List<HKGetItemWindow.CustomItem>();
        HKDebug.Log("奖励返回数量:" + _count);
        for (int i = 0; i < _count; i++)
        {
            _item = new HKGetItemWindow.CustomItem();
            _item.Icon = HKNetWorkMessageBack.ReadString();
            _item.Num = HKNetWorkMessageBack.ReadString();
            HKDebug.Log("icon:" + _item.Icon);
            HKDebug.Log("Num:" + _item.Num);
            _items.Add(_item);
        }

        // The extra string is read only on the matching channel, so the layout of the message
        // depends on the channel name.
        if (HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName.Equals(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().EyougameChannelStr))
        {
            //找到存储的操作键值
            string _keyStr = HKNetWorkMessageBack.ReadString();
            HKDebug.Log("productKey : " + _keyStr);
            HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().deleteOneJsonData(_keyStr);
            if (UnityEngine.PlayerPrefs.HasKey(_keyStr))
            {
                //获取原本存储的通用字段
                string _tempStr = UnityEngine.PlayerPrefs.GetString(_keyStr);

                //与玩家账号拼接成与服务器相同格式
                string _galrinexPayTrackStr = _tempStr + "," + HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName;

                //发送给SDK
                HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PayAnalyse(_galrinexPayTrackStr);

                //删除本地存储的数据
                UnityEngine.PlayerPrefs.DeleteKey(_keyStr);
                HKDebug.Log("delete key, " + _keyStr + "  galrinexPayTrackStr : " + _galrinexPayTrackStr);
            }
        }

        // Rewards reach the manager only after any channel-specific work is done.
        HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().OnBuy_Back(_items);
    }

}
