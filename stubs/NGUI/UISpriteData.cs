// Stand-in for NGUI's UISpriteData: one sprite's entry in an atlas (written from its callers in src/).
public class UISpriteData
{
    public string name;
    public int width, height;
}
