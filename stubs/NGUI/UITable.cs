// Stand-in for NGUI's UITable: lays its children out by their own sizes, in rows of so many columns, sorted by name (written from its callers in src/).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public OnReposition onReposition;
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    // Each cell is as wide as the widest child in its column and as high as the highest in its
    // row, plus padding on every side; rows run downwards from the table's origin (0: one row).
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        list = list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        int n = list.Count, cols = columns > 0 ? columns : Mathf.Max(n, 1);
        Bounds[] b = list.Select(t => UIWidget.Measure(t, t)).ToArray();
        float[] colW = new float[cols], rowH = new float[(n + cols - 1) / cols];
        for (int i = 0; i < n; i++)
        {
            colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
        }
        float y = 0f;
        for (int r = 0; r < rowH.Length; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < n; c++)
            {
                int i = r * cols + c;
                Transform t = list[i];
                t.localPosition = new Vector3(x + padding.x - b[i].min.x, y - padding.y - b[i].max.y, t.localPosition.z);
                x += colW[c] + padding.x * 2f;
            }
            y -= rowH[r] + padding.y * 2f;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
