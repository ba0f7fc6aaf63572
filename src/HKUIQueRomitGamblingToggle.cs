/*
 * Handles one option in the gambling window. A click passes this toggle's gambling type to the
 * window's OnSelect, and OnSelected recolours the title and grid to the highlight or grey palette;
 * either widget may be left unassigned.
 */
using UnityEngine;

public class HKUIQueRomitGamblingToggle : MonoBehaviour {

    public void OnSelected(bool _isSelected)
    {
        if (_isSelected)
        {
            if (Title != null)
            {
                Title.color = HKUIFontColor.NumColor32;
            }

            if (Grid != null)
            {
                Grid.color = Color.white;
            }
        }
        else
        {
            if (Title != null)
            {
                Title.color = HKUIFontColor.GreyWord;
            }

            if (Grid != null)
            {
                Grid.color = HKUIFontColor.GreyPic;
            }
        }
    }

    public UILabel Title;
    public UISprite Grid;

    /// <summary>
    /// NGUI sends OnClick to the clicked GameObject by name, which is how this private method is
    /// reached.
    /// </summary>
    private void OnClick()
    {
        window.OnSelect(myType);
    }

    public QueRomitDefine.QRGamblingType myType;


    public HKUIQueRomitGamblingWindow window;
}
