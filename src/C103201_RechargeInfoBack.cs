/*
 * Rebuilds the recharge commodity list from the server, then opens and refreshes the recharge
 * menu. The list is cleared first, so it holds only this reply's entries. Each entry is read as
 * id, numeric price, price text, icon, name, description and SDK name.
 */
using HKNetCore;
using HKRechargeDefine;

public class C103201_RechargeInfoBack
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().Commondities.Clear();
        RechargeItemData _data = null;
        int _count = HKNetWorkMessageBack.ReadInt();

        for (int i = 0; i < _count; i++)
        {
            _data = new RechargeItemData();
            _data.Id = HKNetWorkMessageBack.ReadString();
            _data.fPrice = HKNetWorkMessageBack.ReadFloat();
            _data.Price = HKNetWorkMessageBack.ReadString();
            _data.Icon = HKNetWorkMessageBack.ReadString();
            _data.Name = HKNetWorkMessageBack.ReadString();
            _data.Des = HKNetWorkMessageBack.ReadString();
            _data.SDKName = HKNetWorkMessageBack.ReadString();

            HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().Commondities.Add(_data);

            HKDebug.Log("Icon:" + _data.Icon);
        }
        
        // The window is opened before it is updated, so the update runs on an open window.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RechargeMenuWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.RechargeMenuWindow);
    }
}
