// Stand-in for NGUI's UIGrid: lays its children out in fixed-size cells, row by row (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public OnReposition onReposition;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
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

    // The children in sibling order, less the inactive ones when hideInactive is set.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }

    // Cells run left to right, maxPerLine to a row (0: one row), the block placed by its pivot.
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int n = list.Count, per = maxPerLine > 0 ? maxPerLine : Mathf.Max(n, 1);
        int cols = Mathf.Min(n, per), rows = (n + per - 1) / per;
        Vector2 po = UIWidget.PivotOffset(pivot);
        float x0 = -po.x * (cols - 1) * cellWidth, y0 = (1f - po.y) * (rows - 1) * cellHeight;
        for (int i = 0; i < n; i++)
        {
            Transform t = list[i];
            t.localPosition = new Vector3(x0 + (i % per) * cellWidth, y0 - (i / per) * cellHeight, t.localPosition.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
