/*
 * Shows one coin or exp reward row: picks the icon by isCoin, blanks the title and prints the
 * amount.
 */
using UnityEngine;

public class HKUIQueRomitItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel title;
    public UILabel numUiLabel;

    public void UpdateInfo(bool isCoin, int num)
    {
        if (isCoin)
            icon.spriteName = "Coin_icon";
        else
            icon.spriteName = "Exp_icon";

        title.text = "";
        numUiLabel.text = num.ToString();
    }
}
