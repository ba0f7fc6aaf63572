using UnityEngine;

using jaldatec.system;

/// <summary>
/// ActivityExample02's node without a GameObject, updated through the IFrameUpdateable list: the
/// controller runs as many nodes per frame as fit in its time budget. Each update turns Target a little.
/// </summary>
public class Example02SafeActivityNodeClass : IFrameUpdateable
{
    public Transform Target;

    public Example02SafeActivityNodeClass()
    {
        Activity.Add(this);
    }

    public void OnFrameUpdate()
    {
        if (this.Target == null) return;
        this.Target.localRotation *= Quaternion.AngleAxis(Time.deltaTime, Vector3.up);
    }
}
