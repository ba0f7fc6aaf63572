// Stand-in for NGUI's NGUIText: the text alignment values (written from its callers in src/).
public static class NGUIText
{
    public enum Alignment { Left, Center, Right }
}
