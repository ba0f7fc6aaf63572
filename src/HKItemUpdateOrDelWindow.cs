

/// <summary>
/// Window base whose four virtual item-change hooks do nothing unless a subclass overrides them.
/// </summary>
public class HKItemUpdateOrDelWindow : HKUIWindowBase
{
    public virtual void exchangeItem(HKItemDataL srcItem, short srcOldPostion, HKItemDataL destItem, short destOldPostion) {}

    public virtual void updateItem(HKItemDataL itemData) {}

    public virtual void removeItem(short delPostion) {}

    public virtual void addItem(HKItemDataL itemdata) {}

}
