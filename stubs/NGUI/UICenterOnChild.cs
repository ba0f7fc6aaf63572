// Stand-in for NGUI's UICenterOnChild: springs the scroll panel above it so that a child sits in the middle of the view (written from its callers in src/).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
        UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
        if (p == null || target == null)
        {
            return;
        }
        Vector3 t = p.transform.InverseTransformPoint(target.position);
        Vector2 c = p.viewCenter;
        SpringPanel sp = p.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = p.gameObject.AddComponent<SpringPanel>();
        }
        sp.target = p.transform.localPosition + new Vector3(c.x - t.x, c.y - t.y, 0f);
        sp.enabled = true;
    }
}
