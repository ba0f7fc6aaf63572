// Stand-in for the Unity community Bezier script: Bezier, a cubic Bezier curve (written from its callers in src/).
using UnityEngine;

public class Bezier
{
    readonly Vector3 p0, p1, p2, p3;

    /// <summary>From start to end, bent by the two control points.</summary>
    public Bezier(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end)
    {
        p0 = start;
        p1 = control1;
        p2 = control2;
        p3 = end;
    }

    /// <summary>The point at t, from 0 (the start) to 1 (the end).</summary>
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1 - t;
        return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
    }
}
