/*
 * Fills one power row from an HKUIPowerUnit: sprite name, display name and slider value, skipping
 * any widget that is not assigned. HKUIPowerUnit only carries the name and icon strings.
 */
using UnityEngine;

public class HKUIPowerItem : MonoBehaviour {
    public UISprite IconUiSprite;
    public UILabel NameUiLabel;
    public UISlider ValueUiLabel;

    public void UpdateInfo(HKUIPowerUnit _unit, float _value)
    {
        if (IconUiSprite != null)
        {
            // The sprite name is set directly, so it must exist in the sprite's current atlas.
            IconUiSprite.spriteName = _unit.Icon;
        }
        if (NameUiLabel != null)
        {
            NameUiLabel.text = _unit.Name;

        }
        if (ValueUiLabel != null)
        {
            // NGUI slider values run from 0 to 1.
            ValueUiLabel.value = _value;
        }
    }
}

public class HKUIPowerUnit
{
    public string Name;
    public string Icon;
    public HKUIPowerUnit(string _name,string _icon)
    {
        Name = _name;
        Icon = _icon;
    }
}
