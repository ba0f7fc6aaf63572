/*
 * Reads the gift pack's reward items as id and count pairs and resolves each one to an item model.
 * It passes the list to the recharge manager, then closes the pack window and rechecks the tips.
 */
using HKNetCore;
public class C103204_YhlbItemBack
{
    public static void parseData()
    {

        int _count = HKNetWorkMessageBack.ReadInt();
        HKItemDataL _item = null;
        System.Collections.Generic.List<HKItemDataL> _items = new System.Collections.Generic.List<HKItemDataL>();
        HKDebug.Log("奖励返回数量:" + _count);
        for (int i = 0; i < _count; i++)
        {
            _item = new HKItemDataL();
            int _id = HKNetWorkMessageBack.ReadInt();
            int _num = HKNetWorkMessageBack.ReadInt();
            HKItemDataBase _itemModel=HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_id);
            // An id with no model is logged and left out. Its count has already been read, so the
            // pairs that follow stay aligned.
            if (_itemModel == null)
            {
                HKDebug.Error("礼包下发了找不到的物品：" + _id);
                continue;
            }
            
            _item.itemModel = _itemModel;
            _item.itemModelId = _id;
            // Counts are cast to short.
            _item.num = (short)_num;
    
            HKDebug.Log("id:"+_item.itemModelId + " num:" + _item.num);
            _items.Add(_item);
        }

     

        HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().OnBuy_Back(_items);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.YhlbWindow);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckYhlbTips();
    }
}
