// Stand-in for NGUI's SpringPanel: eases its panel towards a target position over the engine stand-in's frames (written from its callers in src/).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public OnFinished onFinished;

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-10f * Time.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done)
        {
            after = target;
        }
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            p.Shift(after - before);
        }
        else
        {
            transform.localPosition = after;
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
