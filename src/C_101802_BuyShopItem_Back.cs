/*
 * Applies a purchase result to the matching shop window: state picks the shop, and the entry's
 * shop type, id and buy time are forwarded to that window's ChangeItemByBuy.
 */
using HKNetCore;
public class C_101802_BuyShopItem_Back
{
    public static void parseData()
    {
        // All four fields are read before branching, so the message is fully consumed whatever the
        // state.
        int state = HKNetWorkMessageBack.ReadByte();
        int shopId = HKNetWorkMessageBack.ReadInt();
        int shopType = HKNetWorkMessageBack.ReadByte();
        int buyTime = HKNetWorkMessageBack.ReadInt();
        // States 1 to 4 map to the normal, guild, arena and limited-time shops; any other state
        // updates no window.
        if (state == 1)
        {
            //普通商店
            UnityEngine.GameObject uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopWindow, true);
            HKShopWindow window = uiWindow.GetComponent<HKShopWindow>();
            // A missing or disabled window skips the update.
            if (window != null && window.enabled)
            {
                window.ChangeItemByBuy(shopType, shopId, buyTime);
            }
        }
        else if (state == 2)
        {
            //公会商店
            UnityEngine.GameObject uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildShopWindow, false);
            // The guild branch handles a null window object before asking it for the component.
            HKGuildShopWindow window = uiWindow != null ? uiWindow.GetComponent<HKGuildShopWindow>() : null;
            if (window != null && window.enabled)
            {
                window.ChangeItemByBuy(shopType, shopId, buyTime);
            }
        }
        else if (state == 3)
        {
            //竞技场商店
            UnityEngine.GameObject uiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChangShopWindow, false);
            HKJingJiChangShopWindow window = uiWindow.GetComponent<HKJingJiChangShopWindow>();
            if (window != null && window.enabled)
            {
                window.ChangeItemByBuy(shopType, shopId, buyTime);
            }
        }
        else if (state == 4)
        {

            // The limited-time shop uses the typed GetWindow and its IsOpen flag instead of the
            // enabled check.
            HKLimitTimeShopWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKLimitTimeShopWindow>(HKUIDefine.WindowType.LimitTimeShopWindow, false);
            if (window != null && window.IsOpen)
            {
                window.ChangeItemByBuy(shopType, shopId, buyTime);
            }
        }
    }
}
