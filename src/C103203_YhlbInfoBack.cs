/*
 * Reads the gift pack state and, unless the pack is already bought, its commodity, item list and
 * display string. It then refreshes the pack window and the city tips.
 */
using HKNetCore;
using HKRechargeDefine;
using UnityEngine;

public class C103203_YhlbInfoBack
{
    public static void parseData()
    {
        YhlbData _data = HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().mYhlbData;
        _data.YhlbState = HKNetWorkMessageBack.ReadByte();
        // State 2 ends parsing here: nothing after the state is read, and the cached commodity and
        // items stay unchanged.
        if (_data.YhlbState == 2)//如果已经购买 刷新界面 并返回
        {
            HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().UpdateYhlbWindow();
            return;
        }
        //是否打开亿游技能礼包界面
        bool _isGalrinexNewSkinOpen = HKNetWorkMessageBack.ReadBool();
        //未购买时还需要发送配置数据
        _data.Commodity = new RechargeItemData();
        _data.Commodity.Id = HKNetWorkMessageBack.ReadString();
        _data.Commodity.fPrice = HKNetWorkMessageBack.ReadFloat();
        _data.Commodity.Name = HKNetWorkMessageBack.ReadString();
        // The SDK name is a copy of the display name. The price text and icon are not set on this
        // commodity.
        _data.Commodity.SDKName = _data.Commodity.Name;

        _data.YhlbItems.Clear();
        int _count = HKNetWorkMessageBack.ReadInt();
        HKItemDataL _item = null;
        HKItemDataBase _itemModel = null;
        for (int i = 0; i < _count; i++)
        {
            int _id = HKNetWorkMessageBack.ReadInt();//物品ID
            int _num = HKNetWorkMessageBack.ReadInt();//数量
            _itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_id);

            // Both ints are read before the lookup, so an unknown id drops the item without
            // shifting the fields that follow.
            if (_itemModel == null)
            {
                continue;
            }
            
            _item = new HKItemDataL();
            _item.itemModel = _itemModel;
            _item.itemModelId = _id;
            _item.num = (short)_num;

            _data.YhlbItems.Add(_item);
        }
        _data.ShowEquipments = HKNetWorkMessageBack.ReadString();
        //刷新界面
        HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().UpdateYhlbWindow();
        // The window switch waits 2 seconds, while the tips check below runs immediately.
        if (_isGalrinexNewSkinOpen)//如果是亿游时装礼包 则延时打开窗口
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate ()
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskAwardWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.YhlbWindow);

            });
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckYhlbTips();

    }


}
