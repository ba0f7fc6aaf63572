/*
 * List item that copies an HKUIKeyValueData into its key label, icon and value label. A part is
 * updated only when both the widget and its data field are present, so an empty field leaves
 * whatever the widget showed before. Objects of any other type are ignored after the base call.
 */
using UnityEngine;

public class HKUIKeyValueUnitWithDrag : BaseListItem
{
    public UILabel Key;
    public UISprite Icon;
    public UILabel Value;

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        HKUIKeyValueData unit = obj as HKUIKeyValueData;

        if (unit == null)
            return;

        if (Key != null && !string.IsNullOrEmpty(unit.Key))
        {
            Key.text = unit.Key;
        }

        if (Icon != null && !string.IsNullOrEmpty(unit.IconName))
        {
            Icon.spriteName = unit.IconName;
        }

        if (Value != null && !string.IsNullOrEmpty(unit.Valaue))
        {
            Value.text = unit.Valaue;
        }
       

    }
}
