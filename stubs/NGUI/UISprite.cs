// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas (written from its callers in src/).
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    // Takes the size of the sprite in its atlas, when the atlas knows it.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp != null && type != Type.Sliced && type != Type.Tiled)
        {
            width = sp.width;
            height = sp.height;
        }
    }
}
