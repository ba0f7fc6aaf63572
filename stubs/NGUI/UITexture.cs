// Stand-in for NGUI's UITexture: a widget showing a whole texture (written from its callers in src/).
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}
