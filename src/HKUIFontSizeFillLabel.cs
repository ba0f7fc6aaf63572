/*
 * After a DelayExecute of 5, asks the built-in Arial font to put every character of the text asset
 * into its texture, so those glyphs are ready before they are drawn.
 */
using UnityEngine;

public class HKUIFontSizeFillLabel : MonoBehaviour
{
    public TextAsset text;
    Font _font;
    void Start()
    {
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5, delegate ()
        {
            UILabel label = transform.GetComponent<UILabel>();
            // If no text asset is assigned, it logs an error and requests nothing.
            if (text == null)
            {
                Debug.LogError("字体扩充失败:复字体花屏的资源不见了。严重BUG。联系小林");
                return;
            }
            _font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            _font.RequestCharactersInTexture(text.text);
        });



    }
}
