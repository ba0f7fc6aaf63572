/*
 * Base class for item detail windows that each track one inventory slot through postion. The
 * inherited inventory hooks compare the slot they receive with postion. An exchange or removal
 * involving that slot closes the window, and an update for it calls setItemData again. The
 * setItemData overloads are empty hooks for subclasses to fill in.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 物品详情显示
/// </summary>

public class HKItemTipWindow : HKItemUpdateOrDelWindow
{
    public UILabel name;

    public short postion;

 


    public virtual void setItemData(HKItemDataL data)
    {

    }

    public virtual void setItemData(short postion)
    {

    }

    public virtual void setItemData(HKItemDataBase itemModel)
    {

    }

    //监听自己所显示物品的特殊情况，比如丢弃，被关闭，
    public override void exchangeItem(HKItemDataL srcItem, short srcOldPostion, HKItemDataL destItem, short destOldPostion)
    {
        // If either side of the swap comes from the tracked slot, the window closes.
        if (srcItem != null && srcOldPostion == postion)
        {
            closeWindow();
        }
        if (destItem != null && destOldPostion == postion)
        {
            closeWindow();
        }
    }

    public override void updateItem(HKItemDataL itemData)
    {
        if (itemData.postion == postion)
        {
            // This calls the HKItemDataL overload, so a subclass refreshes the view by overriding
            // it.
            setItemData(itemData);
        }
    }

    public override void removeItem(short delPostion)
    {
        if (delPostion == postion)
        {
            closeWindow();
        }
    }

    public override void addItem(HKItemDataL itemdata)
    {

    }

    public HKUIDefine.WindowType getWindowType()
    {
        HKUIWindow window = this.gameObject.GetComponent<HKUIWindow>();

        return window.windowType;
    }

    public short getItemPostion()
    {
        return postion;
    }

    public virtual void closeWindow()
    {
        // postion is reset to 0 before closing, so later events match only if they name slot 0.
        postion = 0;
        HKUIWindow window = this.gameObject.GetComponent<HKUIWindow>();

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(window.windowType, true);
    }
}
