/*
 * Fills one stat row from an HKProperty, taking the icon and display name from the property type
 * looked up by key and the text from the property's string value. Keys 500 through 507 get a
 * percent sign appended to the value text.
 */
using UnityEngine;

public class HKUIItemPropertyPre : MonoBehaviour {

    public UISprite IconUiSprite;
    public UILabel NameUiSprite;
    public UILabel ValueUiSprite;

    public void Init(HKProperty _property)
    {

        HKPropertyType pType = HKSpritePropertyDefine.GetPropertyType(_property.propertyKey);
        if (IconUiSprite != null)
        {
            IconUiSprite.spriteName = HKSpritePropertyDefine.GetPropertyIconName(pType.key);
        }
        if (NameUiSprite != null)
        {
            NameUiSprite.text = pType.keyname;
        }
        if (ValueUiSprite != null)
        {
            ValueUiSprite.text = _property.strValue;
        }

        switch (_property.propertyKey)
        {
            case 500:
            case 501:
            case 502:
            case 503:
            case 504:
            case 505:
            case 506:
            case 507:
                ValueUiSprite.text += "%";
                break;
        }
    }
}
