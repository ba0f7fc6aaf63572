/*
 * Opens the item source window for ItemId when clicked. It passes fromWindow as the window to
 * return to and applies offset to the new window's offset transform. An ItemId of -1 means no item
 * is set and the click is ignored, and an id missing from the item table only logs an error.
 */
using UnityEngine;

//物品来源按钮
public class HKUIShowItemFromButton : MonoBehaviour
{
    public bool ReturnFromWindow;
    public HKUIDefine.WindowType fromWindow;

    public int ItemId = -1;
    public Vector3 offset;
    void OnClick()
    {
        if (ItemId == -1)
        {
            return;
        }

        GameObject itemFrom = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
        HKUIItemFromWindow itemFromScpirt = itemFrom.GetComponent<HKUIItemFromWindow>();
        HKItemDataBase baseData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(ItemId);
        if (baseData == null)
        {
            HKDebug.Error("找不到物品:" + ItemId);
            return;
        }

        itemFromScpirt.Init(baseData, fromWindow, HKUIItemFromWindow.FromType.Normal);
        itemFromScpirt.offset.localPosition = offset;
    }
}
