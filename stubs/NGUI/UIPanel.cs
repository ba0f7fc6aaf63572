// Stand-in for NGUI's UIPanel: a group of widgets with an alpha, a depth and a clip region; it draws nothing (written from its callers in src/).
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { StartAt }

    public int depth;
    public RenderQueue renderQueue;
    public int startingRenderQueue = 3000;
    // Centre x, y and size z, w of the clip area in the panel's space; a zero size clips nothing.
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    bool clipped
    {
        get { return baseClipRegion.z > 0f && baseClipRegion.w > 0f; }
    }

    public float width
    {
        get { return clipped ? baseClipRegion.z : Screen.width; }
    }

    public float height
    {
        get { return clipped ? baseClipRegion.w : Screen.height; }
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(width, height);
    }

    // The centre of the visible area in the panel's space.
    internal Vector2 viewCenter
    {
        get { return clipped ? new Vector2(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y) : clipOffset; }
    }

    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x, y, width, height);
    }

    // Nothing is drawn, so there is no geometry to rebuild.
    public void Invalidate(bool includeChildren)
    {
    }

    public void Refresh()
    {
    }

    // How far content spanning min..max (panel space) must move to sit inside the visible area;
    // content larger than the area must cover it instead.
    public Vector3 CalculateConstrainOffset(Vector3 min, Vector3 max)
    {
        Vector2 c = viewCenter;
        return new Vector3(Fit(min.x, max.x, c.x - width * 0.5f, c.x + width * 0.5f), Fit(min.y, max.y, c.y - height * 0.5f, c.y + height * 0.5f), 0f);
    }

    static float Fit(float a, float b, float lo, float hi)
    {
        if (b - a > hi - lo)
        {
            return a > lo ? lo - a : b < hi ? hi - b : 0f;
        }
        return a < lo ? lo - a : b > hi ? hi - b : 0f;
    }

    // Moves the content by delta while the clip area stays where it is on screen.
    internal void Shift(Vector3 delta)
    {
        transform.localPosition += delta;
        clipOffset -= new Vector2(delta.x, delta.y);
    }
}
