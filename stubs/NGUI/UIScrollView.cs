// Stand-in for NGUI's UIScrollView: scrolls its panel over the bounds of its content (written from its callers in src/).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
    public UIProgressBar verticalScrollBar;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    // The bounds of the widgets under the scroll view, in the panel's space.
    public Bounds bounds
    {
        get { return UIWidget.Measure(transform, transform); }
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    // Shows the content at fractions x (left to right) and y (top to bottom) of its scrollable range.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null)
        {
            return;
        }
        Bounds b = bounds;
        Vector2 half = p.GetViewSize() * 0.5f, c = p.viewCenter;
        float tx = Mathf.Lerp(b.min.x + half.x, b.max.x - half.x, x);
        float ty = Mathf.Lerp(b.max.y - half.y, b.min.y + half.y, y);
        p.Shift(new Vector3(c.x - tx, c.y - ty, 0f));
    }

    public void UpdateScrollbars(bool recalculateBounds)
    {
        UIPanel p = panel;
        if (p == null || verticalScrollBar == null)
        {
            return;
        }
        Bounds b = bounds;
        float range = b.size.y - p.height;
        if (range > 0f)
        {
            verticalScrollBar.value = (b.max.y - p.height * 0.5f - p.viewCenter.y) / range;
        }
    }
}
