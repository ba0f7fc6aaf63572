/*
 * Shows one email attachment as an icon sprite and a count label. SetData is the only entry point,
 * and it picks the icon from a fixed set of item ids.
 */
using UnityEngine;

public class EmailSimpleItem : MonoBehaviour
{
    public UISprite m_icoSprite;
    public UILabel m_numLabel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// The count is written before the id is checked, so an id other than 101, 102, 103 or 6 still
    /// shows its number but leaves the sprite unchanged. Those four ids load Exp_icon, Coin_icon,
    /// Diamond_icon or Physical_icon from the common icon atlas.
    /// </summary>
    public void SetData(int _itemId, int _num)
    {
        string icoSpriteName = string.Empty;
        m_numLabel.text = _num.ToString();
        if (_itemId == 101)
        {
            icoSpriteName = "Exp_icon";
            m_numLabel.text = string.Empty + _num;
            HKIconManager.SetImage(m_icoSprite, HKAtlasDefine.COMMON_ICON, icoSpriteName);
        }
        else if (_itemId == 102)
        {
            icoSpriteName = "Coin_icon";
            m_numLabel.text = string.Empty + _num;
            HKIconManager.SetImage(m_icoSprite, HKAtlasDefine.COMMON_ICON, icoSpriteName);
        }
        else if (_itemId == 103)
        {
            icoSpriteName = "Diamond_icon";
            m_numLabel.text = string.Empty + _num;
            HKIconManager.SetImage(m_icoSprite, HKAtlasDefine.COMMON_ICON, icoSpriteName);
        }
        else if (_itemId == 6)
        {
            icoSpriteName = "Physical_icon";
            m_numLabel.text = string.Empty + _num;
            HKIconManager.SetImage(m_icoSprite, HKAtlasDefine.COMMON_ICON, icoSpriteName);
        }
    }
}
