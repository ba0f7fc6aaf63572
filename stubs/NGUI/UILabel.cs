// Stand-in for NGUI's UILabel: a widget holding text; its printed size is measured from the text, nothing is drawn (written from its callers in src/).
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Effect { Outline }

    static readonly Regex Markup = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");
    static readonly Regex Link = new Regex(@"\[url=([^\]]*)\]");

    string mText = "";
    int mFontSize = 16;
    Overflow mOverflow;
    public NGUIText.Alignment alignment;
    public Effect effectStyle;
    public FontStyle fontStyle;
    public bool applyGradient;
    public int spacingX;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            Fit();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = value;
            Fit();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            Fit();
        }
    }

    // The text's size without markup: wide (CJK) characters take a full font size, others half,
    // and lines wrap at the width unless the label grows freely.
    public Vector2 printedSize
    {
        get
        {
            bool wrap = mOverflow != Overflow.ResizeFreely;
            float widest = 0f;
            int lines = 0;
            foreach (string line in Markup.Replace(mText, "").Split('\n'))
            {
                float w = 0f;
                foreach (char ch in line)
                {
                    float cw = (ch >= 0x2E80 ? mFontSize : mFontSize * 0.5f) + spacingX;
                    if (wrap && w > 0f && w + cw > mWidth)
                    {
                        widest = Mathf.Max(widest, w);
                        lines++;
                        w = 0f;
                    }
                    w += cw;
                }
                widest = Mathf.Max(widest, w);
                lines++;
            }
            return new Vector2(widest, lines * mFontSize);
        }
    }

    void Fit()
    {
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            Vector2 size = printedSize;
            if (mOverflow == Overflow.ResizeFreely)
            {
                mWidth = Mathf.Max(2, Mathf.CeilToInt(size.x));
            }
            mHeight = Mathf.Max(2, Mathf.CeilToInt(size.y));
        }
    }

    // Nothing is laid out, so no glyph can be hit: the label's first link answers for any position.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = Link.Match(mText);
        return m.Success ? m.Groups[1].Value : null;
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Vector2 size = printedSize;
        mWidth = Mathf.Max(2, Mathf.CeilToInt(size.x));
        mHeight = Mathf.Max(2, Mathf.CeilToInt(size.y));
    }
}
