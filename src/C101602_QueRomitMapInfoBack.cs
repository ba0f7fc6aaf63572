/*
 * Builds a new map state from the server's map reply, then leaves the city for the map scene. A
 * new QueRomitMapInfo is put on the manager before any field is read, so it replaces the earlier
 * map, and ReSet runs once the header bytes are stored. Trigger ids arrive as one '|'-separated
 * string, per-room rewards follow as counted blocks, and a final short fills Dice_666. The UI is
 * closed and the scene is loaded only after every field has been read.
 */
using UnityEngine;
using System.Collections.Generic;
using HKNetCore;
/// <summary>
/// 101602
/// </summary>
public class C101602_QueRomitMapInfoBack
{
   

    public static void parseData()
    {
        // The chained assignment puts the new map on the manager and keeps a local handle to it,
        // so every field set below is visible through the manager.
        QueRomitMapInfo _map = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map = new QueRomitMapInfo();
        _map.CurrentRoomLevel = HKNetWorkMessageBack.ReadByte();
        _map.CurrentIndex = HKNetWorkMessageBack.ReadByte();
        _map.NextNumber = HKNetWorkMessageBack.ReadByte();
        _map.NextDiamond = HKNetWorkMessageBack.ReadShort();
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ReSet();

        string _str = HKNetWorkMessageBack.ReadString();
        // For example, "3|7|x|2" yields nodes with indexes 0, 1 and 3 and trigger ids 3, 7 and 2.
        // The entry that fails to parse is logged and skipped, but it still uses up its index.
        string[] _triggers = _str.Split('|');
        if (_triggers.Length == 0)
        {
            HKDebug.Error("阿强傻逼，返回的奎罗米特地图节点信息不对."+"信息是："+_str, "HKDEBUG");
        }
        else
        {
            for (int i = 0; i < _triggers.Length; i++)
            {
                QueRomitTriggerNode _node = new QueRomitTriggerNode();
                _node.Index = i;
                if (!int.TryParse(_triggers[i], out _node.TriggerId))
                {
                    HKDebug.Error("阿强傻逼，返回的奎罗米特地图节点信息不对." + "信息是：" + _str, "HKDEBUG");
                    continue;
                }
                _map.Nodes.Add(_node);
            }
        }

        //解析奖励
        byte _rewardCount = HKNetWorkMessageBack.ReadByte();
        // Rewards are keyed from 1, so room i+1 maps to the i-th block. Each block holds coin,
        // experience and an item string.
        for (int i = 0; i < _rewardCount; i++)
        {
            _map.Rewards.Add(i+1, new HKQueRomitRewardItem());
            HKQueRomitRewardItem _rewardItem = _map.Rewards[i+1];

            _rewardItem.Coin = HKNetWorkMessageBack.ReadInt();
            _rewardItem.Exp = HKNetWorkMessageBack.ReadInt();
            _str = HKNetWorkMessageBack.ReadString();
            // Items are separated by '#' and each is written as id|count, for example
            // "101|2#205|1". A string without '#' is treated as a single item.
            if (_str.Contains("#"))
            {
                string[] _temp = _str.Split('#');
                foreach (string s in _temp)
                {
                    // When PackItem fails it returns null, and that null is still added to the
                    // list. Both logging loops skip null entries and entries without a model.
                    _rewardItem.Items.Add(PackItem(s));
                }
            }
            else
            {
                _rewardItem.Items.Add(PackItem(_str)); 
            }
            HKDebug.Log("房间"+(i+1)+"，金币："+_rewardItem.Coin+". 经验:"+_rewardItem.Exp+". 物品：");
            foreach (HKItemDataL _item in _rewardItem.Items)
            {
                if (null == _item || null == _item.itemModel)
                    continue;
                HKDebug.LogOrange(_item.itemModel.id + " : " + _item.num);
            }
        }

        _map.Dice_666 = HKNetWorkMessageBack.ReadShort();
        HKDebug.Log("赋值完了后");
        foreach (KeyValuePair<int, HKQueRomitRewardItem> _it in _map.Rewards)
        {
            HKQueRomitRewardItem _rewardItem = _it.Value;
            int key = _it.Key;
            HKDebug.Log("房间" + key + "，金币：" + _rewardItem.Coin + ". 经验:" + _rewardItem.Exp + ". 物品：");
            foreach (HKItemDataL _item in _rewardItem.Items)
            {
                if (null == _item || null == _item.itemModel)
                    continue;
                HKDebug.LogMagenta(_item.itemModel.id + " : " + _item.num);
            }
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.CityUI);
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_QueRomit");
    }

    /// <summary>
    /// Turns one "id|count" string into an item and looks up its model by id, casting the count to
    /// short. It logs and returns null when the '|' is missing or when either part fails to parse.
    /// </summary>
    private static HKItemDataL PackItem(string _str)
    { 
        if (!_str.Contains("|"))
        {
            HKDebug.Error("奎罗米特：想要解析的奖励物品没有“|”符号表明数字:" + _str);
            return null;
        }

        string[] strs = _str.Split('|');

        try
        {
            int _id = int.Parse(strs[0]);
            int _count = int.Parse(strs[1]);

            HKItemDataBase _itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_id);
            return new HKItemDataL
                {
                    itemModelId = _id,itemModel=_itemData, num = (short) _count
                };
        }
        catch (System.Exception)
        {
            HKDebug.Error("奎罗米特：解析奖励物品错误:" + _str);
            return null;
        }
    }
}
