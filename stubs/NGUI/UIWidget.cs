// Stand-in for NGUI's UIWidget: a sized, coloured, depth-ordered UI element; it draws nothing (written from its callers in src/).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right }
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public AspectRatioSource keepAspectRatio;
    public float aspectRatio = 1f;
    protected int mWidth = 100, mHeight = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set
        {
            mWidth = Mathf.Max(2, value);
            if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
            {
                mHeight = Mathf.Max(2, Mathf.RoundToInt(mWidth / aspectRatio));
            }
        }
    }

    public virtual int height
    {
        get { return mHeight; }
        set
        {
            mHeight = Mathf.Max(2, value);
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
            {
                mWidth = Mathf.Max(2, Mathf.RoundToInt(mHeight * aspectRatio));
            }
        }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    // The pivot as a fraction of the size: x from the left edge, y from the bottom edge.
    internal static Vector2 PivotOffset(Pivot p)
    {
        int i = (int)p;
        return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
    }

    // Anchors and draw buffers are not kept: there is nothing to recompute.
    public void UpdateAnchors()
    {
    }

    public void Invalidate(bool includeChildren)
    {
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
    }

    // The bounds of every widget under root, in the local space of relativeTo.
    internal static Bounds Measure(Transform relativeTo, Transform root)
    {
        bool any = false;
        Vector3 lo = Vector3.zero, hi = Vector3.zero;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(false))
        {
            Vector2 po = PivotOffset(w.pivot);
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            for (int c = 0; c < 4; c++)
            {
                Vector3 corner = new Vector3(x0 + (c & 1) * w.width, y0 + (c >> 1) * w.height, 0f);
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                lo = any ? Vector3.Min(lo, p) : p;
                hi = any ? Vector3.Max(hi, p) : p;
                any = true;
            }
        }
        return new Bounds((lo + hi) * 0.5f, hi - lo);
    }
}
