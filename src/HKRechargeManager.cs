/*
 * Connects recharge actions to requests and the payment SDK. The item overload of OnBuy builds a
 * comma-joined payment string and hands it to PaySDK, while the id overload sends a GM command
 * instead. Purchase results come back through OnBuy_Back, which opens the item-received window.
 * The custom-item overload also refreshes recharge views that are open.
 */
using System.Collections.Generic;

public class HKRechargeManager : HKSingletonMonoBehaviour<HKRechargeManager>
{
    public List<HKRechargeDefine.RechargeItemData> Commondities = new List<HKRechargeDefine.RechargeItemData>();
    public HKRechargeDefine.YhlbData mYhlbData = new HKRechargeDefine.YhlbData();

    public void OnGet()
    {
        HKRequestManager.getInstance().reqYhlbGet();
    }

    public void OnBuy(HKRechargeDefine.RechargeItemData _data)
    {
        // Fields in order: fPrice, item Id, SDKName, game name, hero local id, hero name, company
        // name, hero level, server id, server type, then an empty field. The string therefore ends
        // with a comma, so fPrice 6 gives "6,…,".
        string _s = string.Empty + (object)_data.fPrice + "," + _data.Id + "," + _data.SDKName + "," + HKApplicationEvent.GameName + "," + (object)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId + "," + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n + "," + HKApplicationEvent.CompanyName + "," + (object)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level + "," + (object)HKApplicationEvent.GameServerId_from_Server + "," + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ServerTypeStr + "," + string.Empty;
        HKDebug.Log((object)("充值字符串：" + _s), "g", "HKDEBUG");
        HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PaySDK(_s);
    }

    public void OnBuy(string _id)
    {
        HKDebug.Log((object)("充值了：" + _id), "g", "HKDEBUG");
        HKRequestManager.getInstance().reqGMCommd("#CHONGZHI " + _id);
    }

    public void OnBuy_Back(List<HKGetItemWindow.CustomItem> _items)
    {
        HKGetItemWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false);
        window.SetItems(_items);
        // Recharge info is re-requested only while the recharge menu is open, and the Yhlb window
        // is redrawn only while it is open.
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RechargeMenuWindow))
            HKRequestManager.getInstance().reqRechargeInfo();
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.YhlbWindow))
            return;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.YhlbWindow);
    }

    public void OnBuy_Back(List<HKItemDataL> _items)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false).SetItems(_items);
    }

    public void UpdateYhlbWindow()
    {
        HKMenuWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
        if (!(null != window))
            return;
        window.ShowFunctionButton();
    }
}
